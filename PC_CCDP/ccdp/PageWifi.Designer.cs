namespace PC_CCDP.ccdp
{
    partial class PageWifi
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
            this.ccdpTitleBar = new ValtaNo.CTitle();
            this.panelWifi = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // ccdpTitleBar
            // 
            this.ccdpTitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ccdpTitleBar.Font = new System.Drawing.Font("Consolas", 9F);
            this.ccdpTitleBar.Location = new System.Drawing.Point(0, 0);
            this.ccdpTitleBar.Name = "ccdpTitleBar";
            this.ccdpTitleBar.Size = new System.Drawing.Size(400, 48);
            this.ccdpTitleBar.TabIndex = 0;
            // 
            // panelWifi
            // 
            this.panelWifi.AutoScroll = true;
            this.panelWifi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWifi.Location = new System.Drawing.Point(0, 48);
            this.panelWifi.Name = "panelWifi";
            this.panelWifi.Size = new System.Drawing.Size(400, 513);
            this.panelWifi.TabIndex = 1;
            this.panelWifi.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // PageWifi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 561);
            this.Controls.Add(this.panelWifi);
            this.Controls.Add(this.ccdpTitleBar);
            this.Name = "PageWifi";
            this.Text = "PageWifi";
            this.ResumeLayout(false);
        }

        private ValtaNo.CTitle ccdpTitleBar;
        private System.Windows.Forms.Panel panelWifi;
    }
}
