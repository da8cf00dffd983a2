namespace PC_CCDP.function.popup
{
    partial class Popup_01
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Popup_01));
            this.panelBtns = new System.Windows.Forms.Panel();
            this.labelLine = new System.Windows.Forms.Label();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panelBtns.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBtns
            // 
            this.panelBtns.Controls.Add(this.labelLine);
            this.panelBtns.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBtns.Location = new System.Drawing.Point(0, 95);
            this.panelBtns.Name = "panelBtns";
            this.panelBtns.Size = new System.Drawing.Size(414, 64);
            this.panelBtns.TabIndex = 2;
            // 
            // labelLine
            // 
            this.labelLine.BackColor = System.Drawing.Color.Silver;
            this.labelLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLine.Location = new System.Drawing.Point(0, 0);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(414, 1);
            this.labelLine.TabIndex = 0;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(414, 95);
            this.webBrowser1.TabIndex = 3;
            // 
            // Popup_01
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 159);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.panelBtns);
            this.Font = new System.Drawing.Font("Consolas", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Popup_01";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mini ACDP";
            this.panelBtns.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelBtns;
        private System.Windows.Forms.Label labelLine;
        private System.Windows.Forms.WebBrowser webBrowser1;
    }
}
