/*
 * Shows a two-row settings page whose rows set YCache.Cache.bOSS to false (first row) or true
 * (second row). The selected row shows an orange check mark. Each click handler moves the mark,
 * sets the flag and flushes the configuration. A third row, labelFra, is hidden in the
 * constructor. The back arrow returns to PageSetup and disposes the page.
 */
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.log;
using System.Collections.Generic;

namespace PC_CCDP.ccdp
{
    public class PageNet : ValtaNo.BoxedForm
    {
        public PageNet(MainFrame mainForm)
        {
            _mMainForm = mainForm;
            InitializeComponent();
            InitializeTitleBar();

            label1.LeftText = YTextMap.Get(YStrings.Net.Line1);
            label2.LeftText = YTextMap.Get(YStrings.Net.Line2);
            labelFra.Visible = false;
            // The initial check mark follows the stored flag: true marks label2, false marks
            // label1.
            if (YCache.Cache.bOSS)
            {
                this.label2.RightTextColor = System.Drawing.Color.Orange;
                this.label2.RightText =  "√";
            }
            else
            {
                label1.RightTextColor = System.Drawing.Color.Orange;
                label1.RightText = "√";
            }
            // Rows span the full form width, and each left text area takes half the width plus 10
            // px, e.g. 427 wide gives 223.
            label1.SetBounds(label1.Left, label1.Top, Width, 64);
            label1.labelLeftText.SetBounds(label1.labelLeftText.Left, label1.labelLeftText.Top, Width / 2 + 10, label1.Height);
            label2.SetBounds(label2.Left, label2.Top, Width, 64);
            label2.labelLeftText.SetBounds(label2.labelLeftText.Left, label2.labelLeftText.Top, Width / 2 + 10, label2.Height);
            
            ResumeLayout(false);

            PCLogger.info("Enter chnet window");
        }

        private void InitializeTitleBar()
        {
            titleBar.Xbuilder.SetTitle(YStrings.Setup.Net)
                .SetLeftImage(Properties.Resources.backward, 20, delegate(CCDPBaseControl.Item it, bool lf)
                {
                    this._mMainForm.ShowPanel(MainFrame.PageSetup, null);
                    this.Close();
                    this.Dispose();
                    return true;
                })
                .Build();
        }

        private readonly MainFrame _mMainForm;

        /// <summary>
        /// Selecting the first row clears the flag and calls Configure.Flush so the choice is
        /// saved.
        /// </summary>
        private void labelChn_OnItemClick(object item, bool left)
        {
            label1.RightTextColor = System.Drawing.Color.Orange;
            label1.RightText = "√";
            label2.RightTextColor = System.Drawing.Color.White;
            label2.RightText = "";
            YCache.Cache.bOSS = false;
            YCacheFunction.Configure.Flush();
        }

        /// <summary>
        /// Selecting the second row sets the flag and flushes it, mirroring labelChn_OnItemClick.
        /// </summary>
        private void labelEng_OnItemClick(object item, bool left)
        {
            label2.RightTextColor = System.Drawing.Color.Orange;
            label2.RightText = "√";
            label1.RightTextColor = System.Drawing.Color.White;
            label1.RightText = "";
            YCache.Cache.bOSS = true;
            YCacheFunction.Configure.Flush();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resources, including titleBar.KeyValues, are read through PageLang's resource manager.
        /// Only titleBar, label1 and label2 are added to Controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageLang));
            this.titleBar = new ValtaNo.CTitle();
            this.label1 = new ValtaNo.CLabelTextText();
            this.label2 = new ValtaNo.CLabelTextText();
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
            this.label1.BottomLineColor = System.Drawing.Color.Silver;
            this.label1.BottomLineWidth = 1;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.ExtraData = null;
            this.label1.ItemBackgroundColor = System.Drawing.Color.White;
            this.label1.ItemCursor = System.Windows.Forms.Cursors.Hand;
            this.label1.ItemHoverColor = System.Drawing.Color.WhiteSmoke;
            this.label1.LeftText = "中文";
            this.label1.LeftTextColor = System.Drawing.SystemColors.ControlText;
            this.label1.LeftTextFont = new System.Drawing.Font("Consolas", 12F);
            this.label1.LeftTextPadding = 24;
            this.label1.LeftWidthPercent = 1F;
            this.label1.Location = new System.Drawing.Point(0, 48);
            this.label1.Name = "labelChn";
            this.label1.RightText = "";
            this.label1.RightTextColor = System.Drawing.SystemColors.ControlText;
            this.label1.RightTextFont = new System.Drawing.Font("Consolas", 12F);
            this.label1.RightTextPadding = 24;
            this.label1.ShowBottomLine = true;
            this.label1.ShowSperateLine = false;
            this.label1.ShowTopLine = false;
            this.label1.Size = new System.Drawing.Size(427, 64);
            this.label1.TabIndex = 9;
            this.label1.TopLineColor = System.Drawing.Color.Silver;
            this.label1.TopLineWidth = 1;
            this.label1.OnItemClick += new ValtaNo.CLabelTextText.DelegateOnItemClick(this.labelChn_OnItemClick);
            // 
            // labelEng
            // 
            this.label2.BottomLineColor = System.Drawing.Color.Silver;
            this.label2.BottomLineWidth = 1;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.ExtraData = null;
            this.label2.ItemBackgroundColor = System.Drawing.Color.White;
            this.label2.ItemCursor = System.Windows.Forms.Cursors.Hand;
            this.label2.ItemHoverColor = System.Drawing.Color.WhiteSmoke;
            this.label2.LeftText = "英文";
            this.label2.LeftTextColor = System.Drawing.SystemColors.ControlText;
            this.label2.LeftTextFont = new System.Drawing.Font("Consolas", 12F);
            this.label2.LeftTextPadding = 24;
            this.label2.LeftWidthPercent = 1.014052F;
            this.label2.Location = new System.Drawing.Point(0, 112);
            this.label2.Name = "labelEng";
            this.label2.RightText = "";
            this.label2.RightTextColor = System.Drawing.SystemColors.ControlText;
            this.label2.RightTextFont = new System.Drawing.Font("Consolas", 12F);
            this.label2.RightTextPadding = 24;
            this.label2.ShowBottomLine = true;
            this.label2.ShowSperateLine = false;
            this.label2.ShowTopLine = false;
            this.label2.Size = new System.Drawing.Size(427, 64);
            this.label2.TabIndex = 10;
            this.label2.TopLineColor = System.Drawing.Color.Silver;
            this.label2.TopLineWidth = 1;
            this.label2.OnItemClick += new ValtaNo.CLabelTextText.DelegateOnItemClick(this.labelEng_OnItemClick);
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
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.titleBar);
            this.Name = "PageLang";
            this.Text = "PageLang";
            this.ResumeLayout(false);
        }

        private ValtaNo.CTitle titleBar;
        private ValtaNo.CLabelTextText label1;
        private ValtaNo.CLabelTextText label2;
        private ValtaNo.CLabelTextText labelFra;
    }
}
