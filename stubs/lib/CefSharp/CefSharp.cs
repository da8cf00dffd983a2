// Stands in for CefSharp (CefSharp.Common), the Chromium renderer the pages are shown in, which is
// not served here. Only the members the pages and the start call; ChromiumWebBrowser.cs holds the
// browser control.
using System;

namespace CefSharp
{
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Like the real one, only the first call in a process initialises.
        /// </summary>
        public static bool Initialize()
        {
            if (IsInitialized)
            {
                return false;
            }
            IsInitialized = true;
            return true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }

    /// <summary>
    /// The pages pass null; nothing of a request context is used.
    /// </summary>
    public interface IRequestContext
    {
    }

    public interface IWebBrowser
    {
        string Address { get; }

        void Load(string url);

        void RegisterAsyncJsObject(string name, object objectToBind, BindingOptions options = null);

        void ExecuteScriptAsync(string script);
    }

    public class BindingOptions
    {
        /// <summary>
        /// True (the default): script sees the methods camel-cased (FromJs as fromJs).
        /// </summary>
        public bool CamelCaseJavascriptNames { get; set; } = true;
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }
}
