using System;
using System.IO;
using System.Text;

namespace CCDPRefDll.CCDPFileReader.ECU
{
    /// <summary>
    /// Reads the text files of a module: one record per line, columns separated by tabs (UTF-8).
    /// A text table has the id in column 0 and the text in column 1; a help file has the page
    /// caption in column 4 and the page's text, picture or video in column 12.
    /// </summary>
    public static class ECUReader
    {
        /// <summary>
        /// Calls onLine with the 1-based line number and the columns of every non-blank line.
        /// </summary>
        public static void ReadTxt(string path, Action<int, string[]> onLine)
        {
            int number = 0;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                number++;
                if (line.Trim().Length > 0)
                {
                    onLine(number, line.Split('\t'));
                }
            }
        }
    }
}
