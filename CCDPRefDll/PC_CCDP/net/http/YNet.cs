using System;
using System.Net.Sockets;
using CCDPRefDll.PC_CCDP.common;

namespace CCDPRefDll.PC_CCDP.net.http
{
    public static class YNet
    {
        /// <summary>
        /// Quick reachability check of a host's service port.
        /// </summary>
        public static bool PingHost(string host, int port)
        {
            return YPing.ping_host(host, port);
        }

        /// <summary>
        /// Opens a TCP connection to host:port and closes it again; false when it is refused or
        /// not made within timeout milliseconds.
        /// </summary>
        public static bool TryConnect(string host, int port, int timeout)
        {
            using (TcpClient client = new TcpClient())
            {
                try
                {
                    return client.ConnectAsync(host, port).Wait(timeout) && client.Connected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
