/*
 * Saves and loads a single text value through file dialogs that open in the user ISN folder from
 * Resource. StoreIsn writes the content to a file the user picks. ReadIsn returns the first line
 * of a file the user picks.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.common;

namespace PC_CCDP.function.popup.helper
{
    public class IsnStore
    {
        public static string TagExport = "Export";
        public static string TagImport = "Import";
        public static string SupIdExport = "FF01F101";
        public static string SupIdImport = "FF01F102";

        public static void StoreIsn(string fileName, string content)
        {
            // With no suggested name, no dialog is shown and nothing is written.
            if (string.IsNullOrEmpty(fileName)) return;

            string path = Resource.GetUserIsnPath();

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = path;
            sfd.FileName = fileName;
            DialogResult result = sfd.ShowDialog();
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                // Any file already at the chosen path is removed first, so it ends up holding only
                // content plus a line terminator.
                if (File.Exists(sfd.FileName))
                {
                    File.Delete(sfd.FileName);
                }

                using (StreamWriter sw = new StreamWriter(sfd.FileName))
                {
                    // Only the first line is read back by ReadIsn, so content with line breaks
                    // returns truncated.
                    sw.WriteLine(content);
                    sw.Close();
                }
            }
        }

        public static string ReadIsn()
        {
            // Returned unchanged when the dialog is cancelled.
            string isn = "";
            string path = Resource.GetUserIsnPath();

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = path;
            DialogResult result = ofd.ShowDialog();
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                using (StreamReader sw = new StreamReader(ofd.FileName))
                {
                    // ReadLine gives null for an empty file, so the caller can receive null as
                    // well as an empty string.
                    isn = sw.ReadLine();
                    sw.Close();
                }
            }

            return isn;
        }
    }
}
