namespace PC_CCDP.tech.technician.html
{
    partial class PageTechnicianMoreHtml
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageTechnicianMoreHtml));
            this.titleBar = new ValtaNo.CTitle();
            this.panelLine2 = new System.Windows.Forms.Panel();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.AutoInvalidate = false;
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar.Font = new System.Drawing.Font("Consolas", 9F);
            this.titleBar.Id = 0;
            this.titleBar.KeyValues = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("titleBar.KeyValues")));
            this.titleBar.Location = new System.Drawing.Point(0, 0);
            this.titleBar.Margin = new System.Windows.Forms.Padding(0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(491, 48);
            this.titleBar.TabIndex = 0;
            // 
            // panelLine2
            // 
            this.panelLine2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLine2.Location = new System.Drawing.Point(0, 0);
            this.panelLine2.Name = "panelLine2";
            this.panelLine2.Size = new System.Drawing.Size(491, 5);
            this.panelLine2.TabIndex = 33;
            // 
            // panelContainer
            // 
            this.panelContainer.AutoScroll = true;
            this.panelContainer.Controls.Add(this.panelLine2);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 48);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(491, 646);
            this.panelContainer.TabIndex = 33;
            // 
            // PageTechnicianMoreHtml
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 694);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.titleBar);
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "PageTechnicianMoreHtml";
            this.Text = "PageTechnicianMore";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageTechnicianMore_FormClosing);
            this.Load += new System.EventHandler(this.PageTechnicianMoreHtml_Load);
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ValtaNo.CTitle titleBar;
        private System.Windows.Forms.Panel panelLine2;
        private System.Windows.Forms.Panel panelContainer;
    }
}
