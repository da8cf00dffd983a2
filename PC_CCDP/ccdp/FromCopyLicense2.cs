using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.log;
using PC_CCDP.layer;

namespace PC_CCDP.ccdp
{
    /// <summary>
    /// Copy to a new box: with the exchange code (from the dealer or maker) the licence server
    /// gives the new box, by its SN, the bound box's licences too. The server's answer is shown
    /// and the page stays for another try.
    /// </summary>
    public class FromCopyLicense2 : ValtaNo.BoxedForm
    {
        private const int WhatAnswer = 1;
        private readonly MainFrame _mMainForm;
        // True: from the bound box to the box given; false: from the box given to the bound box
        private readonly bool mToOtherBox;

        public FromCopyLicense2(MainFrame mainForm) : this(mainForm, true)
        {
        }

        protected FromCopyLicense2(MainFrame mainForm, bool toOtherBox)
        {
            _mMainForm = mainForm;
            mToOtherBox = toOtherBox;
            InitializeComponent();
            InitializeTitleBar();

            labelDevice.Text = YTextMap.Get(YStrings.AddLicense.TipMoveLicense2);
            labelCode.Text = YTextMap.Get(YStrings.AddLicense.TipMoveLicense3);
            labelCodeTip.Text = YTextMap.Get(YStrings.AddLicense.TipMoveLicense4);
            labelOther.Text = toOtherBox ? YTextMap.Get(YStrings.AddLicense.TipMoveLicense5) : YTextMap.IsChn ? "请输入旧设备SN码：" : "SN of the old box:";
            buttonCommit.Text = YTextMap.Get(YStrings.AddLicense.TipMoveLicense7);
            textBoxDevice.Text = YCacheFunction.Device.GetDeviceId();
        }

        private void InitializeTitleBar()
        {
            string title = mToOtherBox ? (YTextMap.IsChn ? "复制到新设备" : "Copy to a new box") : (YTextMap.IsChn ? "从旧设备复制" : "Copy from an old box");
            titleBar.Xbuilder.SetTitle(title)
                .SetLeftImage(Properties.Resources.backward, 20, delegate (CCDPBaseControl.Item it, bool lf)
                {
                    _mMainForm.ShowPanel(MainFrame.PageCopyLicense, null);
                    Close();
                    return true;
                })
                .Build();
        }

        // Asking needs the code and the other box's SN
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            buttonCommit.Enabled = textBoxCode.Text.Trim() != "" && textBoxOther.Text.Trim() != "";
        }

        private void buttonCommit_Click(object sender, EventArgs e)
        {
            string from = mToOtherBox ? textBoxDevice.Text : textBoxOther.Text.Trim();
            string to = mToOtherBox ? textBoxOther.Text.Trim() : textBoxDevice.Text;
            string lang = YCache.Cache.Language == Lang.LanguageChn ? "cn" : "en";
            string server = YCache.Cache.GetSetting("LicenseServer", YCache.Cache.DiagnosisServer.Host + ":" + YCache.Cache.DiagnosisServer.Port);
            string url = "http://" + server + "/ccdp/financial.do?fn=authoCodeCheckAuthoCopy&code=" + Uri.EscapeDataString(textBoxCode.Text.Trim())
                         + "&deviceId=" + Uri.EscapeDataString(from ?? "") + "&lang=" + lang + "&devName=" + Uri.EscapeDataString(to ?? "");

            buttonCommit.Enabled = false;
            YSelectMessageBox.ShowInfor2(YTextMap.IsChn ? "正在连接服务器..." : "connecting to server...", Properties.Resources.loading, this);
            Task.Factory.StartNew(() => HandleMessage(WhatAnswer, Ask(url)));
        }

        // The licence server's message, null when it was not reached
        private static string Ask(string url)
        {
            try
            {
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    return new JsonObject(client.DownloadString(url)).Get("massage");
                }
            }
            catch (WebException e)
            {
                PCLogger.warn("licence server: " + url, e);
                return null;
            }
        }

        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (what != WhatAnswer)
            {
                return;
            }
            YSelectMessageBox.CloseDialog();
            string answer = (string) param[0];
            YMessageBox.ShowInformation(string.IsNullOrEmpty(answer) ? (YTextMap.IsChn ? "连接服务器失败" : "connect to server failed") : answer, this);
            TextBox_TextChanged(null, null);
        }

        private void InitializeComponent()
        {
            this.titleBar = new ValtaNo.CTitle();
            this.labelDevice = new System.Windows.Forms.Label();
            this.textBoxDevice = new System.Windows.Forms.TextBox();
            this.labelCode = new System.Windows.Forms.Label();
            this.labelCodeTip = new System.Windows.Forms.Label();
            this.textBoxCode = new System.Windows.Forms.TextBox();
            this.labelOther = new System.Windows.Forms.Label();
            this.textBoxOther = new System.Windows.Forms.TextBox();
            this.buttonCommit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(463, 48);
            this.titleBar.TabIndex = 0;
            // 
            // labelDevice
            // 
            this.labelDevice.AutoSize = true;
            this.labelDevice.Location = new System.Drawing.Point(12, 61);
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.TabIndex = 1;
            // 
            // textBoxDevice
            // 
            this.textBoxDevice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxDevice.Location = new System.Drawing.Point(14, 78);
            this.textBoxDevice.Name = "textBoxDevice";
            this.textBoxDevice.ReadOnly = true;
            this.textBoxDevice.Size = new System.Drawing.Size(435, 21);
            this.textBoxDevice.TabIndex = 2;
            // 
            // labelCode
            // 
            this.labelCode.AutoSize = true;
            this.labelCode.Location = new System.Drawing.Point(12, 118);
            this.labelCode.Name = "labelCode";
            this.labelCode.TabIndex = 3;
            // 
            // labelCodeTip
            // 
            this.labelCodeTip.AutoSize = true;
            this.labelCodeTip.ForeColor = System.Drawing.Color.Red;
            this.labelCodeTip.Location = new System.Drawing.Point(12, 136);
            this.labelCodeTip.Name = "labelCodeTip";
            this.labelCodeTip.TabIndex = 4;
            // 
            // textBoxCode
            // 
            this.textBoxCode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxCode.Location = new System.Drawing.Point(14, 154);
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.Size = new System.Drawing.Size(435, 21);
            this.textBoxCode.TabIndex = 5;
            this.textBoxCode.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // labelOther
            // 
            this.labelOther.AutoSize = true;
            this.labelOther.Location = new System.Drawing.Point(12, 194);
            this.labelOther.Name = "labelOther";
            this.labelOther.TabIndex = 6;
            // 
            // textBoxOther
            // 
            this.textBoxOther.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxOther.Location = new System.Drawing.Point(14, 212);
            this.textBoxOther.Name = "textBoxOther";
            this.textBoxOther.Size = new System.Drawing.Size(435, 21);
            this.textBoxOther.TabIndex = 7;
            this.textBoxOther.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // buttonCommit
            // 
            this.buttonCommit.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonCommit.Enabled = false;
            this.buttonCommit.Location = new System.Drawing.Point(185, 260);
            this.buttonCommit.Name = "buttonCommit";
            this.buttonCommit.Size = new System.Drawing.Size(93, 50);
            this.buttonCommit.TabIndex = 8;
            this.buttonCommit.UseVisualStyleBackColor = true;
            this.buttonCommit.Click += new System.EventHandler(this.buttonCommit_Click);
            // 
            // FromCopyLicense2
            // 
            this.ClientSize = new System.Drawing.Size(463, 582);
            this.Controls.Add(this.buttonCommit);
            this.Controls.Add(this.textBoxOther);
            this.Controls.Add(this.labelOther);
            this.Controls.Add(this.textBoxCode);
            this.Controls.Add(this.labelCodeTip);
            this.Controls.Add(this.labelCode);
            this.Controls.Add(this.textBoxDevice);
            this.Controls.Add(this.labelDevice);
            this.Controls.Add(this.titleBar);
            this.Name = "FromCopyLicense2";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ValtaNo.CTitle titleBar;
        private System.Windows.Forms.Label labelDevice;
        private System.Windows.Forms.TextBox textBoxDevice;
        private System.Windows.Forms.Label labelCode;
        private System.Windows.Forms.Label labelCodeTip;
        private System.Windows.Forms.TextBox textBoxCode;
        private System.Windows.Forms.Label labelOther;
        private System.Windows.Forms.TextBox textBoxOther;
        private System.Windows.Forms.Button buttonCommit;
    }
}
