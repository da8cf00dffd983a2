using System;
using System.Globalization;
using System.IO;
using CCDPRefDll.PC_CCDP.log;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    public static class YFile
    {
        /// <summary>
        /// Deletes the file if it is there; a file that cannot be deleted is logged and left.
        /// </summary>
        public static void Delete(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                PCLogger.warn("cannot delete " + path, e);
            }
        }

        /// <summary>
        /// A size for people: 512 gives "512 B", 1536 gives "1.5 KB", 5242880 gives "5 MB".
        /// </summary>
        public static string FileSize(long length)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double size = length;
            int unit = 0;
            while (size >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return size.ToString("0.##", CultureInfo.InvariantCulture) + " " + units[unit];
        }
    }
}
