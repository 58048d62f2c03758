using System;
using System.IO;

namespace FleetCommon
{
    /// <summary>
    /// Files of the running program.
    /// </summary>
    public static class HDD
    {
        /// <summary>
        /// The folder of the running program.
        /// </summary>
        public static string AppFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Creates the missing folders of path and opens the file for writing.
        /// </summary>
        public static FileStream CreateCommonFile(string path, FileMode mode, FileShare share, int bufferSize)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return new FileStream(path, mode, FileAccess.Write, share, bufferSize);
        }
    }
}
