/*
 * Lets the user move a license to a new device: they type a redemption code and a new device SN,
 * and the current device ID is filled in from device status events. The nested DeviceListener is
 * registered with DeviceManager in the constructor and removed in FromMoveLicense_FormClosing. It
 * forwards each event through ResponseImportant, which uses Invoke to run InnerResponseImportant
 * on the UI thread; that method fills textBox2 and turns the submit button on or off.
 * button1_Click builds a query URL and runs the HTTP GET on a background task. Meanwhile the UI
 * thread polls for up to 120 seconds and then shows the server's message or a failure text.
 */
using CCDPRefDll.PC_CCDP;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPRefDll.tools;
using PC_CCDP.layer;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PC_CCDP.ccdp
{
    public class FromMoveLicense : ValtaNo.BoxedForm
    {
        /// <summary>
        /// Created and registered in the constructor, and unregistered and set to null when the
        /// form closes, so the device manager stops calling into a closed form.
        /// </summary>
        private DeviceListener _mListener;
        private string mLastbindDeviceName;
        private string mLastbindDeviceId;

        /// <summary>
        /// True while a license request is running. InnerResponseImportant checks it so that a
        /// status event arriving mid-request does not turn the submit button back on.
        /// </summary>
        private bool mIsGet;

        public FromMoveLicense(MainFrame mainForm)
        {
            _mMainForm = mainForm;
            InitializeComponent();
            InitializeTitleBar();

            // Stretches textBox1 to the form width less a 10 px right margin; Resize2 applies the
            // same rule to every text box when the form is resized.
            textBox1.SetBounds(textBox1.Left, textBox1.Top, Width - textBox1.Left - 10, textBox1.Height);
            textBox1.LostFocus += TextBox1_MouseLeave;
            textBox1.GotFocus += Textbox1_Enter;
            textBox1.TextChanged += TextBox1_Change;
            // Submission stays disabled until a BS_STATUS event arrives, so a device must report
            // its status before a request can be sent.
            button1.Enabled = false;



            this.label2.Text = YTextMap.Get(YStrings.AddLicense.TipMoveLicense2);
            this.label3.Text = YTextMap.Get(YStrings.AddLicense.TipMoveLicense3);
            this.label4.Text = YTextMap.Get(YStrings.AddLicense.TipMoveLicense4);
            this.label1.Text = YTextMap.Get(YStrings.AddLicense.TipMoveLicense5);
            this.label5.Text = YTextMap.Get(YStrings.AddLicense.TipMoveLicense6);
            this.button1.Text = YTextMap.Get(YStrings.AddLicense.TipMoveLicense7);
            if (_mListener == null)
            {
                _mListener = new DeviceListener(this);
                global::CCDPRefDll.PC_CCDP.device.DeviceManager.Manager.AddListener(_mListener);
            }
            mIsGet = false;
        }

        private void InitializeTitleBar()
        {
            // The back arrow returns the main frame to PageBox, then closes and disposes this
            // form.
            titleBar.Xbuilder.SetTitle(YStrings.AddLicense.TipAddLicense2)
                .SetLeftImage(Properties.Resources.backward, 20, delegate (CCDPBaseControl.Item it, bool lf)
                {
                    this._mMainForm.ShowPanel(MainFrame.PageBox, null);
                    this.Close();
                    this.Dispose();
                    return true;
                })
                .Build();
        }

        private void labelChn_OnItemClick(object item, bool left)
        {
        }

        private void labelEng_OnItemClick(object item, bool left)
        {
        }

        /// <summary>
        /// Builds a smaller three-control layout. It sets pictureBox1.Visible, and only
        /// InitializeComponent creates pictureBox1, so that method must have run first.
        /// </summary>
        private void InitializeComponent2()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(14, 24);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(437, 52);
            this.textBox1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(201, 82);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 50);
            this.button1.TabIndex = 2;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FromAddLicense
            // 
            this.ClientSize = new System.Drawing.Size(463, 582);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Name = "FromAddLicense";
            this.ResumeLayout(false);
            this.PerformLayout();
            this.textBox1.SetBounds(textBox1.Left, textBox1.Top, Width - textBox1.Left, textBox1.Height);
            this.textBox1.LostFocus += new System.EventHandler(this.TextBox1_MouseLeave);
            this.textBox1.GotFocus += new System.EventHandler(this.Textbox1_Enter);
            this.pictureBox1.Visible = true;
        }

        /// <summary>
        /// Unregisters the device listener before the form goes away and closes any loading dialog
        /// still open from a request.
        /// </summary>
        private void FromMoveLicense_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_mListener != null)
            {
                global::CCDPRefDll.PC_CCDP.device.DeviceManager.Manager.RemoveListener(_mListener);
                _mListener = null;
            }
            YSelectMessageBox.CloseDialog();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string url = "";
            string lang = "test";
            // The initial "test" value is always overwritten: Chinese UI sends "cn" and any other
            // language sends "en".
            if (YCache.Cache.Language == Lang.LanguageChn)
            {
                lang = "cn";
            }
            else
            {
                lang = "en";
            }
            // Picks the endpoint by substring of the diagnosis server host, tested in order: "112"
            // first, then "ccdp", otherwise the LicenseServer setting or its default. A host
            // containing both substrings takes the first branch.
            if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("112"))
            {
               url = "http://203.0.113.10:10001/ccdp/financial.do?fn=authoCodeCheckAuthoTrans&code=";//测试
            }
            else if (YCache.Cache.DiagnosisServer.Host.ToString().Contains("ccdp"))
            {
                url = "http://license-server.example:10001/ccdp/financial.do?fn=authoCodeCheckAuthoTrans&code=";//正式地址
            }
            else
            {
                //本地地址
                url = "http://" + YCache.Cache.GetSetting("LicenseServer", "192.168.1.26:10010") + "/ccdp/financial.do?fn=authoCodeCheckAuthoTrans&code=";//本地
            }
            //authoCodeCheckAuthoTrans?code=a000001&lang=cn
            url = url + Uri.EscapeDataString(this.textBox3.Text) + "&deviceId=" + Uri.EscapeDataString(this.textBox2.Text) + "&lang="+lang + "&devName=" + Uri.EscapeDataString(this.textBox1.Text);
         
            // Disabling the button and setting mIsGet together keep the user from sending a second
            // request until this one ends.
            this.button1.Enabled = false;
            string tip = "正在连接服务器...";
            if (YCache.Cache.Language == Lang.LanguageEng)
            {
                tip = "connecting to server...";
            }
            this.mIsGet = true;
            // The task writes result and isGet, which are captured locals, and the loop below
            // reads them on the UI thread.
            DateTime startTime = DateTime.Now;
            bool isGet = false;
            string result = null;
            YSelectMessageBox.ShowInfor2(tip, PC_CCDP.Properties.Resources.loading, this);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
                    Stream getStream = httpResponse.GetResponseStream();
                    StreamReader reader = new StreamReader(getStream, Encoding.UTF8);
                    string content = reader.ReadToEnd();
                    httpResponse.Close();
                    CCDPRefDll.PC_CCDP.json.JsonObject json2 = new CCDPRefDll.PC_CCDP.json.JsonObject(content);
                    // The text later shown to the user comes from this JSON field; a response
                    // without it leaves result unset for display purposes.
                    string msg2 = json2.Get("massage");


                    result = msg2;
                    isGet = true;
                }
                catch (Exception)
                {
                    // Any exception in the request or parsing sets isGet while result stays null,
                    // so the failure text is shown.
                    isGet = true;
                }



            });
            // Waits on the UI thread in 10 ms steps and pumps messages through DoEvents so the
            // loading dialog keeps repainting. It stops after 120 seconds or when the task reports
            // completion; on timeout isGet is false and the failure text is shown.
            while (true)
            {
                if ((DateTime.Now - startTime).TotalSeconds >= 120 || isGet)
                {
                    break;
                }

                Thread.Sleep(10);
                if (Application.MessageLoop)
                {
                    Application.DoEvents();
                }
            }
            // The 500 ms pause happens only after a completed request, before the loading dialog
            // closes.
            if (isGet)
            {
                YDelay.DelayMilliseconds(500);
            }
            YSelectMessageBox.CloseDialog();


            string error = "连接服务器失败";
            if (YCache.Cache.Language == Lang.LanguageEng)
            {
                error = "connect to server failed";
            }
            // result is non-null only when the response was read and parsed.
            if (isGet && result != null)
            {
                YMessageBox.ShowInformation(result, this);

            }
            else
            {
                YMessageBox.ShowInformation(error, this);
            }

            // The button is re-enabled here whatever the device state; later status or disconnect
            // events set it again.
            this.button1.Enabled = true;
            mIsGet = false;
        }

        /// <summary>
        /// Text boxes fill the width less 10 px, and the button is centred. For example, Width 463
        /// and button width 93 give a left edge of 231 − 46 = 185.
        /// </summary>
        private void Resize2(object sender, EventArgs e)
        {
            textBox1.SetBounds(textBox1.Left, textBox1.Top, Width - textBox1.Left-10, textBox1.Height);
            textBox2.SetBounds(textBox2.Left, textBox2.Top, Width - textBox2.Left - 10, textBox2.Height);
            textBox3.SetBounds(textBox3.Left, textBox3.Top, Width - textBox3.Left - 10, textBox3.Height);
            button1.SetBounds(Width/2- button1.Width/2, button1.Top, button1.Width, button1.Height);
        }

        private void Textbox1_Enter(object sender, EventArgs e)
        {
        }

        private void TextBox1_MouseLeave(object sender, EventArgs e)
        {
        }

        private void TextBox1_Change(object sender, EventArgs e)
        {
        }
        private readonly MainFrame _mMainForm;

        /// <summary>
        /// textBox2 is read-only. Its text is sent as the deviceId query parameter.
        /// </summary>
        private void SetDeviceName(string strName)
        {
            textBox2.Text = strName;
        }

        /// <summary>
        /// Invoke runs InnerResponseImportant synchronously on the thread that owns the form's
        /// handle, so controls are touched only there; the caller waits until it returns.
        /// </summary>
        public void ResponseImportant(global::CCDPDeviceRefDll.EBusinessLevel level, global::CCDPDeviceRefDll.EBusinessStep step, string msg)
        {
            var del = new DelegateResponseImportant(InnerResponseImportant);
            Invoke(del, level, step, msg);
        }

        /// <summary>
        /// BS_STATUS messages are comma-separated fields, read with a fallback when an index is
        /// missing. Only field 0 reaches the form, written to textBox2.
        /// </summary>
        private void InnerResponseImportant(global::CCDPDeviceRefDll.EBusinessLevel level, global::CCDPDeviceRefDll.EBusinessStep step, string msg)
        {
            if (step == global::CCDPDeviceRefDll.EBusinessStep.BS_CONNECT)
            {
            }
            else if (step == global::CCDPDeviceRefDll.EBusinessStep.BS_STATUS)
            {
                Wifi.GetWifiStrengthID(msg);
                string[] results2 = msg.Split(",".ToCharArray());
                string ssidName = YArray.AtItem(results2, 0, "");
                string strEnabled = YArray.AtItem(results2, 1, "");
                string strAssociate = YArray.AtItem(results2, 2, "");
                string ipAddress = YArray.AtItem(results2, 3, "");
                string strSignal = YArray.AtItem(results2, 4, "0");
                byte[] bts = YHex.HexToBytes(YArray.AtItem(results2, 5, ""));
                string deviceName = Encoding.ASCII.GetString(bts).TrimEnd('\0');




                SetDeviceName(ssidName);
                // mIsGet prevents a status update from re-enabling submission while a request is
                // pending.
                if (!mIsGet)
                {
                    button1.Enabled = true;
                }
            }
            else if (step == global::CCDPDeviceRefDll.EBusinessStep.BS_DISCONNECT || step == global::CCDPDeviceRefDll.EBusinessStep.BS_CONNECT2)
            {
                // A disconnect or BS_CONNECT2 step blocks submission until the next status event.
                button1.Enabled = false;
            }


        }
        /// <summary>
        /// Adapts the device library's IListener callback to this form by passing each important
        /// event to ResponseImportant.
        /// </summary>
        private class DeviceListener : global::CCDPDeviceRefDll.IListener
        {
            private readonly FromMoveLicense _mFrame;

            public DeviceListener(FromMoveLicense frame)
            {
                _mFrame = frame;
            }

            public override void process_important(global::CCDPDeviceRefDll.EBusinessLevel level, global::CCDPDeviceRefDll.EBusinessStep step, string msg)
            {
                _mFrame.ResponseImportant(level, step, msg);
            }
        }
        /// <summary>
        /// Signature matches InnerResponseImportant so that ResponseImportant can marshal it with
        /// Invoke.
        /// </summary>
        private delegate void DelegateResponseImportant(global::CCDPDeviceRefDll.EBusinessLevel level, global::CCDPDeviceRefDll.EBusinessStep step, string msg);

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
        /// Lays out the form. The Chinese texts set here are defaults, and the constructor replaces
        /// most label and button texts with YTextMap strings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FromMoveLicense));
            this.titleBar = new ValtaNo.CTitle();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.AutoInvalidate = false;
            this.titleBar.Id = 0;
            this.titleBar.Location = new System.Drawing.Point(0, 0);
            this.titleBar.Margin = new System.Windows.Forms.Padding(0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(500, 48);
            this.titleBar.TabIndex = 1002;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 248);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请输入新设备SN码：";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(14, 265);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(435, 52);
            this.textBox1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(200, 474);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 50);
            this.button1.TabIndex = 2;
            this.button1.Text = "提交";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 1003;
            this.label2.Text = "当前设备ID:";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(12, 78);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(437, 52);
            this.textBox2.TabIndex = 1004;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 145);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(107, 12);
            this.label3.TabIndex = 1005;
            this.label3.Text = "请输入授权兑换码:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(12, 166);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 12);
            this.label4.TabIndex = 1006;
            this.label4.Text = "(经销商或厂家提供)";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(14, 183);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(437, 52);
            this.textBox3.TabIndex = 1008;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 357);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(439, 111);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1009;
            this.pictureBox1.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(12, 340);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 12);
            this.label5.TabIndex = 1010;
            this.label5.Text = "设备SN码位置示例▼";
            // 
            // FromMoveLicense
            // 
            this.ClientSize = new System.Drawing.Size(463, 582);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.titleBar);
            this.Name = "FromMoveLicense";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FromMoveLicense_FormClosing);
            this.Resize += new System.EventHandler(this.Resize2);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Holds the new device SN, sent as the devName query parameter.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private ValtaNo.CTitle titleBar;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Holds the redemption code, sent as the code query parameter.
        /// </summary>
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label5;
    }
}
