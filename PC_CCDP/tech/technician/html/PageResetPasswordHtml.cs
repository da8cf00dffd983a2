/*
 * Hosts the forgotten-password web page in an embedded Chromium browser and lets it use a
 * connected device to encode and decode codes. Page script calls Fn with a mark and content. That
 * call, the page-load event and device replies from OnImportant are each posted through
 * HandleMessage and dispatched in OnInvokeMessage. Encoding joins a '#'-separated record,
 * zero-pads it to 256 bytes and hex-encodes it, then either hands it to DeviceEncryptor or answers
 * at once. _mEncryptState records which kind of reply the device's answer belongs to, and results
 * go back to the page as FnEeFromApp, FnDeFromApp or FnCheckDevice calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ValtaNo;
using CCDPRefDll.PC_CCDP;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tech.database;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CefSharp;
using CefSharp.WinForms;
using PC_CCDP.layer;

namespace PC_CCDP.tech.technician.html {
    public class PageResetPasswordHtml : BoxedForm {
        public class AsyncBoundObject {
            public async Task<string> GetMessageAsync() {
                await Task.Delay(TimeSpan.FromMilliseconds(10));

                return "Hello from C#!";
            }
        }

        private const int WhatEncrypt = 1;
        private const int WhatHideLayer = 2;
        private const int WhatCommand = 3;

        /// <summary>
        /// Values of _mEncryptState; 0 means no device request is pending.
        /// </summary>
        private const int EncryptState = 1;
        private const int DecryptState = 2;

        private readonly MainFrame _mMainFrame;
        private ChromiumWebBrowser _browser;
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();
        private int _mEncryptState;
        /// <summary>
        /// Chooses whether encode and decode go through the device, with the answer arriving later
        /// via OnImportant, or are answered straight away from this form.
        /// </summary>
        private bool _mQueryCodeFromDevice = true;

        private IContainer components;
        private CTitle titleBar;
        private Panel panelContent;

        public PageResetPasswordHtml(MainFrame mainFrame) {
            _mMainFrame = mainFrame;
            InitializeComponent();
            InitializeTitlebar();
        }

        private void PageResetPasswordHtml_Load(object sender, EventArgs e) {
            // Subscribed here and removed in the closing handler; keep the two together so the
            // technician object does not keep calling into a closed form.
            STechnician.Technician.OnImportant += ResponseEncryptDecrypt;
            InitializeWeb();
        }

        private void PageResetPassword_FormClosing(object sender, FormClosingEventArgs e) {
            STechnician.Technician.OnImportant -= ResponseEncryptDecrypt;
            _browser.Dispose();
        }

        private void InitializeTitlebar() {
            titleBar.Xbuilder.
                SetTitle(YTextMap.Get(YStrings.Title.ForgetPassword), 128, 128).
                SetLeftImage(Properties.Resources.backward, 20, (it, lf) => { OnTitleLeftClick(); return true; }).
                Build();
        }

        private void OnTitleLeftClick() {
            _mMainFrame.ShowPanel(MainFrame.PageLogin);
        }

        private void InitializeWeb() {
            // Falls back to "+000" when no zone is stored, so the forget-password URL is always
            // built with some zone value.
            string zone = SqLiteDatabase.TechnicianDatabase.GetKeyVal(SqliteField.KeyZone);
            if (string.IsNullOrEmpty(zone)) {
                zone = "+000";
            }

            // The overlay covers the content panel until the first FrameLoadEnd hides it.
            _mLayer.ShowOpaqueLayer(panelContent, 125, true);
            string url = TechnicianClient.Web.GetForgetPasswordUrl(zone);

            _browser = new ChromiumWebBrowser(url);
            _browser.RegisterAsyncJsObject("Fn", new web.JavascriptFunctions(FnFromJs), new BindingOptions {
                CamelCaseJavascriptNames = false,
            });
            _browser.FrameLoadEnd += OnLoadingFinish;
            _browser.Dock = DockStyle.Fill;
            panelContent.Controls.Add(_browser);
        }

        private void OnLoadingFinish(object sender, FrameLoadEndEventArgs e) {
            HandleMessage(WhatHideLayer);
        }

        private void FnFromJs(string mark, string content) {
            HandleMessage(WhatCommand, mark, content);
        }

        /// <summary>
        /// Returns without any reply to the page when no device is connected or the phone is empty.
        /// Example: phone 13800 gives "13800#&lt;device id&gt;#&lt;ticks&gt;#&lt;fixed
        /// field&gt;#&lt;device name&gt;", and the ticks make each code differ between calls.
        /// </summary>
        private void Encrypt(string phone) {
            if (!YCacheFunction.Device.IsConnected()) {
                return;
            }
            if (string.IsNullOrEmpty(phone)) {
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(phone);
            sb.Append("#");
            sb.Append(YCacheFunction.Device.GetDeviceId());
            sb.Append("#");
            sb.Append(DateTime.Now.Ticks);
            sb.Append("#");
            sb.Append("FFFEFDFCFBFA");
            sb.Append("#");
            sb.Append(YCacheFunction.Device.GetDeviceName());

            byte[] data = Encoding.ASCII.GetBytes(sb.ToString());
            // The whole 256-byte buffer, trailing zero bytes included, is hex-encoded, so the
            // code's length does not follow the record's length; ResponseDecrypt trims those zeros
            // back off.
            byte[] buffer = new byte[256];
            for (int i = 0; i < data.Length; i++) {
                buffer[i] = data[i];
            }
            string code = YHex.BytesToHex(buffer);

            // The state is set before Start so that HandleEncrypt later answers with FnEeFromApp
            // rather than FnDeFromApp.
            if (_mQueryCodeFromDevice) {
                _mEncryptState = EncryptState;
                DeviceEncryptor.Encryptor.Start(code);
            } else {
                ResponseEncrypt(code);
            }
        }

        /// <summary>
        /// The content is handed on unchanged. With no device connected, the page gets no reply.
        /// </summary>
        private void Decrypt(string content) {
            if (!YCacheFunction.Device.IsConnected()) {
                return;
            }

            if (_mQueryCodeFromDevice) {
                _mEncryptState = DecryptState;
                DeviceEncryptor.Encryptor.Start(content);
            } else {
                ResponseDecrypt(content);
            }
        }

        /// <summary>
        /// Only events whose what equals 65535 are treated as device replies; anything else raised
        /// on OnImportant is ignored here.
        /// </summary>
        private void ResponseEncryptDecrypt(int what, string content) {
            if (what == 65535) {
                HandleMessage(WhatEncrypt, content);
            }
        }

        public override void OnInvokeMessage(int what, params object[] param) {
            if (what == WhatEncrypt) {
                HandleEncrypt((string) param[0]);
            } else if (what == WhatHideLayer) {
                HandleHideLayer();
            } else if (what == WhatCommand) {
                HandleJavascriptCommand((string) param[0], (string) param[1]);
            }
        }

        private void HandleHideLayer() {
            _mLayer.HideOpaqueLayer();
            YWinApi.SimulationClick(Width, titleBar.Height);
        }

        private void HandleJavascriptCommand(string mark, string content) {
            if (YString.Compare(mark, "encode", true)) {
                string phone = content;
                Encrypt(phone);
            } else if (YString.Compare(mark, "decode", true)) {
                Decrypt(content);
            } else if (YString.Compare(mark, "resetPwd", true)) {
                ResponseResetPassword();
            } else if (YString.Compare(mark, "checkDevice", true)) {
                ResponseCheckDevice();
            }
        }

        /// <summary>
        /// Stops the encryptor before answering, then resets the state to 0 so that a later stray
        /// reply matches neither branch and is not sent to the page.
        /// </summary>
        private void HandleEncrypt(string code) {
            DeviceEncryptor.Encryptor.Stop();
            if (_mEncryptState == EncryptState) {
                ResponseEncrypt(code);
            } else if (_mEncryptState == DecryptState) {
                ResponseDecrypt(code);
            }
            _mEncryptState = 0;
        }

        private void ResponseEncrypt(string code) {
            int fromDevice = _mQueryCodeFromDevice ? 1 : 0;
            // Example: code ABC on the device path gives FnEeFromApp('ABC', '1');
            string fn = "FnEeFromApp('" + EscapeJsString(code) + "', '" + fromDevice + "');";
            RunJs(fn);
        }

        private void ResponseDecrypt(string content) {
            byte[] dataBuffer = YHex.HexToBytes(content);
            string dataString = Encoding.ASCII.GetString(dataBuffer);
            // Takes the field at index 1 of the '#'-split text and trims NUL characters left by
            // the zero padding. Example: "x#13800\0\0" splits into "x" and "13800\0\0", which
            // trims to 13800.
            string phone = YArray.AtItem(dataString.Split("#".ToCharArray()), 1, "");
            phone = phone.Trim("\0".ToCharArray());
            string fn = "FnDeFromApp('" + EscapeJsString(phone) + "');";
            RunJs(fn);
        }

        private void ResponseResetPassword() {
            string userName = "";
            _mMainFrame.ShowPanel(MainFrame.PageLogin, new Dictionary<string, object> {
                {"userName", userName}
            });
        }

        private void ResponseCheckDevice() {
            int check = YCacheFunction.Device.IsConnected() ? 1 : 0;
            string deviceName = YCacheFunction.Device.GetDeviceName();
            string fn = "FnCheckDevice('" + check + "', '" + EscapeJsString(deviceName) + "');";
            RunJs(fn);
        }

        /// <summary>
        /// ExecuteScriptAsync sends the script without waiting for its result, so callers get
        /// nothing back from the page here.
        /// </summary>
        private void RunJs(string fn) {
            _browser.ExecuteScriptAsync(fn);
        }

        private static string EscapeJsString(string value) {
            if (value == null) {
                return "";
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value) {
                if (c == '\\' || c == '\'' || c == '"' || c < 0x20 || c == '<' || c == '>' || c == '&'
                    || c == '\u2028' || c == '\u2029') {
                    sb.Append("\\u").Append(((int) c).ToString("x4"));
                } else {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageResetPasswordHtml));
            titleBar = new CTitle();
            panelContent = new Panel();
            SuspendLayout();

            titleBar.AutoInvalidate = false;
            titleBar.Dock = DockStyle.Top;
            titleBar.Font = new Font("Consolas", 9F);
            titleBar.Id = 0;
            titleBar.KeyValues = (Dictionary<string, object>) resources.GetObject("titleBar.KeyValues");
            titleBar.Location = new Point(0, 0);
            titleBar.Margin = new Padding(0);
            titleBar.Name = "titleBar";
            titleBar.Size = new Size(464, 48);
            titleBar.TabIndex = 0;

            panelContent.Dock = DockStyle.Fill;
            panelContent.Location = new Point(0, 48);
            panelContent.Name = "panelContent";
            panelContent.Size = new Size(464, 583);
            panelContent.TabIndex = 11;

            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(464, 631);
            Controls.Add(panelContent);
            Controls.Add(titleBar);
            Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Name = "PageResetPasswordHtml";
            Text = "找回密码";
            FormClosing += PageResetPassword_FormClosing;
            Load += PageResetPasswordHtml_Load;
            ResumeLayout(false);
        }
    }
}
