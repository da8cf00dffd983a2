using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CCDPRefDll.PC_CCDP.net.udp;

namespace CCDPRefDll.PC_CCDP.net.ftp
{
    /// <summary>
    /// Asks one phone app (UDP, port Phone.Port) to open its FTP server; the app answers
    /// {"cmd":"ftpConnect","data":{"port","path"}}: the FTP port and the file listing its
    /// vehicle files.
    /// </summary>
    public class FtpConnector
    {
        private const int Interval = 1000;

        private readonly ManualResetEvent mAnswered = new ManualResetEvent(false);
        private UdpClient mClient;
        private IPEndPoint mTarget;
        private DateTime mDeadline;

        public string Host { get; private set; }

        public void Start(string ip, Action<string, IPEndPoint> onMessage)
        {
            Host = ip;
            mTarget = new IPEndPoint(IPAddress.Parse(ip), UdpPeer.PhonePort());
            mClient = new UdpClient(0);
            UdpPeer.Listen(mClient, (message, endpoint) =>
            {
                mAnswered.Set();
                onMessage(message, endpoint);
            });
        }

        /// <summary>
        /// Sends the message times times, a second apart, in the background; untilAnswered stops
        /// as soon as the phone answers.
        /// </summary>
        public void Send(string message, bool untilAnswered, int times)
        {
            mAnswered.Reset();
            mDeadline = DateTime.Now.AddMilliseconds(times * Interval);
            new Thread(() =>
            {
                for (int i = 0; i < times && UdpPeer.Send(mClient, message, mTarget); i++)
                {
                    if (untilAnswered ? mAnswered.WaitOne(Interval) : Sleep())
                    {
                        return;
                    }
                }
            }) { IsBackground = true }.Start();
        }

        private static bool Sleep()
        {
            Thread.Sleep(Interval);
            return false;
        }

        // Waits until the phone answers the last Send or its tries are over
        public bool HasConntect()
        {
            int left = (int)(mDeadline - DateTime.Now).TotalMilliseconds;
            return mAnswered.WaitOne(Math.Max(0, left));
        }

        public void Stop()
        {
            mClient?.Close();
        }
    }
}
