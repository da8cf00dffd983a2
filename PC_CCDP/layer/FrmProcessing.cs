/*
 * Shows a borderless, 85% opaque wait overlay with a loading image and a status label at the
 * bottom. ShowProcessing creates the form and shows it without blocking the caller. Its Load
 * handler then either stretches the form over the owner below the caption bar or centres it on the
 * primary screen. The caller keeps the instance and later passes it to CloseProcessing, which
 * hides and closes it.
 */
using System;
using System.Windows.Forms;
using PC_CCDP.Properties;

namespace PC_CCDP.layer
{
    public class FrmProcessing : Form
    {
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox;
        private Label labelStatus;
        /// <summary>
        /// Shown non-modally, so the caller keeps running; keep the returned form and pass it to
        /// CloseProcessing when the work ends.
        /// </summary>
        public static FrmProcessing ShowProcessing(Control owner)
        {
            FrmProcessing frm = new FrmProcessing();
            // Passing the owner sets Owner before Load runs, so Load covers the owner; a null
            // owner makes Load centre the form on the screen instead.
            frm.Show(owner);
            return frm;
        }

        public FrmProcessing()
        {
            InitializeComponent();
        }

        public static void CloseProcessing(FrmProcessing frm)
        {
            // A null form is ignored, so this can be called even if the overlay was never shown.
            if (frm != null)
            {
                // Hidden before Close so the overlay disappears at once.
                frm.Visible = false;
                // Close on a form shown with Show also disposes it, so the same instance must not
                // be shown again.
                frm.Close();
            }
        }

        private void FrmProcessing_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                StartPosition = FormStartPosition.CenterScreen;
                // Covers the owner below its caption bar. Owner 600x400 with a 23 px caption gives
                // height 400 - 46 - 6 = 348.
                this.Location = new System.Drawing.Point(this.Owner.Left, this.Owner.Top + SystemInformation.CaptionHeight);
                this.Width = this.Owner.Width;
                this.Height = this.Owner.Height - SystemInformation.CaptionHeight * 2 - 6;
            }
            else
            {
                System.Drawing.Rectangle rc = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

                // Without an owner, centred on the primary working area size: 1920x1040 with
                // 582x318 gives (669, 361).
                this.Location = new System.Drawing.Point((rc.Width - this.Width) / 2, (rc.Height - this.Height) / 2);
            }
        }

        /// <summary>
        /// 显示文本信息
        /// </summary>
        public string TipText { get; set; }

        /// <summary>
        /// Frees the designer container only on explicit disposal, not from a finalizer, then lets
        /// Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Sets the 582x318 client size that the no-owner branch centres, sets the wait cursor, and
        /// hooks the Load handler that does the final placement.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.labelStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.Image = global::PC_CCDP.Properties.Resources.loading;
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(582, 318);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // labelStatus
            // 
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelStatus.Location = new System.Drawing.Point(0, 295);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(582, 23);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmProcessing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(582, 318);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.pictureBox);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmProcessing";
            this.Opacity = 0.85D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.FrmProcessing_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
