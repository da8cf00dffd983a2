using System.Collections.Generic;
using System.Threading;
using CCDPRefDll.PC_CCDP.net.http;

namespace PC_CCDP.thread
{
    /// <summary>
    /// Fetches missing web resources (help pictures, videos) in the background while the page
    /// that needs them goes on with the server's address.
    /// </summary>
    public static class DownloadTasks
    {
        public static JobQueue Queue { get; } = new JobQueue();

        /// <summary>
        /// Local resource paths waiting to be fetched, one at a time and oldest first, by a worker
        /// thread that runs while the queue holds jobs.
        /// </summary>
        public class JobQueue
        {
            private readonly List<string> mJobs = new List<string>();
            private bool mWorking;

            /// <summary>
            /// Queues the path unless it is already waiting or being fetched.
            /// </summary>
            public void AddJob(string path)
            {
                lock (mJobs)
                {
                    if (mJobs.Contains(path))
                    {
                        return;
                    }
                    mJobs.Add(path);
                    if (mWorking)
                    {
                        return;
                    }
                    mWorking = true;
                }
                new Thread(Work) { IsBackground = true, Name = "DownloadTasks" }.Start();
            }

            private void Work()
            {
                while (true)
                {
                    string path;
                    lock (mJobs)
                    {
                        if (mJobs.Count == 0)
                        {
                            mWorking = false;
                            return;
                        }
                        path = mJobs[0];
                    }
                    // A failed fetch is logged by the downloader; the page asks again next time.
                    ResourceDownloader.DownloadResource(path);
                    lock (mJobs)
                    {
                        mJobs.Remove(path);
                    }
                }
            }
        }
    }
}
