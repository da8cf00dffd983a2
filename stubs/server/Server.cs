// Stand-in for the diagnosis/resource server and the licence server (the real ones can't be had here).
// It serves the files of the resource folder it is given under /CCDPWebServer/ and answers every licence
// and authorisation call (/ccdp/financial.do) by refusing. The technician server and RongCloud's REST API
// are answered by RouteTechnician (TechnicianRoutes.cs), which runs first.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StandInServer
{
    public partial class Server
    {
        private const string WebPrefix = "/CCDPWebServer/";
        private const string LicensePath = "/ccdp/financial.do";

        private readonly string mResourceFolder;
        private readonly string mDataFolder;
        private HttpListener mListener;

        public Server(string resourceFolder, string dataFolder)
        {
            mResourceFolder = Path.GetFullPath(resourceFolder);
            mDataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(mDataFolder);
        }

        public void Start(int port)
        {
            mListener = new HttpListener();
            mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            mListener.Start();
            new Thread(Loop) { IsBackground = true }.Start(mListener);
        }

        public void Stop()
        {
            mListener.Close();
        }

        private void Loop(object state)
        {
            HttpListener listener = (HttpListener)state;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                ThreadPool.QueueUserWorkItem(_ => Dispatch(context));
            }
        }

        private void Dispatch(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            try
            {
                bool handled = false;
                RouteTechnician(context, path, ref handled);
                if (handled)
                {
                    return;
                }
                if (path.Equals(LicensePath, StringComparison.OrdinalIgnoreCase))
                {
                    Refuse(context);
                }
                else if (path.StartsWith(WebPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    SendFile(context, Path.Combine(mResourceFolder, path.Substring(WebPrefix.Length)));
                }
                else
                {
                    Send(context, 404, "text/plain", "not found: " + path);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(path + ": " + e.Message);
                context.Response.StatusCode = 500;
            }
            finally
            {
                context.Response.Close();
            }
        }

        // Hook for the technician server and RongCloud routes: set handled when the reply is written.
        partial void RouteTechnician(HttpListenerContext context, string path, ref bool handled);

        // The licence server holds no licence, so every call gets a refusal naming what was asked.
        private static void Refuse(HttpListenerContext context)
        {
            string fn = context.Request.QueryString["fn"];
            string deviceId = context.Request.QueryString["deviceId"];
            string message = string.Format("{0} refused: no licence is held for device {1}", fn, deviceId);
            Send(context, 200, "application/json", "{\"code\":1,\"massage\":\"" + message.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"}");
        }

        // Sends a file of a held folder; paths that leave the folder or name no file are not found.
        private void SendFile(HttpListenerContext context, string file)
        {
            string full = Path.GetFullPath(file);
            if (!full.StartsWith(mResourceFolder + Path.DirectorySeparatorChar) || !File.Exists(full))
            {
                Send(context, 404, "text/plain", "not found: " + context.Request.Url.AbsolutePath);
                return;
            }
            byte[] body = File.ReadAllBytes(full);
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        private static void Send(HttpListenerContext context, int status, string contentType, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        // mono StandInServer.exe <port> <resourceFolder> [<dataFolder>]
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: mono StandInServer.exe <port> <resourceFolder> [<dataFolder>]");
                Environment.Exit(2);
            }
            string data = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "StandInServer-data");
            Server server = new Server(args[1], data);
            server.Start(int.Parse(args[0]));
            Console.WriteLine("stand-in server on http://127.0.0.1:" + args[0] + "/ serving " + Path.GetFullPath(args[1]));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
