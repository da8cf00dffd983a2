namespace PC_CCDP.ccdp
{
    partial class PageLang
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageLang));
            this.titleBar = new ValtaNo.CTitle();
            this.labelChn = new ValtaNo.CLabelTextText();
            this.labelEng = new ValtaNo.CLabelTextText();
            this.labelFra = new ValtaNo.CLabelTextText();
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
            this.titleBar.Size = new System.Drawing.Size(427, 48);
            this.titleBar.TabIndex = 8;
            // 
            // labelChn
            // 
            this.labelChn.BottomLineColor = System.Drawing.Color.Silver;
            this.labelChn.BottomLineWidth = 1;
            this.labelChn.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelChn.ExtraData = null;
            this.labelChn.ItemBackgroundColor = System.Drawing.Color.White;
            this.labelChn.ItemCursor = System.Windows.Forms.Cursors.Hand;
            this.labelChn.ItemHoverColor = System.Drawing.Color.WhiteSmoke;
            this.labelChn.LeftText = "中文";
            this.labelChn.LeftTextColor = System.Drawing.SystemColors.ControlText;
            this.labelChn.LeftTextFont = new System.Drawing.Font("Consolas", 12F);
            this.labelChn.LeftTextPadding = 24;
            this.labelChn.LeftWidthPercent = 1.014052F;
            this.labelChn.Location = new System.Drawing.Point(0, 48);
            this.labelChn.Name = "labelChn";
            this.labelChn.RightText = "";
            this.labelChn.RightTextColor = System.Drawing.SystemColors.ControlText;
            this.labelChn.RightTextFont = new System.Drawing.Font("Consolas", 12F);
            this.labelChn.RightTextPadding = 24;
            this.labelChn.ShowBottomLine = true;
            this.labelChn.ShowSperateLine = false;
            this.labelChn.ShowTopLine = false;
            this.labelChn.Size = new System.Drawing.Size(427, 64);
            this.labelChn.TabIndex = 9;
            this.labelChn.TopLineColor = System.Drawing.Color.Silver;
            this.labelChn.TopLineWidth = 1;
            this.labelChn.OnItemClick += new ValtaNo.CLabelTextText.DelegateOnItemClick(this.labelChn_OnItemClick);
            // 
            // labelEng
            // 
            this.labelEng.BottomLineColor = System.Drawing.Color.Silver;
            this.labelEng.BottomLineWidth = 1;
            this.labelEng.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelEng.ExtraData = null;
            this.labelEng.ItemBackgroundColor = System.Drawing.Color.White;
            this.labelEng.ItemCursor = System.Windows.Forms.Cursors.Hand;
            this.labelEng.ItemHoverColor = System.Drawing.Color.WhiteSmoke;
            this.labelEng.LeftText = "英文";
            this.labelEng.LeftTextColor = System.Drawing.SystemColors.ControlText;
            this.labelEng.LeftTextFont = new System.Drawing.Font("Consolas", 12F);
            this.labelEng.LeftTextPadding = 24;
            this.labelEng.LeftWidthPercent = 1.014052F;
            this.labelEng.Location = new System.Drawing.Point(0, 112);
            this.labelEng.Name = "labelEng";
            this.labelEng.RightText = "";
            this.labelEng.RightTextColor = System.Drawing.SystemColors.ControlText;
            this.labelEng.RightTextFont = new System.Drawing.Font("Consolas", 12F);
            this.labelEng.RightTextPadding = 24;
            this.labelEng.ShowBottomLine = true;
            this.labelEng.ShowSperateLine = false;
            this.labelEng.ShowTopLine = false;
            this.labelEng.Size = new System.Drawing.Size(427, 64);
            this.labelEng.TabIndex = 10;
            this.labelEng.TopLineColor = System.Drawing.Color.Silver;
            this.labelEng.TopLineWidth = 1;
            this.labelEng.OnItemClick += new ValtaNo.CLabelTextText.DelegateOnItemClick(this.labelEng_OnItemClick);
            // 
            // labelFra
            // 
            this.labelFra.BottomLineColor = System.Drawing.Color.Silver;
            this.labelFra.BottomLineWidth = 1;
            this.labelFra.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelFra.ExtraData = null;
            this.labelFra.ItemBackgroundColor = System.Drawing.Color.White;
            this.labelFra.ItemCursor = System.Windows.Forms.Cursors.Hand;
            this.labelFra.ItemHoverColor = System.Drawing.Color.WhiteSmoke;
            this.labelFra.LeftText = "法文";
            this.labelFra.LeftTextColor = System.Drawing.SystemColors.ControlText;
            this.labelFra.LeftTextFont = new System.Drawing.Font("Consolas", 12F);
            this.labelFra.LeftTextPadding = 24;
            this.labelFra.LeftWidthPercent = 1.140515F;
            this.labelFra.Location = new System.Drawing.Point(0, 176);
            this.labelFra.Name = "labelFra";
            this.labelFra.RightText = "";
            this.labelFra.RightTextColor = System.Drawing.SystemColors.ControlText;
            this.labelFra.RightTextFont = new System.Drawing.Font("Consolas", 12F);
            this.labelFra.RightTextPadding = 24;
            this.labelFra.ShowBottomLine = true;
            this.labelFra.ShowSperateLine = false;
            this.labelFra.ShowTopLine = false;
            this.labelFra.Size = new System.Drawing.Size(427, 64);
            this.labelFra.TabIndex = 11;
            this.labelFra.TopLineColor = System.Drawing.Color.Silver;
            this.labelFra.TopLineWidth = 1;
            // 
            // PageLang
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 519);
            this.Controls.Add(this.labelFra);
            this.Controls.Add(this.labelEng);
            this.Controls.Add(this.labelChn);
            this.Controls.Add(this.titleBar);
            this.Name = "PageLang";
            this.Text = "PageLang";
            this.ResumeLayout(false);
        }

        private ValtaNo.CTitle titleBar;
        private ValtaNo.CLabelTextText labelChn;
        private ValtaNo.CLabelTextText labelEng;
        private ValtaNo.CLabelTextText labelFra;
    }
}
