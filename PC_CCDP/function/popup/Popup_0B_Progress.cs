/*
 * A modeless window showing a title, a progress bar with a percentage and a file counter. The
 * title label reports height changes so the form resizes with it, and ShowThis centres the window
 * on a parent.
 */
using System;
using System.Windows.Forms;
using PC_CCDP.layer;

namespace PC_CCDP.function.popup {
    public partial class Popup_0B_Progress : Form {
        private readonly string _mTitle;
        private int _mHeight;
        public Popup_0B_Progress(string title, int fileIndex, int fileCount)
        {
            InitializeComponent();
            // Counters below 1 are shown as 1, so (0, 0) displays (1/1).
            labelFileIndex.Text = string.Format("({0}/{1})", (Math.Max(1, fileIndex)), (Math.Max(1, fileCount)));
            ControlBox = false;
            _mTitle = title;
            // Last label height, so AdjustSize applies only the difference; growing from 29 to 45
            // adds 16 px.
            _mHeight = labelTitle.Height;
            this.labelTitle.OnSizeAdjust += new ValtaNo.CLabelAutoScrollEx.DelegateOnSizeChange(AdjustSize);
            this.labelTitle.MainText = _mTitle;
        }
        private void AdjustSize(object item, int height) {
            this.Height += height - _mHeight;
            _mHeight = height;
        }

        public void SetProgressValue(int current, int max) {
            progressBar1.Maximum = max;
            // Only the bar value is clamped to 0..max; the percentage uses the raw current, so 10
            // of 8 shows "125.00%".
            progressBar1.Value = Math.Max(0, Math.Min(current, max));

            string text = "0%";
            try {
                // For example, 3 of 8 gives "37.50%". The decimal division throws for a maximum of
                // 0, which leaves "0%".
                text = ((current * 1.0m / max) * 100).ToString("#0.00");
                text += "%";
                YSelectMessageBox.CloseDialog();
            } catch (Exception ex) {
                CCDPRefDll.PC_CCDP.log.PCLogger.info(ex.StackTrace, null);
            }
            labelProgress.Text = text;
        }
        public void ShowThis(Control parent) {
            if (!Visible) {
                Show(parent);
            }

            // Centres on the parent every call: a parent at (100, 100) sized 800×600 with a
            // 414×150 window gives (293, 325).
            var x = parent.Location.X + (parent.Width - Width) / 2;
            var y = parent.Location.Y + (parent.Height - Height) / 2;
            Location = new System.Drawing.Point(x, y);
        }
    }
}
