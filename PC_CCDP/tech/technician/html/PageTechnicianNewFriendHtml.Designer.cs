namespace PC_CCDP.tech.technician.html
{
    partial class PageTechnicianNewFriendHtml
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageTechnicianNewFriendHtml));
            this.titleBar = new ValtaNo.CTitle();
            this.panelFriends = new System.Windows.Forms.Panel();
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
            this.titleBar.Size = new System.Drawing.Size(464, 48);
            this.titleBar.TabIndex = 0;
            // 
            // panelFriends
            // 
            this.panelFriends.BackColor = System.Drawing.Color.White;
            this.panelFriends.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFriends.Location = new System.Drawing.Point(0, 48);
            this.panelFriends.Name = "panelFriends";
            this.panelFriends.Size = new System.Drawing.Size(464, 539);
            this.panelFriends.TabIndex = 3;
            // 
            // PageTechnicianNewFriendHtml
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 587);
            this.Controls.Add(this.panelFriends);
            this.Controls.Add(this.titleBar);
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "PageTechnicianNewFriendHtml";
            this.Text = "PageTechnicianNewFriend";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageTechnicianNewFriend_FormClosing);
            this.Load += new System.EventHandler(this.PageTechnicianNewFriend_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private ValtaNo.CTitle titleBar;
        private System.Windows.Forms.Panel panelFriends;
    }
}
