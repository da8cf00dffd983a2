using static CCDPRefDll.PC_CCDP.CCDPCommon.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValtaNo
{
    /// <summary>
    /// List entry with a small text on top and the main text under it on the left. While a
    /// time-consuming operation runs, dots turn at its right and clicks are not passed on.
    /// </summary>
    public class CText2Text : UserControl
    {
        public delegate void DelegateOnItemClick(object it);
        public event DelegateOnItemClick OnItemClick;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelTopText;
        private System.Windows.Forms.Label labelLeftText;
        private System.Windows.Forms.Label labelBusy;
        private System.Windows.Forms.Label labelBottom;
        private System.Windows.Forms.Timer timerBusy;
        private int mBusyStart;
        private int mBusyTimeout;
        private int mBusyStep;
        private int mDots;

        public CText2Text()
        {
            InitializeComponent();
        }

        public object ExtraData { get; set; }

        public string LeftText
        {
            get { return labelLeftText.Text; }
            set { labelLeftText.Text = value; }
        }
        public string TopText
        {
            get { return labelTopText.Text; }
            set { labelTopText.Text = value; }
        }
        /// <summary>
        /// Shows the line under the entry.
        /// </summary>
        public bool ShowBottomText
        {
            get { return labelBottom.Visible; }
            set { labelBottom.Visible = value; }
        }

        /// <summary>
        /// Marks the entry busy for timeout milliseconds (until StopTimeConsumingOperation at the
        /// latest); every interval milliseconds the dots move on by step (0 to 3 dots).
        /// </summary>
        public void StartTimeConsumingOperation(int interval, int timeout, int step)
        {
            mBusyStart = Environment.TickCount;
            mBusyTimeout = timeout;
            mBusyStep = step;
            mDots = 0;
            labelBusy.Text = "";
            labelBusy.Visible = true;
            Cursor = Cursors.WaitCursor;
            timerBusy.Interval = Math.Max(1, interval);
            timerBusy.Start();
        }

        public void StopTimeConsumingOperation()
        {
            timerBusy.Stop();
            labelBusy.Visible = false;
            Cursor = Cursors.Hand;
        }

        private void timerBusy_Tick(object sender, EventArgs e)
        {
            if (Environment.TickCount - mBusyStart >= mBusyTimeout)
            {
                StopTimeConsumingOperation();
                return;
            }
            mDots = (mDots + mBusyStep) % 4;
            labelBusy.Text = new string('.', mDots);
        }

        private void OnTextClick(object sender, EventArgs e)
        {
            if (!timerBusy.Enabled)
                OnItemClick?.Invoke(this);
        }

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
            this.labelLeftText = new System.Windows.Forms.Label();
            this.labelBusy = new System.Windows.Forms.Label();
            this.labelTopText = new System.Windows.Forms.Label();
            this.labelBottom = new System.Windows.Forms.Label();
            this.timerBusy = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelLeftText
            // 
            this.labelLeftText.AutoEllipsis = true;
            this.labelLeftText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLeftText.Font = YFont.TextFont12;
            this.labelLeftText.Location = new System.Drawing.Point(0, 22);
            this.labelLeftText.Name = "labelLeftText";
            this.labelLeftText.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.labelLeftText.Size = new System.Drawing.Size(432, 41);
            this.labelLeftText.TabIndex = 0;
            this.labelLeftText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLeftText.Click += new System.EventHandler(this.OnTextClick);
            // 
            // labelBusy
            // 
            this.labelBusy.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelBusy.Font = YFont.TextFont12;
            this.labelBusy.Location = new System.Drawing.Point(432, 22);
            this.labelBusy.Name = "labelBusy";
            this.labelBusy.Size = new System.Drawing.Size(48, 41);
            this.labelBusy.TabIndex = 1;
            this.labelBusy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBusy.Visible = false;
            this.labelBusy.Click += new System.EventHandler(this.OnTextClick);
            // 
            // labelTopText
            // 
            this.labelTopText.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTopText.Font = YFont.TextFont10;
            this.labelTopText.ForeColor = System.Drawing.Color.Gray;
            this.labelTopText.Location = new System.Drawing.Point(0, 0);
            this.labelTopText.Name = "labelTopText";
            this.labelTopText.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.labelTopText.Size = new System.Drawing.Size(480, 22);
            this.labelTopText.TabIndex = 2;
            this.labelTopText.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelTopText.Click += new System.EventHandler(this.OnTextClick);
            // 
            // labelBottom
            // 
            this.labelBottom.BackColor = System.Drawing.Color.Silver;
            this.labelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelBottom.Location = new System.Drawing.Point(0, 63);
            this.labelBottom.Name = "labelBottom";
            this.labelBottom.Size = new System.Drawing.Size(480, 1);
            this.labelBottom.TabIndex = 3;
            // 
            // timerBusy
            // 
            this.timerBusy.Tick += new System.EventHandler(this.timerBusy_Tick);
            // 
            // CText2Text
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = YColor.ItemColor.BackgroundColor;
            this.Controls.Add(this.labelLeftText);
            this.Controls.Add(this.labelBusy);
            this.Controls.Add(this.labelTopText);
            this.Controls.Add(this.labelBottom);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Name = "CText2Text";
            this.Size = new System.Drawing.Size(480, 64);
            this.ResumeLayout(false);

        }
    }
}
