namespace CCDPRefDll.PC_CCDP.common
{
    /// <summary>
    /// A diagnosis server: its shown name and where it listens.
    /// </summary>
    public class YServer
    {
        public string Name { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }
    }
}
