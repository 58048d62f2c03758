using System.Diagnostics;

namespace FleetCommon
{
    public enum LogLevel
    {
        Debug,
        Error
    }

    public enum LogType
    {
        Console
    }

    public static class Log
    {
        /// <summary>
        /// Writes one line to Trace with the level, the type, the sender's type name and the message.
        /// </summary>
        public static void Write(LogLevel level, LogType type, object sender, string message)
        {
            Trace.WriteLine($"{level} {type} {sender?.GetType().Name}: {message}");
        }
    }
}
