// Stands in for the Aliyun OSS SDK's helpers (Aliyun.OSS.SDK, not served here).
using System;
using System.IO;
using System.Security.Cryptography;

namespace Aliyun.OSS.Util
{
    public static class OssUtils
    {
        // Base64 of the MD5 of the next partSize bytes of the stream, as the Content-MD5 header
        public static string ComputeContentMd5(Stream input, long partSize)
        {
            byte[] part = new byte[partSize];
            int read = 0;
            int count;
            while (read < partSize && (count = input.Read(part, read, (int)(partSize - read))) > 0)
            {
                read += count;
            }
            using (MD5 md5 = MD5.Create())
            {
                return Convert.ToBase64String(md5.ComputeHash(part, 0, read));
            }
        }
    }
}
