using System;
using System.Drawing;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.layer
{
    /// <summary>
    /// The box behind MessageBoxEx, YSelectMessageBox, YSelectMessageBox2 and MessageBoxTimeOut:
    /// an icon, the text, an optional picture and one button per result. A button click sets
    /// DialogResult and closes, shown modal or not.
    /// </summary>
    internal class MessageForm : Form
    {
        private const int MaxTextWidth = 420;
        private const int MinWidth = 260;

        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBoxIcon;
        private Label labelText;
        private PictureBox pictureBoxImage;
        private FlowLayoutPanel panelButtons;

        internal MessageForm(string text, string caption, Image icon, Image image, params DialogResult[] buttons)
        {
            InitializeComponent();
            Text = caption;
            labelText.Text = text;
            pictureBoxIcon.Image = icon;
            pictureBoxIcon.Visible = icon != null;
            pictureBoxImage.Image = image;
            pictureBoxImage.Visible = image != null;

            // The panel flows right to left, so the results are added last first: OK stays left
            // of Cancel.
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                Button button = NewButton(buttons[i]);
                panelButtons.Controls.Add(button);
                if (i == 0)
                {
                    AcceptButton = button;
                }
                if (buttons[i] == DialogResult.Cancel || buttons.Length == 1)
                {
                    CancelButton = button;
                }
            }
            panelButtons.Visible = buttons.Length > 0;
            FitContent(text, icon, image);
        }

        /// <summary>
        /// The form an owner belongs to (a page inside MainFrame gives MainFrame); null if none.
        /// </summary>
        internal static Form TopForm(IWin32Window owner)
        {
            Control control = owner as Control;
            return control == null ? null : control.TopLevelControl as Form;
        }

        internal static Image IconImage(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Information:
                    return SystemIcons.Information.ToBitmap();
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Question:
                    return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Error:
                    return SystemIcons.Error.ToBitmap();
            }
            return null;
        }

        /// <summary>
        /// Closes the box from any thread; a box already gone is left alone.
        /// </summary>
        internal void CloseFromAnyThread()
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action(Close));
            }
            else
            {
                Close();
            }
        }

        private Button NewButton(DialogResult result)
        {
            Button button = new Button();
            button.Name = result.ToString();
            button.Text = ButtonText(result);
            button.Size = new Size(Math.Max(80, TextRenderer.MeasureText(button.Text, Font).Width + 20), 28);
            button.Click += (sender, e) =>
            {
                DialogResult = result;
                Close();
            };
            return button;
        }

        private static string ButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.OK:
                    return YTextMap.Get(YStrings.Global.Ok);
                case DialogResult.Cancel:
                    return YTextMap.Get(YStrings.Global.Cancel);
                case DialogResult.Yes:
                    return YTextMap.IsChn ? "是" : "Yes";
            }
            return YTextMap.IsChn ? "否" : "No";
        }

        /// <summary>
        /// Sizes the box to its text (wrapped at 420 px) and picture.
        /// </summary>
        private void FitContent(string text, Image icon, Image image)
        {
            int left = icon != null ? pictureBoxIcon.Right + 12 : 16;
            Size size = TextRenderer.MeasureText(text, labelText.Font, new Size(MaxTextWidth, 0), TextFormatFlags.WordBreak);
            labelText.Bounds = new Rectangle(left, 16, size.Width, Math.Max(size.Height, pictureBoxIcon.Height));

            int width = Math.Max(labelText.Right + 16, MinWidth);
            int bottom = labelText.Bottom;
            if (image != null)
            {
                width = Math.Max(width, image.Width + 32);
                pictureBoxImage.Bounds = new Rectangle(16, bottom + 8, width - 32, image.Height);
                bottom = pictureBoxImage.Bottom;
            }
            ClientSize = new Size(width, bottom + 16 + (panelButtons.Controls.Count > 0 ? panelButtons.Height : 0));
        }

        private void MessageForm_Load(object sender, EventArgs e)
        {
            // CenterParent only works for modal boxes, so every box is centred over its owner
            // here.
            if (Owner != null)
            {
                Location = new Point(Owner.Left + (Owner.Width - Width) / 2, Owner.Top + (Owner.Height - Height) / 2);
            }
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
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.labelText = new System.Windows.Forms.Label();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.panelButtons = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new System.Drawing.Point(16, 16);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxIcon.TabIndex = 0;
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(60, 16);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(200, 32);
            this.labelText.TabIndex = 1;
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Location = new System.Drawing.Point(16, 56);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(228, 32);
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxImage.TabIndex = 2;
            this.pictureBoxImage.TabStop = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelButtons.Location = new System.Drawing.Point(0, 96);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Padding = new System.Windows.Forms.Padding(8);
            this.panelButtons.Size = new System.Drawing.Size(260, 48);
            this.panelButtons.TabIndex = 3;
            // 
            // MessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 144);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.pictureBoxImage);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.pictureBoxIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.MessageForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
