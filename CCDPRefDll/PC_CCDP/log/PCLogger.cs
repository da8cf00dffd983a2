using System;
using System.IO;
using CCDPRefDll.PC_CCDP.common;

namespace CCDPRefDll.PC_CCDP.log
{
    /// <summary>
    /// The program's log: one file a day, Resource.LogPath/yyyy-MM-dd.log, one line per entry
    /// ("2024-05-01 09:30:00.125 WARN message"), an exception's text on the lines after it.
    /// </summary>
    public static class PCLogger
    {
        private static readonly object mLock = new object();

        public static void Debug(string msg, Exception e = null)
        {
            Write("DEBUG", msg, e);
        }

        public static void info(string msg, Exception e = null)
        {
            Write("INFO", msg, e);
        }

        public static void warn(string msg, Exception e = null)
        {
            Write("WARN", msg, e);
        }

        private static void Write(string level, string msg, Exception e)
        {
            DateTime now = DateTime.Now;
            string line = now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + level + " " + msg + Environment.NewLine;
            if (e != null)
            {
                line += e + Environment.NewLine;
            }
            lock (mLock)
            {
                try
                {
                    Directory.CreateDirectory(Resource.LogPath);
                    File.AppendAllText(Path.Combine(Resource.LogPath, now.ToString("yyyy-MM-dd") + ".log"), line);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // A log that cannot be written must not stop the program.
                    Console.Error.Write(line);
                }
            }
        }
    }
}
