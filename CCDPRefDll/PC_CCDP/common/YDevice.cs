namespace CCDPRefDll.PC_CCDP.common
{
    /// <summary>
    /// A diagnosis box as it announces itself on the LAN.
    /// </summary>
    public class YDevice
    {
        public string DeviceId { get; set; }

        public string DeviceName { get; set; }

        public string Ip { get; set; }

        public int Port { get; set; }

        public string Fpga { get; set; }
    }
}
