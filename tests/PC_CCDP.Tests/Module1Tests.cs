using Xunit;

namespace PC_CCDP.Tests
{
    public unsafe class Module1Tests
    {
        [Fact]
        public void ChecksumFoldsCarriesAndPadsAnOddByte()
        {
            ushort[] words = { 0x4500, 0xFFFF, 0x00AB };
            fixed (ushort* p = words)
            {
                // 0x4500 + 0xFFFF = 0x144FF, folded 0x4500, inverted 0xBAFF
                Assert.Equal(0xBAFF, Module1.Checksum(null, p, 4));
                Assert.Equal(0xFFFF, Module1.Checksum(null, p, 0));
                // the odd trailing byte 0xAB is added as 0x00AB
                Assert.Equal(0xBA54, Module1.Checksum(null, p, 5));
            }
        }

        [Fact]
        public void IpToIntPutsTheFirstOctetHighest()
        {
            sbyte[] text = System.Array.ConvertAll(System.Text.Encoding.ASCII.GetBytes("192.168.1.2\0"), b => (sbyte)b);
            fixed (sbyte* p = text)
            {
                Assert.Equal(unchecked((int)0xC0A80102), Module1.ip_to_int(p));
            }
        }
    }
}
