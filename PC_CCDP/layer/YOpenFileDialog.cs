using System.Threading;
using System.Windows.Forms;

namespace PC_CCDP.layer
{
    /// <summary>
    /// The file dialogs the device's file popups open. The device's notifications arrive on its
    /// own threads and file dialogs need an STA thread, so off one the dialog gets a thread of its
    /// own and the caller waits for it.
    /// </summary>
    public static class YOpenFileDialog
    {
        public class FileDialogInfo
        {
            public string InitialDirectory { get; set; }
            public string FileName { get; set; }
            public string Filter { get; set; }
        }

        /// <summary>
        /// The chosen file's full name, or "" when cancelled.
        /// </summary>
        public static string GetOpenFileDialog(FileDialogInfo info)
        {
            return ShowDialog(false, info);
        }

        /// <summary>
        /// The full name to save to, or "" when cancelled.
        /// </summary>
        public static string GetSaveFileDialog(FileDialogInfo info)
        {
            return ShowDialog(true, info);
        }

        private static string ShowDialog(bool save, FileDialogInfo info)
        {
            string fileName = "";
            ThreadStart show = () =>
            {
                using (FileDialog dialog = save ? (FileDialog) new SaveFileDialog() : new OpenFileDialog())
                {
                    dialog.InitialDirectory = info.InitialDirectory;
                    dialog.FileName = info.FileName;
                    dialog.Filter = info.Filter;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        fileName = dialog.FileName;
                    }
                }
            };

            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                show();
            }
            else
            {
                Thread thread = new Thread(show);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
            }
            return fileName;
        }
    }
}
