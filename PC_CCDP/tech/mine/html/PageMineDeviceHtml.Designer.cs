using ValtaNo;

// ReSharper disable once CheckNamespace
namespace PC_CCDP.tech.mine.html
{
    partial class PageMineDeviceHtml
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageMineDeviceHtml));
            this.cTitleBar = new ValtaNo.CTitle();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // cTitleBar
            // 
            this.cTitleBar.AutoInvalidate = false;
            this.cTitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.cTitleBar.Font = new System.Drawing.Font("Consolas", 9F);
            this.cTitleBar.Id = 0;
            this.cTitleBar.KeyValues = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("cTitleBar.KeyValues")));
            this.cTitleBar.Location = new System.Drawing.Point(0, 0);
            this.cTitleBar.Margin = new System.Windows.Forms.Padding(0);
            this.cTitleBar.Name = "cTitleBar";
            this.cTitleBar.Size = new System.Drawing.Size(515, 48);
            this.cTitleBar.TabIndex = 0;
            // 
            // panelContainer
            // 
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 48);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(515, 489);
            this.panelContainer.TabIndex = 1;
            // 
            // PageMineDeviceHtml
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 537);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.cTitleBar);
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "PageMineDeviceHtml";
            this.Text = "设备列表";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageMineDevice_FormClosing);
            this.Load += new System.EventHandler(this.PageMineDevice_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private CTitle cTitleBar;
        private System.Windows.Forms.Panel panelContainer;
    }
}
