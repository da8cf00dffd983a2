using System.Windows.Forms;

namespace PC_CCDP.layer
{
    /// <summary>
    /// A modal message box like MessageBox, centred over the window its owner belongs to (or the
    /// screen without one), with the button texts of the current language.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (MessageForm form = new MessageForm(text, caption, MessageForm.IconImage(icon), null, Results(buttons)))
            {
                return form.ShowDialog(MessageForm.TopForm(owner));
            }
        }

        private static DialogResult[] Results(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel:
                    return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
            }
            return new[] { DialogResult.OK };
        }
    }
}
