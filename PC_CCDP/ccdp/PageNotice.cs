/*
 * The constructor opens a FormNotice modally with an empty text and a null argument, then disposes
 * it once it closes. The page adds no controls of its own, so its visible effect is the notice
 * dialog.
 */
using System.Collections.Generic;

namespace PC_CCDP.ccdp
{
    public class PageNotice : ValtaNo.BoxedForm
    {
        public PageNotice(MainFrame mainForm, Dictionary<string, object> map)
        {
            _mMainForm = mainForm;
            InitializeComponent();
            InitializeTitleBar();
            FormNotice frmNotice = new FormNotice(mainForm, "", null);
            // ShowDialog blocks inside the constructor, so the caller gets this page back only
            // after the notice is closed.
            frmNotice.ShowDialog();
            frmNotice.Dispose();
        }

        private void InitializeTitleBar()
        {
        }

        private readonly MainFrame _mMainForm;
        public bool mRet;

        private void labelChn_OnItemClick(object item, bool left)
        {
        }

        private void labelEng_OnItemClick(object item, bool left)
        {
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
    }
}
