using System;
using System.Drawing;
using System.Windows.Forms;

namespace PC_CCDP.layer
{
    /// <summary>
    /// The control OpaqueCommand lays over a page: a white veil of the given alpha with the
    /// loading picture and a text in its middle. It follows its control's size.
    /// </summary>
    internal class OpaqueLayer : Control
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureLoading;
        private Label labelText;

        public OpaqueLayer()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }

        public void SetLook(int alpha, bool showLoading, string text)
        {
            BackColor = Color.FromArgb(Math.Max(0, Math.Min(alpha, 255)), Color.White);
            pictureLoading.Visible = showLoading;
            labelText.Text = text;
            labelText.Visible = !string.IsNullOrEmpty(text);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            pictureLoading.Location = new Point((Width - pictureLoading.Width) / 2, (Height - pictureLoading.Height) / 2);
            labelText.Bounds = new Rectangle(0, pictureLoading.Bottom + 8, Width, labelText.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pictureLoading = new System.Windows.Forms.PictureBox();
            this.labelText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureLoading
            // 
            this.pictureLoading.BackColor = System.Drawing.Color.Transparent;
            this.pictureLoading.Image = global::PC_CCDP.Properties.Resources.loading;
            this.pictureLoading.Name = "pictureLoading";
            this.pictureLoading.Size = new System.Drawing.Size(64, 64);
            this.pictureLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureLoading.TabIndex = 0;
            this.pictureLoading.TabStop = false;
            // 
            // labelText
            // 
            this.labelText.BackColor = System.Drawing.Color.Transparent;
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(200, 24);
            this.labelText.TabIndex = 1;
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OpaqueLayer
            // 
            this.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.pictureLoading);
            this.Name = "OpaqueLayer";
            ((System.ComponentModel.ISupportInitialize)(this.pictureLoading)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
