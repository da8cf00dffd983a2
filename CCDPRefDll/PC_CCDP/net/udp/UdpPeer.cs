using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CCDPRefDll.PC_CCDP.common;

namespace CCDPRefDll.PC_CCDP.net.udp
{
    /// <summary>
    /// The UDP side of the phone app's protocol: JSON datagrams {"cmd", "requestId", "data"} to
    /// the app's port (setting Phone.Port), answered with the same "cmd".
    /// </summary>
    internal static class UdpPeer
    {
        internal static int PhonePort()
        {
            return int.Parse(YCache.Cache.GetSetting("Phone.Port", "8866"));
        }

        // Hands each datagram to onMessage on a background thread until the socket is closed
        internal static void Listen(UdpClient client, Action<string, IPEndPoint> onMessage)
        {
            new Thread(() =>
            {
                while (true)
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data;
                    try
                    {
                        data = client.Receive(ref remote);
                    }
                    catch (SocketException e) when (e.SocketErrorCode == SocketError.ConnectionReset)
                    {
                        continue; // a peer that was not listening
                    }
                    catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                    {
                        return; // closed
                    }
                    onMessage(Encoding.UTF8.GetString(data), remote);
                }
            }) { IsBackground = true }.Start();
        }

        // false once the socket is closed
        internal static bool Send(UdpClient client, string message, IPEndPoint target)
        {
            byte[] data = Encoding.UTF8.GetBytes(message);
            try
            {
                client.Send(data, data.Length, target);
                return true;
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                return false;
            }
        }
    }
}
