namespace PC_CCDP.function.popup
{
    partial class Popup_0A
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Popup_0A));
            this.panelText = new System.Windows.Forms.Panel();
            this.labelText = new ValtaNo.CLabelAutoScrollEx();
            this.panelText.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelText
            // 
            this.panelText.Controls.Add(this.labelText);
            this.panelText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelText.Location = new System.Drawing.Point(0, 0);
            this.panelText.Name = "panelText";
            this.panelText.Size = new System.Drawing.Size(414, 56);
            this.panelText.TabIndex = 0;
            // 
            // labelText
            // 
            this.labelText.BackgroundColor = System.Drawing.SystemColors.Control;
            this.labelText.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelText.LineColor = System.Drawing.Color.Silver;
            this.labelText.LineSpace = 4;
            this.labelText.LineWidth = 1;
            this.labelText.Location = new System.Drawing.Point(12, 14);
            this.labelText.MainText = "label-text";
            this.labelText.Name = "labelText";
            this.labelText.PaddingBottom = 3;
            this.labelText.PaddingLeft = 3;
            this.labelText.PaddingRight = 3;
            this.labelText.PaddingTop = 3;
            this.labelText.SelectedBackground = System.Drawing.Color.Green;
            this.labelText.ShowBottomLine = true;
            this.labelText.ShowLeftLine = false;
            this.labelText.ShowRightLine = false;
            this.labelText.ShowTopLine = false;
            this.labelText.Size = new System.Drawing.Size(390, 29);
            this.labelText.TabIndex = 0;
            this.labelText.TextColor = System.Drawing.SystemColors.ControlText;
            this.labelText.TextFont = new System.Drawing.Font("Consolas", 12F);
            // 
            // Popup_0A
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 56);
            this.Controls.Add(this.panelText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Popup_0A";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mini ACDP";
            this.panelText.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelText;
        private ValtaNo.CLabelAutoScrollEx labelText;
    }
}
