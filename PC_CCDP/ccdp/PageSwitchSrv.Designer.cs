namespace PC_CCDP.ccdp
{
    partial class PageSwitchSrv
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
            this.titleBar = new ValtaNo.CTitle();
            this.panelItems = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar.Font = new System.Drawing.Font("Consolas", 9F);
            this.titleBar.Location = new System.Drawing.Point(0, 0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(412, 48);
            this.titleBar.TabIndex = 0;
            // 
            // panelItems
            // 
            this.panelItems.AutoScroll = true;
            this.panelItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelItems.Location = new System.Drawing.Point(0, 48);
            this.panelItems.Name = "panelItems";
            this.panelItems.Size = new System.Drawing.Size(412, 460);
            this.panelItems.TabIndex = 1;
            // 
            // PageSwitchSrv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 508);
            this.Controls.Add(this.panelItems);
            this.Controls.Add(this.titleBar);
            this.Name = "PageSwitchSrv";
            this.Text = "FormSwitchSrv";
            this.ResumeLayout(false);
        }

        private ValtaNo.CTitle titleBar;
        private System.Windows.Forms.Panel panelItems;
    }
}
