using System;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.layer
{
    /// <summary>
    /// Tells that no one is logged in and closes itself after 3 s (or on OK). Called from a
    /// worker thread, the box is posted to the main window's thread and the caller goes on;
    /// otherwise it waits until the box closes.
    /// </summary>
    public class MessageBoxTimeOut
    {
        private const int TimeOut = 3000;

        public MessageBoxTimeOut()
        {
            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (main != null && main.InvokeRequired)
            {
                main.BeginInvoke(new Action<Form>(ShowTimed), main);
            }
            else
            {
                ShowTimed(main);
            }
        }

        private static void ShowTimed(Form owner)
        {
            using (MessageForm form = new MessageForm(YTextMap.Get(YStrings.Tips.Incorrect.NotLogin), YTextMap.Get(YStrings.Global.Caption), MessageForm.IconImage(MessageBoxIcon.Information), null, DialogResult.OK))
            using (Timer timer = new Timer())
            {
                timer.Interval = TimeOut;
                timer.Tick += (sender, e) => form.Close();
                timer.Start();
                form.ShowDialog(owner);
            }
        }
    }
}
