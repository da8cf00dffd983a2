/*
 * Uploads one local file to Aliyun OSS through the Aliyun.OSS SDK in three ways: a plain
 * synchronous PutObject, a synchronous PutObject that first computes the file's content MD5 and
 * sends it as metadata, and an asynchronous BeginPutObject whose callback signals a wait handle.
 * Each way builds an OssClient from an endpoint string and an access key pair read from
 * environment variables. Each then uploads a fixed local path to a fixed bucket and object name.
 * Failures are caught and written to the console rather than thrown, and the ExecutePost methods
 * return an empty string whatever the outcome.
 */
using System;
using System.IO;
using System.Threading;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using Aliyun.OSS.Util;

namespace PC_CCDP.tech.chat
{
    class AliyunOss
    {
        /// <summary>
        /// Builds a client, uploads localFilename as objectName in bucketName, and prints either
        /// success or the exception message; the returned string is empty in both cases, so the
        /// result does not carry the outcome.
        /// </summary>
        public static String ExecutePost(String appkey, String appSecret, String methodUrl, String postStr, String contentType = "application/x-www-form-urlencoded")
        {
            string endpoint = "yourEndpoint";
            // Accesskey都直接存在了环境变量中。运行本代码示例之前，请先确保已设置环境变量OSS_ACCESS_KEY_ID和OSS_ACCESS_KEY_SECRET。
            string accessKeyId = Environment.GetEnvironmentVariable("OSS_ACCESS_KEY_ID");
            // Both key values come from the process environment; when a variable is not set,
            // GetEnvironmentVariable returns null.
            string accessKeySecret = Environment.GetEnvironmentVariable("OSS_ACCESS_KEY_SECRET");
            // 创建OssClient实例。
            var client = new OssClient(endpoint, accessKeyId, accessKeySecret);

            // <yourObjectName>上传文件到OSS时需要指定包含文件后缀在内的完整路径，例如abc/efg/123.jpg。
            string bucketName = "examplebucket";
            string objectName = "exampledir/exampleobject.txt";
            string localFilename = @"D:\localpath\examplefile.txt";

            // Any exception from the upload, such as a missing local file or a request the service
            // rejects, is caught here and only printed.
            try
            {
                // 上传文件。
                client.PutObject(bucketName, objectName, localFilename);
                // 控制台打印上传成功的信息。
                Console.WriteLine("Put object succeeded");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Put object failed, {0}", ex.Message);
            }

            return "";
        }


        /// <summary>
        /// Same upload as ExecutePost, but it first reads the whole file to compute its Base64
        /// content MD5 and attaches it as ContentMd5, so the service can check the received bytes
        /// against it.
        /// </summary>
        public static String ExecutePost2(String appkey, String appSecret, String methodUrl, String postStr, String contentType = "application/x-www-form-urlencoded")
        {
            string endpoint = "yourEndpoint";
            // Accesskey都直接存在了环境变量中。运行本代码示例之前，请先确保已设置环境变量OSS_ACCESS_KEY_ID和OSS_ACCESS_KEY_SECRET。
            string accessKeyId = Environment.GetEnvironmentVariable("OSS_ACCESS_KEY_ID");
            string accessKeySecret = Environment.GetEnvironmentVariable("OSS_ACCESS_KEY_SECRET");
            // 创建OssClient实例。
            var client = new OssClient(endpoint, accessKeyId, accessKeySecret);

            // <yourObjectName>上传文件到OSS时需要指定包含文件后缀在内的完整路径，例如abc/efg/123.jpg。
            string bucketName = "examplebucket";
            string objectName = "exampledir/exampleobject.txt";
            string localFilename = @"D:\localpath\examplefile.txt";

            try
            {

                var md5 = String.Empty;
                // The stream is opened only for hashing and is closed before PutObject reopens the
                // file by path; if the file changes between the two reads, the MD5 no longer
                // matches the uploaded bytes.
                using (var fs = File.Open(localFilename, FileMode.Open))//localFilename为本地文件的完整路径
                {
                    md5 = OssUtils.ComputeContentMd5(fs, fs.Length);
                    //md5即是上传文件的内容MD5
                }

                var metadata = new ObjectMetadata()
                {
                    ContentMd5 = md5//md5即是上传文件的内容MD5
                };
                client.PutObject(bucketName, objectName, localFilename, metadata);

                // 控制台打印上传成功的信息。
                Console.WriteLine("Put object succeeded");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Put object failed, {0}", ex.Message);
            }

            return "";
        }


        public static String ExecutePost3(String appkey, String appSecret, String methodUrl, String postStr, String contentType = "application/x-www-form-urlencoded")
        {
            return "";
        }

        /// <summary>
        /// Asynchronous variant: the client, target names and an AutoResetEvent are static and
        /// shared. AsyncPutObject starts BeginPutObject and blocks on the event, and
        /// PutObjectCallback completes the call and sets the event.
        /// </summary>
        private class Program
        {
            private static string endpoint = "yourEndpoint";
            // Accesskey都直接存在了环境变量中。运行本代码示例之前，请先确保已设置环境变量OSS_ACCESS_KEY_ID和OSS_ACCESS_KEY_SECRET。
            private static string accessKeyId = Environment.GetEnvironmentVariable("OSS_ACCESS_KEY_ID");
            private static string accessKeySecret = Environment.GetEnvironmentVariable("OSS_ACCESS_KEY_SECRET");

            private static string bucketName = "examplebucket";

            private static string objectName = "exampledir/exampleobject.txt";
            // 上传文件的本地路径。
            private static string localFilename = @"D:\localpath\examplefile.txt";

            // 进度事件执行完成后触发。
            private static AutoResetEvent _event = new AutoResetEvent(false);
            private static OssClient client = new OssClient(endpoint, accessKeyId, accessKeySecret);

            /**
             * 异步上传文件的回调
             */
            private static void PutObjectCallback(IAsyncResult ar)
            {
                // EndPutObject rethrows any error from the asynchronous upload; AsyncState is the
                // mystr object that was passed to BeginPutObject.
                try
                {
                    client.EndPutObject(ar);

                    // 控制台打印您指定的实例对象。本示例中为参数的字符串。
                    Console.WriteLine(ar.AsyncState as string);
                    // 打印上传成功的信息。
                    Console.WriteLine("Put object succeeded");
                }
                catch (Exception ex)
                {
                    // 打印异常。
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    // Set runs in finally, so the waiting AsyncPutObject is released on success
                    // and on failure alike; without it, WaitOne would never return.
                    _event.Set();
                }
            }

            /*
             * 异步上传一个本地的文件。
             */
            public static void AsyncPutObject()
            {
                // The FileStream must stay open until the callback has run, which is why WaitOne
                // sits inside the using block; leaving the block earlier would close the stream
                // under the running upload.
                try
                {
                    using (var fs = File.Open(localFilename, FileMode.Open)) // 获取上传内容的输入流FileStream。
                    {
                        // 设置文件类型metadata。
                        var metadata = new ObjectMetadata();
                        // UserMetadata entries are stored with the object as custom metadata,
                        // while CacheControl and ContentType set the matching HTTP headers stored
                        // on it.
                        metadata.UserMetadata.Add("mykey1", "myval1");
                        metadata.UserMetadata.Add("mykey2", "myval2");
                        metadata.CacheControl = "No-Cache";
                        metadata.ContentType = "text/txt";

                        // 开始异步上传。
                        string mystr = "Notice user: put object finish";
                        client.BeginPutObject(bucketName, objectName, fs, metadata, PutObjectCallback, mystr);

                        // _event is an AutoResetEvent created unsignaled, so this wait returns
                        // once per Set and then resets itself for the next upload.
                        _event.WaitOne();
                    }
                }
                catch (OssException oe)
                {
                    // 获取Oss返回的异常。
                    Console.WriteLine("Failed with error code: {0}; Error info: {1}. \nRequestID:{2}\tHostID:{3}",
                        oe.ErrorCode, oe.Message, oe.RequestId, oe.HostId);
                }
                catch (Exception ex)
                {
                    // 获取执行异常。
                    Console.WriteLine("Failed with error info: {0}", ex.Message);
                }
            }

            /// <summary>
            /// Calls AsyncPutObject, which returns only after the callback has set the event.
            /// </summary>
            static void Main2(string[] args)
            {
                AsyncPutObject();
            }
        }
    }
}
