using CCDPBaseControl;

// ReSharper disable once CheckNamespace
namespace PC_CCDP.tech.mine.html
{
    partial class PageMineHtml_2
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
            this.panelContainer = new System.Windows.Forms.Panel();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.pictureBoxBk = new System.Windows.Forms.PictureBox();
            this.panelLogin = new System.Windows.Forms.Panel();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.panelFunc = new System.Windows.Forms.Panel();
            this.panelContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBk)).BeginInit();
            this.panelLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.AutoScroll = true;
            this.pictureBoxBk.Controls.Add(this.pictureBoxIcon);
            this.panelContainer.Controls.Add(this.pictureBoxBk);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelContainer.Location = new System.Drawing.Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(464, 199);
            this.panelContainer.TabIndex = 17;
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Image = global::PC_CCDP.Properties.Resources.avatar;
            this.pictureBoxIcon.Location = new System.Drawing.Point(157, 12);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(150, 150);
            this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxIcon.TabIndex = 1;
            this.pictureBoxIcon.TabStop = false;
            // 
            // pictureBoxBk
            // 
            this.pictureBoxBk.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxBk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxBk.Image = global::PC_CCDP.Properties.Resources.background;
            this.pictureBoxBk.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxBk.Name = "pictureBoxBk";
            this.pictureBoxBk.Size = new System.Drawing.Size(464, 199);
            this.pictureBoxBk.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxBk.TabIndex = 0;
            this.pictureBoxBk.TabStop = false;
            this.pictureBoxBk.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxBk_Paint);
            this.pictureBoxBk.Resize += new System.EventHandler(this.pictureBoxBk_Resize);
            // 
            // panelLogin
            // 
            this.panelLogin.Controls.Add(this.buttonLogin);
            this.panelLogin.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLogin.Location = new System.Drawing.Point(0, 510);
            this.panelLogin.Name = "panelLogin";
            this.panelLogin.Size = new System.Drawing.Size(464, 62);
            this.panelLogin.TabIndex = 20;
            // 
            // buttonLogin
            // 
            this.buttonLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.buttonLogin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(186)))), ((int)(((byte)(250)))));
            this.buttonLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLogin.Font = new System.Drawing.Font("Consolas", 12F);
            this.buttonLogin.ForeColor = System.Drawing.Color.White;
            this.buttonLogin.Location = new System.Drawing.Point(42, 9);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(381, 44);
            this.buttonLogin.TabIndex = 0;
            this.buttonLogin.Text = "退出登录";
            this.buttonLogin.UseVisualStyleBackColor = false;
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // panelFunc
            // 
            this.panelFunc.AutoScroll = true;
            this.panelFunc.BackColor = System.Drawing.Color.White;
            this.panelFunc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFunc.Location = new System.Drawing.Point(0, 199);
            this.panelFunc.Name = "panelFunc";
            this.panelFunc.Size = new System.Drawing.Size(464, 311);
            this.panelFunc.TabIndex = 21;
            // 
            // PageMineHtml_2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 572);
            this.Controls.Add(this.panelFunc);
            this.Controls.Add(this.panelLogin);
            this.Controls.Add(this.panelContainer);
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "PageMineHtml_2";
            this.Text = "我的";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PageMineHtml_FormClosed);
            this.Load += new System.EventHandler(this.PageMine_Load);
            this.panelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBk)).EndInit();
            this.panelLogin.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelContainer;
        private System.Windows.Forms.PictureBox pictureBoxBk;
        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private System.Windows.Forms.Panel panelLogin;
        private System.Windows.Forms.Button buttonLogin;
        private System.Windows.Forms.Panel panelFunc;
    }
}
