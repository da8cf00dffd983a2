using System.Drawing;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.layer
{
    /// <summary>
    /// One box at a time that the code closes itself: a waiting notice with a picture, or a
    /// Yes/No question. CloseDialog closes whichever is shown (a closed question answers Cancel).
    /// </summary>
    public static class YSelectMessageBox
    {
        private static MessageForm mDialog;

        /// <summary>
        /// Shows the text and picture without buttons and returns at once; CloseDialog ends it.
        /// </summary>
        public static void ShowInfor2(string text, Image image, IWin32Window owner)
        {
            CloseDialog();
            mDialog = new MessageForm(text, YTextMap.Get(YStrings.Global.Caption), null, image);
            mDialog.ControlBox = false;
            mDialog.Show(MessageForm.TopForm(owner));
        }

        /// <summary>
        /// Asks Yes or No and waits for the answer.
        /// </summary>
        public static DialogResult ShowChooseYesButtonsEnable(string text)
        {
            CloseDialog();
            using (MessageForm form = new MessageForm(text, YTextMap.Get(YStrings.Global.Caption), MessageForm.IconImage(MessageBoxIcon.Question), null, DialogResult.Yes, DialogResult.No))
            {
                mDialog = form;
                DialogResult result = form.ShowDialog();
                if (mDialog == form)
                {
                    mDialog = null;
                }
                return result;
            }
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
