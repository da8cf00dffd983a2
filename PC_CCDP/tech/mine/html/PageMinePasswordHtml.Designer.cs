namespace PC_CCDP.tech.mine.html {
    partial class PageMinePasswordHtml {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageMinePasswordHtml));
            this.ccdpTitleBar = new ValtaNo.CTitle();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // ccdpTitleBar
            // 
            this.ccdpTitleBar.AutoInvalidate = false;
            this.ccdpTitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ccdpTitleBar.Font = new System.Drawing.Font("Consolas", 9F);
            this.ccdpTitleBar.Id = 0;
            this.ccdpTitleBar.KeyValues = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("ccdpTitleBar.KeyValues")));
            this.ccdpTitleBar.Location = new System.Drawing.Point(0, 0);
            this.ccdpTitleBar.Margin = new System.Windows.Forms.Padding(0);
            this.ccdpTitleBar.Name = "ccdpTitleBar";
            this.ccdpTitleBar.Size = new System.Drawing.Size(456, 48);
            this.ccdpTitleBar.TabIndex = 1;
            // 
            // panelContainer
            // 
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 48);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(456, 508);
            this.panelContainer.TabIndex = 2;
            // 
            // PageMinePasswordHtml
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 556);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.ccdpTitleBar);
            this.Name = "PageMinePasswordHtml";
            this.Text = "PageMinePassword";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageMinePassword_FormClosing);
            this.Load += new System.EventHandler(this.PageMinePasswordHtml_Load);
            this.ResumeLayout(false);

		}

		#endregion

		private ValtaNo.CTitle ccdpTitleBar;
		private System.Windows.Forms.Panel panelContainer;

	}
}
