namespace PC_CCDP.ccdp
{
    partial class PageHotspot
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageHotspot));
            this.groupBoxOpe = new System.Windows.Forms.GroupBox();
            this.buttonStop = new System.Windows.Forms.Button();
            this.textBoxWifiName = new System.Windows.Forms.TextBox();
            this.buttonConfigure = new System.Windows.Forms.Button();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelWIFI = new System.Windows.Forms.Label();
            this.labelBlueToothName = new System.Windows.Forms.Label();
            this.ccdpTitleBar = new ValtaNo.CTitle();
            this.groupBoxOpe.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxOpe
            // 
            this.groupBoxOpe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxOpe.Controls.Add(this.buttonStop);
            this.groupBoxOpe.Controls.Add(this.textBoxWifiName);
            this.groupBoxOpe.Controls.Add(this.buttonConfigure);
            this.groupBoxOpe.Controls.Add(this.textBoxPassword);
            this.groupBoxOpe.Controls.Add(this.textBoxStatus);
            this.groupBoxOpe.Controls.Add(this.labelPassword);
            this.groupBoxOpe.Controls.Add(this.labelWIFI);
            this.groupBoxOpe.Controls.Add(this.labelBlueToothName);
            this.groupBoxOpe.Location = new System.Drawing.Point(1, 51);
            this.groupBoxOpe.Name = "groupBoxOpe";
            this.groupBoxOpe.Size = new System.Drawing.Size(414, 200);
            this.groupBoxOpe.TabIndex = 1;
            this.groupBoxOpe.TabStop = false;
            this.groupBoxOpe.Text = "配置热点WIFI";
            // 
            // buttonStop
            // 
            this.buttonStop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStop.Font = new System.Drawing.Font("Consolas", 12F);
            this.buttonStop.Location = new System.Drawing.Point(259, 150);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(109, 41);
            this.buttonStop.TabIndex = 12;
            this.buttonStop.Text = "关闭";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // textBoxWifiName
            // 
            this.textBoxWifiName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWifiName.Font = new System.Drawing.Font("Consolas", 12F);
            this.textBoxWifiName.Location = new System.Drawing.Point(186, 59);
            this.textBoxWifiName.Name = "textBoxWifiName";
            this.textBoxWifiName.Size = new System.Drawing.Size(182, 26);
            this.textBoxWifiName.TabIndex = 5;
            // 
            // buttonConfigure
            // 
            this.buttonConfigure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConfigure.Font = new System.Drawing.Font("Consolas", 12F);
            this.buttonConfigure.Location = new System.Drawing.Point(41, 150);
            this.buttonConfigure.Name = "buttonConfigure";
            this.buttonConfigure.Size = new System.Drawing.Size(111, 41);
            this.buttonConfigure.TabIndex = 8;
            this.buttonConfigure.Text = "启动";
            this.buttonConfigure.UseVisualStyleBackColor = true;
            this.buttonConfigure.Click += new System.EventHandler(this.buttonConfigure_Click);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Font = new System.Drawing.Font("Consolas", 12F);
            this.textBoxPassword.Location = new System.Drawing.Point(186, 94);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(182, 26);
            this.textBoxPassword.TabIndex = 6;
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxStatus.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxStatus.Font = new System.Drawing.Font("Consolas", 12F);
            this.textBoxStatus.Location = new System.Drawing.Point(186, 24);
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.Size = new System.Drawing.Size(182, 26);
            this.textBoxStatus.TabIndex = 11;
            // 
            // labelPassword
            // 
            this.labelPassword.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelPassword.Location = new System.Drawing.Point(16, 96);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(163, 19);
            this.labelPassword.TabIndex = 9;
            this.labelPassword.Text = "热点WIFI Password：";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelWIFI
            // 
            this.labelWIFI.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelWIFI.Location = new System.Drawing.Point(16, 60);
            this.labelWIFI.Name = "labelWIFI";
            this.labelWIFI.Size = new System.Drawing.Size(163, 19);
            this.labelWIFI.TabIndex = 10;
            this.labelWIFI.Text = "热点WIFI名称：";
            this.labelWIFI.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelBlueToothName
            // 
            this.labelBlueToothName.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelBlueToothName.Location = new System.Drawing.Point(16, 28);
            this.labelBlueToothName.Name = "labelBlueToothName";
            this.labelBlueToothName.Size = new System.Drawing.Size(163, 19);
            this.labelBlueToothName.TabIndex = 7;
            this.labelBlueToothName.Text = "无线热点：";
            this.labelBlueToothName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.ccdpTitleBar.Size = new System.Drawing.Size(427, 48);
            this.ccdpTitleBar.TabIndex = 2;
            // 
            // PageHotspot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 519);
            this.Controls.Add(this.ccdpTitleBar);
            this.Controls.Add(this.groupBoxOpe);
            this.Name = "PageHotspot";
            this.Text = "PageHotspot";
            this.groupBoxOpe.ResumeLayout(false);
            this.groupBoxOpe.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxOpe;
        private System.Windows.Forms.TextBox textBoxWifiName;
        private System.Windows.Forms.Button buttonConfigure;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxStatus;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelWIFI;
        private System.Windows.Forms.Label labelBlueToothName;
        private ValtaNo.CTitle ccdpTitleBar;
        private System.Windows.Forms.Button buttonStop;
    }
}
