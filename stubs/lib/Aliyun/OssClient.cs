// Stands in for the Aliyun OSS SDK's client (Aliyun.OSS.SDK, not served here). It keeps each
// object as a file: <folder>/<bucket>/<key>, where the folder is named by the endpoint (an
// address's host, e.g. http://oss.example.com -> oss.example.com, or a folder path), relative to
// the program's folder. The keys are not checked: there is no account to check them against.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Aliyun.OSS.Common;
using Aliyun.OSS.Util;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private readonly string mFolder;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            string name = endpoint.Contains("://") ? new Uri(endpoint).Host : endpoint;
            mFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        public PutObjectResult PutObject(string bucketName, string key, string fileToUpload)
        {
            return PutObject(bucketName, key, fileToUpload, new ObjectMetadata());
        }

        // A ContentMd5 that differs from the file's is refused as OSS does (InvalidDigest)
        public PutObjectResult PutObject(string bucketName, string key, string fileToUpload, ObjectMetadata metadata)
        {
            using (FileStream input = File.OpenRead(fileToUpload))
            {
                return Put(bucketName, key, input, metadata);
            }
        }

        public IAsyncResult BeginPutObject(string bucketName, string key, Stream content, ObjectMetadata metadata, AsyncCallback callback, object state)
        {
            Task<PutObjectResult> task = Task.Factory.StartNew(s => Put(bucketName, key, content, metadata), state);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }

        public PutObjectResult EndPutObject(IAsyncResult asyncResult)
        {
            try
            {
                return ((Task<PutObjectResult>)asyncResult).Result;
            }
            catch (AggregateException e)
            {
                throw e.InnerException;
            }
        }

        private PutObjectResult Put(string bucketName, string key, Stream content, ObjectMetadata metadata)
        {
            MemoryStream data = new MemoryStream();
            content.CopyTo(data);
            if (metadata.ContentMd5 != null)
            {
                data.Position = 0;
                if (OssUtils.ComputeContentMd5(data, data.Length) != metadata.ContentMd5)
                {
                    throw new OssException("The Content-MD5 you specified did not match what we received.", "InvalidDigest", Guid.NewGuid().ToString("N"), mFolder);
                }
            }
            string file = Path.Combine(mFolder, bucketName, key);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, data.ToArray());
            return new PutObjectResult { HttpStatusCode = HttpStatusCode.OK };
        }
    }

    public class PutObjectResult
    {
        public HttpStatusCode HttpStatusCode { get; internal set; }
    }
}
