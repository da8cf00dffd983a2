using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.layer
{
    /// <summary>
    /// One notice at a time that does not wait: the user closes it with OK or the code with
    /// CloseDialog. A new notice replaces the one shown.
    /// </summary>
    public static class YSelectMessageBox2
    {
        private static MessageForm mDialog;

        public static void ShowInfor(string text, IWin32Window owner)
        {
            CloseDialog();
            mDialog = new MessageForm(text, YTextMap.Get(YStrings.Global.Caption), MessageForm.IconImage(MessageBoxIcon.Information), null, DialogResult.OK);
            mDialog.Show(MessageForm.TopForm(owner));
        }

        public static void CloseDialog()
        {
            MessageForm dialog = mDialog;
            mDialog = null;
            if (dialog != null)
            {
                dialog.CloseFromAnyThread();
            }
        }
    }
}
