namespace PC_CCDP.tech.technician.html
{
    partial class PageTechnicianSearchHtml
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageTechnicianSearchHtml));
            this.panelSeach = new System.Windows.Forms.Panel();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.panelFriend = new System.Windows.Forms.Panel();
            this.titleBar = new ValtaNo.CTitle();
            this.panelSeach.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSeach
            // 
            this.panelSeach.Controls.Add(this.buttonSearch);
            this.panelSeach.Controls.Add(this.textBoxSearch);
            this.panelSeach.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSeach.Location = new System.Drawing.Point(0, 48);
            this.panelSeach.Name = "panelSeach";
            this.panelSeach.Size = new System.Drawing.Size(464, 57);
            this.panelSeach.TabIndex = 1;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSearch.ImageIndex = 1;
            this.buttonSearch.Location = new System.Drawing.Point(387, 15);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(65, 25);
            this.buttonSearch.TabIndex = 1;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSearch.Font = new System.Drawing.Font("Consolas", 12F);
            this.textBoxSearch.Location = new System.Drawing.Point(23, 16);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(358, 26);
            this.textBoxSearch.TabIndex = 0;
            this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
            this.textBoxSearch.Enter += new System.EventHandler(this.textBoxSearch_Enter);
            this.textBoxSearch.Leave += new System.EventHandler(this.textBoxSearch_Leave);
            // 
            // panelFriend
            // 
            this.panelFriend.AutoScroll = true;
            this.panelFriend.BackColor = System.Drawing.Color.White;
            this.panelFriend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFriend.Location = new System.Drawing.Point(0, 105);
            this.panelFriend.Name = "panelFriend";
            this.panelFriend.Size = new System.Drawing.Size(464, 466);
            this.panelFriend.TabIndex = 4;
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
            // PageTechnicianSearchHtml
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 571);
            this.Controls.Add(this.panelFriend);
            this.Controls.Add(this.panelSeach);
            this.Controls.Add(this.titleBar);
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "PageTechnicianSearchHtml";
            this.Text = "PageSearchTechnician";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageTechnicianSearch_FormClosing);
            this.Load += new System.EventHandler(this.PageTechnicianSearch_Load);
            this.panelSeach.ResumeLayout(false);
            this.panelSeach.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ValtaNo.CTitle titleBar;
        private System.Windows.Forms.Panel panelSeach;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Panel panelFriend;
    }
}
