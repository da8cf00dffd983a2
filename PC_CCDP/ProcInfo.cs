/*
 * Plain data holder pairing a port id and type with a process id and name.
 */
namespace PC_CCDP
{
    class ProcInfo
    {
        public int PortId { get; set; }

        public string PortType { get; set; }

        public int ProcessID { get; set; }

        public string ProcessName { get; set; }
    }
}
