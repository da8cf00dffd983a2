// Stands in for CefSharp (CefSharp.Common), the Chromium renderer the pages are shown in, which is
// not served here. Only the members the pages and the start call; ChromiumWebBrowser.cs holds the
// browser control.
using System;

namespace CefSharp
{
    public static class Cef
    {
        /// <summary>
        /// The stand-in renders nothing, so there is no renderer to start or stop.
        /// </summary>
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }

    /// <summary>
    /// The pages pass null; nothing of a request context is used.
    /// </summary>
    public interface IRequestContext
    {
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
