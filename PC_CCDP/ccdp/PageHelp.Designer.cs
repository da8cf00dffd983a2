namespace PC_CCDP.ccdp
{
    partial class PageHelp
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
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.preBtn = new System.Windows.Forms.Button();
            this.nextBtn = new System.Windows.Forms.Button();
            this.ccdpTitleBar = new ValtaNo.CTitle();
            this.panelContent = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tableLayoutPanel.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.ccdpTitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ccdpTitleBar.Font = new System.Drawing.Font("Consolas", 9F);
            this.ccdpTitleBar.Location = new System.Drawing.Point(0, 0);
            this.ccdpTitleBar.Name = "titleBar";
            this.ccdpTitleBar.Size = new System.Drawing.Size(514, 48);
            this.ccdpTitleBar.TabIndex = 0;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this.preBtn, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.nextBtn, 1, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 617);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(422, 48);
            this.tableLayoutPanel.TabIndex = 2;
            // 
            // preBtn
            // 
            this.preBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.preBtn.FlatAppearance.BorderSize = 0;
            this.preBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.preBtn.Font = new System.Drawing.Font("Consolas", 12F);
            this.preBtn.Location = new System.Drawing.Point(0, 0);
            this.preBtn.Margin = new System.Windows.Forms.Padding(0);
            this.preBtn.Name = "preBtn";
            this.preBtn.Size = new System.Drawing.Size(211, 48);
            this.preBtn.TabIndex = 0;
            this.preBtn.Text = "<";
            this.preBtn.UseVisualStyleBackColor = true;
            // 
            // nextBtn
            // 
            this.nextBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nextBtn.FlatAppearance.BorderSize = 0;
            this.nextBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.nextBtn.Font = new System.Drawing.Font("Consolas", 9F);
            this.nextBtn.Location = new System.Drawing.Point(211, 0);
            this.nextBtn.Margin = new System.Windows.Forms.Padding(0);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(211, 48);
            this.nextBtn.TabIndex = 1;
            this.nextBtn.Text = ">";
            this.nextBtn.UseVisualStyleBackColor = true;
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.webBrowser1);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 48);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(422, 569);
            this.panelContent.TabIndex = 3;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(422, 569);
            this.webBrowser1.TabIndex = 0;
            // 
            // PageHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 665);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.ccdpTitleBar);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "PageHelp";
            this.Text = "PageImage";
            this.tableLayoutPanel.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Button preBtn;
        private System.Windows.Forms.Button nextBtn;
        private ValtaNo.CTitle ccdpTitleBar;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.WebBrowser webBrowser1;
    }
}
