using CCDPRefDll.PC_CCDP.net.http;

namespace CCDPRefDll.PC_CCDP.common
{
    public static class YPing
    {
        private const int Timeout = 1500;

        // True when host accepts a TCP connection on port within a short time
        public static bool ping_host(string host, int port)
        {
            return YNet.TryConnect(host, port, Timeout);
        }
    }
}
