using System;
using System.Drawing;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.layer
{
    /// <summary>
    /// Shows one picture in a window of its own; the picture is zoomed to the window, keeping its
    /// proportions.
    /// </summary>
    public class PictureViewer : Form
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox;

        public PictureViewer()
        {
            InitializeComponent();
            Text = YTextMap.Get(YStrings.Business.ViewPicture);
        }

        /// <summary>
        /// The window opens at the picture's size, at most 90% of the screen's working area.
        /// </summary>
        public void SetPicture(Image image)
        {
            pictureBox.Image = image;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            ClientSize = new Size(Math.Min(image.Width, area.Width * 9 / 10), Math.Min(image.Height, area.Height * 9 / 10));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.White;
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(640, 480);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // PictureViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.pictureBox);
            this.MinimizeBox = false;
            this.Name = "PictureViewer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
