using System.IO;
using System.Security.Cryptography;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    public static class YEncryptor
    {
        /// <summary>
        /// The MD5 of a file's content as 32 upper-case hex digits, as the download frames carry
        /// it.
        /// </summary>
        public static string FileMd5(string path)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(path))
            {
                return YHex.BytesToHex(md5.ComputeHash(stream));
            }
        }
    }
}
