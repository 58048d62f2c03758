// Stand-in for the CefSharp.Wpf browser control, which is a whole Chromium browser and is not
// served here. It holds only the members that Map calls, each doing the plainest thing: no
// browser starts, so no page is loaded and no script runs. On Windows the real CefSharp.Wpf
// package takes its place.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp
{
    public static class Cef
    {
        public static bool Initialize(Wpf.CefSettings settings)
        {
            return true;
        }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public bool IsLoading { get; set; }
        public bool CanReload { get; set; }
        public Browser Browser { get; set; }
    }

    public class Browser
    {
        public bool HasDocument { get; set; }
    }

    public class JavascriptResponse
    {
        public object Result { get; set; }
    }

    public class JavascriptObjectRepository
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public void Register(string name, object objectToBind, bool isAsync)
        {
            _objects[name] = objectToBind;
        }

        public bool IsBound(string name)
        {
            return _objects.ContainsKey(name);
        }
    }
}

namespace CefSharp.Wpf
{
    public class CefSettings
    {
        public string UserAgent { get; set; }
    }

    public class ChromiumWebBrowser : Control
    {
        public bool IsBrowserInitialized { get; private set; }
        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        public event DependencyPropertyChangedEventHandler IsBrowserInitializedChanged;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public void Load(string address)
        {
        }

        public void ExecuteScriptAsync(string methodName, params object[] args)
        {
        }

        /// <summary>
        /// With no page to run the script in, the task completes with no result.
        /// </summary>
        public Task<JavascriptResponse> EvaluateScriptAsync(string methodName, params object[] args)
        {
            return Task.FromResult(new JavascriptResponse());
        }
    }
}
