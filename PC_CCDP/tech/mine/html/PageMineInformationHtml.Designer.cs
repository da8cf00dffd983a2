namespace PC_CCDP.tech.mine.html {
    partial class PageMineInformationHtml {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageMineInformationHtml));
            this.panelContainer = new System.Windows.Forms.Panel();
            this.ccdpTitleBar = new ValtaNo.CTitle();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 48);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(499, 680);
            this.panelContainer.TabIndex = 1;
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
            this.ccdpTitleBar.Size = new System.Drawing.Size(499, 48);
            this.ccdpTitleBar.TabIndex = 0;
            // 
            // PageMineInformationHtml
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 728);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.ccdpTitleBar);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "PageMineInformationHtml";
            this.Text = "个人资料";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageMineInformation_FormClosing);
            this.Load += new System.EventHandler(this.PageMineInformation_Load);
            this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.Panel panelContainer;
		private ValtaNo.CTitle ccdpTitleBar;

	}
}
