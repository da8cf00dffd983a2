/*
 * A form where the user enters a card number and submits it, with the current device id and
 * language, as an HTTP GET to a license server, then shows the server's reply text. While the box
 * is empty it shows a grey prompt string, and the focus handlers swap that prompt out and back in.
 * The change handler enables the submit button only when the box holds real input. The title bar's
 * back arrow returns the main frame to the author page and closes this form, and Resize2 keeps the
 * text box stretched and the button centred.
 */
using System;
using System.Windows.Forms;
using CCDPBaseControl;
using ValtaNo;
using PC_CCDP.Properties;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using System.Net;
using System.IO;
using System.Threading.Tasks;

#region

using System.Drawing;

#endregion

namespace PC_CCDP.ccdp
{
    public class FromAddLicense : BoxedForm
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;

        /// <summary>
        /// Main frame whose page is switched back to the author page when the title bar's back
        /// arrow is clicked.
        /// </summary>
        private readonly MainFrame _mMainForm;

        private System.ComponentModel.IContainer components;
        private CTitle titleBar;

        public FromAddLicense(MainFrame mainForm)
        {
            _mMainForm = mainForm;

            InitializeComponent();

            InitializeTitleBar();

            // Stretches the text box to the form width, leaving a 10-pixel right margin; with
            // Width 463 and Left 14 it becomes 439 wide. Resize2 repeats this on every resize.
            textBox1.SetBounds(textBox1.Left, textBox1.Top, Width - textBox1.Left - 10, textBox1.Height);

            label1.Text = YTextMap.Get(YStrings.AddLicense.TipCardNo);

            // The prompt doubles as placeholder text; every handler below compares Text against
            // this same localized string to tell the prompt from real input.
            textBox1.Text = YTextMap.Get(YStrings.AddLicense.TipInput);
            textBox1.ForeColor = Color.Silver;
            // LostFocus restores the prompt when the box is left empty, and GotFocus clears it so
            // typing starts from an empty box.
            textBox1.LostFocus += TextBox1_MouseLeave;
            textBox1.GotFocus += Textbox1_Enter;

            textBox1.TextChanged += TextBox1_Change;

            // The prompt was set before TextChanged was subscribed, so no handler has run yet; the
            // button stays disabled until TextBox1_Change sees real input.
            button1.Enabled = false;

            button1.Text = YTextMap.Get(YStrings.AddLicense.TipCommit);

        }


        private void InitializeTitleBar()
        {
            // Back arrow callback: shows the author page first, then closes and disposes this
            // form; returning true reports the click as handled to the title bar builder.
            titleBar.Xbuilder.SetTitle(YStrings.AddLicense.TipAddLicense, 128, 128)
                .SetLeftImage(Resources.backward, 20, (item, left) =>
                {
                    _mMainForm.ShowPanel(MainFrame.PageMineAuthor);
                    this.Close();
                    Dispose(true);
                    return true;
                })
                .Build();
        }


        private void labelChn_OnItemClick(Object item, bool left)
        {
        }

        private void labelEng_OnItemClick(Object item, bool left)
        {
        }

        /// <summary>
        /// Builds the same three controls without a title bar, placed 50 pixels higher than in
        /// InitializeComponent, and also wires the focus handlers.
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

            // Unlike the constructor and Resize2, this stretches the box to the full width with no
            // right margin.
            textBox1.SetBounds(textBox1.Left, textBox1.Top, Width - textBox1.Left, textBox1.Height);

            textBox1.LostFocus += TextBox1_MouseLeave;
            textBox1.GotFocus += Textbox1_Enter;
        }


        /// <summary>
        /// Sends the typed card number to the license server; if the box still shows the prompt, an
        /// empty card number is sent.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            var text = textBox1.Text;
            if (textBox1.Text == YTextMap.Get(YStrings.AddLicense.TipInput))
            {
                text = "";
            }

            var license = "";

            var code = "test";
            var deviceId = "test";

            code = text;
            deviceId = YCache.Cache.CurrentDevice.DeviceId;

            string lang;
            if (YCache.Cache.Language == Lang.LanguageChn)
            {
                lang = "cn";
            }
            else
            {
                lang = "en";
            }


            // Picks the server by substring tests on the diagnosis server host; if neither
            // matches, the "LicenseServer" setting is used, with a default when it is unset.
            if (YCache.Cache.DiagnosisServer.Host.ToString().Contains(
                    "112"))
            {
                // license is still empty here, so appending it adds nothing to the URL.
                license = "http://203.0.113.10:10001/ccdp/financial.do?fn=selfHelfAuthorization&cardno=" + code + "&deviceId=" + deviceId + "&lang=" + lang +
                          license;
            }
            else if (YCache.Cache.DiagnosisServer.Host.ToString().Contains(
                  "ccdp"))
            {
                license = "http://licserver.example:10001/ccdp/financial.do?fn=selfHelfAuthorization&cardno=" + code + "&deviceId=" + deviceId + "&lang=" + lang +
                          license;
            }
            else
                license = "http://" + YCache.Cache.GetSetting("LicenseServer", "192.168.1.26:10001") + "/ccdp/financial.do?fn=selfHelfAuthorization&cardno=" + code + "&deviceId=" + deviceId + "&lang=" + lang +
                          license;


            var url = license;

            // The request runs on a thread-pool task so the form stays responsive while waiting.
            // The body is read as UTF-8 and shown as an information box.
            Task.Factory.StartNew(new Action(() =>
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    StreamReader reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);//读取数据
                    string spiderText = reader.ReadToEnd();//字符串获取的网页数据
                    response.Close();
                    PC_CCDP.layer.YMessageBox.ShowInformation(spiderText);

                }
                catch (Exception ex)
                {
                }
            }));




        }

        /// <summary>
        /// Keeps the text box stretched and the button centred horizontally; with Width 463 and a
        /// 93-wide button, Left becomes 231 - 46 = 185.
        /// </summary>
        private void Resize2(object sender, EventArgs e)
        {
            textBox1.SetBounds(textBox1.Left, textBox1.Top, Width - textBox1.Left - 10, textBox1.Height);

            button1.SetBounds(Width / 2 - button1.Width / 2, button1.Top, button1.Width, button1.Height);

        }

        /// <summary>
        /// Clearing the prompt raises TextChanged, which disables the button until something is
        /// typed.
        /// </summary>
        private void Textbox1_Enter(object sender, EventArgs e)
        {
            if (textBox1.Text == YTextMap.Get(YStrings.AddLicense.TipInput))
            {
                textBox1.Text = "";
            }

            textBox1.ForeColor = Color.Black;

        }
        /// <summary>
        /// An empty box gets the prompt back in silver; that assignment raises TextChanged, which
        /// disables the button again.
        /// </summary>
        private void TextBox1_MouseLeave(object sender, EventArgs e)
        {

            if (textBox1.Text == YTextMap.Get(YStrings.AddLicense.TipInput))
            {
                textBox1.ForeColor = Color.Silver;
            }
            else
            {
                if (textBox1.Text == "")
                {
                    textBox1.Text = YTextMap.Get(YStrings.AddLicense.TipInput);
                    textBox1.ForeColor = Color.Silver;
                }
                else
                {
                    textBox1.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// The button is enabled only for text that is neither empty nor the prompt; whitespace
        /// alone counts as input.
        /// </summary>
        private void TextBox1_Change(object sender, EventArgs e)
        {
            if (textBox1.Text == YTextMap.Get(YStrings.AddLicense.TipInput))
            {
                button1.Enabled = false;
            }
            else
            {
                if (textBox1.Text == "")
                {
                    button1.Enabled = false;
                }
                else
                {
                    button1.Enabled = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout with the title bar; the controls start at y 59 to sit below it. It also
        /// attaches Resize2 to the form's Resize event and button1_Click to the button.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleBar = new CTitle();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(14, 74);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(437, 52);
            this.textBox1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(201, 132);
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
            this.Controls.Add(this.titleBar);
            this.Resize += new System.EventHandler(this.Resize2);
            this.Name = "FromAddLicense";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }


}
