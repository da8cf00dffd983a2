// Stands in for the Aliyun OSS SDK's object metadata (Aliyun.OSS.SDK, not served here): the
// headers an upload may carry.
using System.Collections.Generic;

namespace Aliyun.OSS
{
    public class ObjectMetadata
    {
        // Base64 of the content's MD5 (OssUtils.ComputeContentMd5)
        public string ContentMd5 { get; set; }

        public string CacheControl { get; set; }

        public string ContentType { get; set; }

        public IDictionary<string, string> UserMetadata { get; } = new Dictionary<string, string>();
    }
}
