using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.layer
{
    /// <summary>
    /// Asks for one line of text: OK (or Enter) gives DialogResult.OK and Value holds the text.
    /// </summary>
    public class Input : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label labelTitle;
        private TextBox textValue;
        private Button buttonOk;
        private Button buttonCancel;

        /// <param name="title">The prompt above the text box.</param>
        /// <param name="password">Hides the typed characters.</param>
        /// <param name="cancelable">Shows Cancel (and lets Esc cancel).</param>
        public Input(string title, bool password, bool cancelable)
        {
            InitializeComponent();
            Text = YTextMap.Get(YStrings.Global.Caption);
            labelTitle.Text = title;
            textValue.UseSystemPasswordChar = password;
            buttonOk.Text = YTextMap.Get(YStrings.Global.Ok);
            buttonCancel.Text = YTextMap.Get(YStrings.Global.Cancel);
            buttonCancel.Visible = cancelable;
            if (cancelable)
            {
                CancelButton = buttonCancel;
            }
        }

        public string Value
        {
            get { return textValue.Text; }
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
            this.labelTitle = new System.Windows.Forms.Label();
            this.textValue = new System.Windows.Forms.TextBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(16, 14);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(288, 20);
            this.labelTitle.TabIndex = 0;
            // 
            // textValue
            // 
            this.textValue.Location = new System.Drawing.Point(16, 40);
            this.textValue.Name = "textValue";
            this.textValue.Size = new System.Drawing.Size(288, 21);
            this.textValue.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(138, 76);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(80, 28);
            this.buttonOk.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(224, 76);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 28);
            this.buttonCancel.TabIndex = 3;
            // 
            // Input
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 118);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.textValue);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Input";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
