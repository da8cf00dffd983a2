using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.net.http;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    public static class YImage
    {
        private static readonly string[] mExtensions = { ".png", ".jpg", ".jpeg", ".bmp", ".gif", ".ico" };

        /// <summary>
        /// Reads the picture into memory, so the file stays free to be replaced or deleted;
        /// null when the file is missing or no picture.
        /// </summary>
        public static Image FromFile(string path)
        {
            try
            {
                // GDI+ needs the stream for the life of the image, so it is not disposed.
                return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
            }
            catch (Exception e) when (e is IOException || e is ArgumentException || e is UnauthorizedAccessException)
            {
                PCLogger.warn("no image at " + path, e);
                return null;
            }
        }

        /// <summary>
        /// A picture of the diagnosis server's resources at its local path: fetched from the
        /// server when it is not there yet (or empty), then read.
        /// </summary>
        public static Image FromResource(string path)
        {
            bool present = File.Exists(path) && new FileInfo(path).Length > 0;
            if (!present && !ResourceDownloader.DownloadResource(path))
            {
                return null;
            }
            return FromFile(path);
        }

        /// <summary>
        /// Gets a technician's picture on a pool thread: from the technician folder, else
        /// downloaded from url and kept there under its name. The callback gets null when there
        /// is none.
        /// </summary>
        public static void GetIcon(string url, string name, Action<Image> callback)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                Image image = null;
                try
                {
                    if (!string.IsNullOrEmpty(name))
                    {
                        string path = Path.Combine(Resource.TechnicianPath, Path.GetFileName(name));
                        if (!File.Exists(path) && !string.IsNullOrEmpty(url))
                        {
                            Directory.CreateDirectory(Resource.TechnicianPath);
                            using (WebClient client = new WebClient())
                            {
                                File.WriteAllBytes(path, client.DownloadData(url));
                            }
                        }
                        if (File.Exists(path))
                        {
                            image = FromFile(path);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Nothing may escape a pool thread; a failed icon is only a missing picture.
                    PCLogger.warn("icon " + name + " not loaded", e);
                }
                callback(image);
            });
        }

        /// <summary>
        /// True for a name with a picture extension (.png, .jpg, .jpeg, .bmp, .gif, .ico).
        /// </summary>
        public static bool IsImage(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            string ext = Path.GetExtension(name.Trim());
            return Array.Exists(mExtensions, x => string.Equals(x, ext, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// True when the file starts like a PNG, JPEG, GIF, BMP or ICO picture, whatever its name.
        /// </summary>
        public static bool IsImageFile(string path)
        {
            byte[] head = new byte[4];
            try
            {
                using (FileStream fs = File.OpenRead(path))
                {
                    if (fs.Read(head, 0, 4) < 4)
                    {
                        return false;
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
            return (head[0] == 0x89 && head[1] == 0x50 && head[2] == 0x4E && head[3] == 0x47)
                || (head[0] == 0xFF && head[1] == 0xD8)
                || (head[0] == 0x47 && head[1] == 0x49 && head[2] == 0x46)
                || (head[0] == 0x42 && head[1] == 0x4D)
                || (head[0] == 0x00 && head[1] == 0x00 && head[2] == 0x01 && head[3] == 0x00);
        }
    }
}
