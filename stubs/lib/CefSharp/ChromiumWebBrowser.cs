// Stands in for CefSharp.WinForms.ChromiumWebBrowser (CefSharp is not served here). It renders
// nothing: it keeps its address, raises FrameLoadEnd after each load, keeps the objects bound for
// page script (CallBound calls them the way page script does) and the scripts sent to the page.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        private readonly Dictionary<string, KeyValuePair<object, BindingOptions>> mBound = new Dictionary<string, KeyValuePair<object, BindingOptions>>();
        private readonly List<string> mScripts = new List<string>();

        // A load asked for before the control has a handle ends once the handle exists.
        private bool mLoadPending = true;

        public ChromiumWebBrowser(string address, IRequestContext requestContext = null)
        {
            Address = address;
        }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public string Address { get; private set; }

        /// <summary>
        /// The scripts passed to ExecuteScriptAsync, oldest first.
        /// </summary>
        public ReadOnlyCollection<string> ExecutedScripts
        {
            get { return mScripts.AsReadOnly(); }
        }

        public void Load(string url)
        {
            Address = url;
            if (IsHandleCreated)
            {
                BeginInvoke(new Action<string>(RaiseFrameLoadEnd), url);
            }
            else
            {
                mLoadPending = true;
            }
        }

        public void RegisterAsyncJsObject(string name, object objectToBind, BindingOptions options = null)
        {
            mBound[name] = new KeyValuePair<object, BindingOptions>(objectToBind, options ?? new BindingOptions());
        }

        public void ExecuteScriptAsync(string script)
        {
            mScripts.Add(script);
        }

        /// <summary>
        /// Calls a bound object as page script does (e.g. Fn.FromJs('a', 'b') is
        /// CallBound("Fn", "FromJs", "a", "b")): the method is found by its script name and
        /// argument count, the arguments are converted to its parameter types. Runs on the calling
        /// thread.
        /// </summary>
        public object CallBound(string objectName, string methodName, params object[] args)
        {
            KeyValuePair<object, BindingOptions> bound;
            if (!mBound.TryGetValue(objectName, out bound))
            {
                throw new InvalidOperationException(objectName + " is not bound");
            }

            foreach (MethodInfo method in bound.Key.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                string scriptName = method.Name;
                if (bound.Value.CamelCaseJavascriptNames)
                {
                    scriptName = char.ToLowerInvariant(scriptName[0]) + scriptName.Substring(1);
                }
                ParameterInfo[] parameters = method.GetParameters();
                if (scriptName != methodName || parameters.Length != args.Length)
                {
                    continue;
                }

                object[] values = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    values[i] = args[i] == null ? null : Convert.ChangeType(args[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
                }
                return method.Invoke(bound.Key, values);
            }
            throw new MissingMethodException(objectName, methodName);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (mLoadPending)
            {
                mLoadPending = false;
                BeginInvoke(new Action<string>(RaiseFrameLoadEnd), Address);
            }
        }

        private void RaiseFrameLoadEnd(string url)
        {
            FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(url));
        }
    }
}
