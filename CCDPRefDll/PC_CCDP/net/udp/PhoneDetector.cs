using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;

namespace CCDPRefDll.PC_CCDP.net.udp
{
    /// <summary>
    /// Finds the phone apps on the LAN: broadcasts {"cmd":"search"} every few seconds; each app
    /// answers with its "hostName" in "data". The setting Phone.Broadcast, when set, replaces the
    /// broadcast address.
    /// </summary>
    public class PhoneDetector
    {
        // Phones not heard for 10 s leave the list, so they are asked more often
        private const int Period = 3000;

        private readonly long mRequestId;
        private UdpClient mClient;
        private IPEndPoint mTarget;
        private Timer mTimer;

        public PhoneDetector(long requestId)
        {
            mRequestId = requestId;
        }

        public void Start(string broadcastAddress, Action onStart, Action<string, IPEndPoint> onMessage)
        {
            string address = YCache.Cache.GetSetting("Phone.Broadcast", broadcastAddress);
            mTarget = new IPEndPoint(IPAddress.Parse(address), UdpPeer.PhonePort());
            mClient = new UdpClient(0) { EnableBroadcast = true };
            UdpPeer.Listen(mClient, onMessage);
            onStart();
            mTimer = new Timer(state => DoOne(), null, 0, Period);
        }

        // Asks once more now
        public void DoOne()
        {
            JsonObject request = new JsonObject();
            request.Put("cmd", "search");
            request.Put("requestId", mRequestId);
            request.Put("data", "");
            UdpPeer.Send(mClient, request.ToString(), mTarget);
        }

        public void Stop()
        {
            mTimer?.Dispose();
            mClient?.Close();
        }
    }
}
