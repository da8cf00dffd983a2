// Stands in for the Aliyun OSS SDK's service error (Aliyun.OSS.SDK, not served here).
using System;

namespace Aliyun.OSS.Common
{
    public class OssException : Exception
    {
        public OssException(string message, string errorCode, string requestId, string hostId) : base(message)
        {
            ErrorCode = errorCode;
            RequestId = requestId;
            HostId = hostId;
        }

        public string ErrorCode { get; }

        public string RequestId { get; }

        public string HostId { get; }
    }
}
