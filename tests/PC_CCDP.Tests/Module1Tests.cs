using Xunit;

namespace PC_CCDP.Tests
{
    public unsafe class Module1Tests
    {
        [Fact]
        public void ChecksumFoldsCarriesAndPadsAnOddByte()
        {
            ushort[] words = { 0x4500, 0x0030, 0xFFFF, 0x00AB };
            fixed (ushort* p = words)
            {
                // 0x4500 + 0x0030 + 0xFFFF = 0x1452F, folded 0x4530, inverted 0xBACF.
                Assert.Equal(0xBACF, Module1.Checksum(null, p, 6));
                // The odd byte 0xAB is added as 0x00AB.
                Assert.Equal(0xBA24, Module1.Checksum(null, p, 7));
            }
        }

        [Fact]
        public void IpToIntPutsTheFirstOctetHighest()
        {
            sbyte[] text = System.Array.ConvertAll(System.Text.Encoding.ASCII.GetBytes("192.168.1.20\0"), b => (sbyte)b);
            fixed (sbyte* p = text)
            {
                Assert.Equal(unchecked((int)0xC0A80114), Module1.ip_to_int(p));
            }
        }
    }
}
