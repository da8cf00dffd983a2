/*
 * Looks up vehicle details by the code typed into textBox1 and lists them as labels in panel1. The
 * constructor that takes a MainFrame builds the title bar, whose settings icon asks the frame for
 * MainFrame.PageMine, and it sets the middle text to VIN. button1_Click sends a web request and
 * parses the JSON reply. Only when the reply's status is "ok" does it replace the panel's labels
 * with twelve fields of the "content" object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using PC_CCDP.Properties;
using PC_CCDP.layer;
using CCDPRefDll.PC_CCDP.json;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.net.http;
using System.Net;
using System.IO;
using System.Drawing;

namespace PC_CCDP.ccdp
{
    public partial class PageVIN : Form
    {
        /// <summary>
        /// Null when the parameterless constructor is used.
        /// </summary>
        private readonly MainFrame _mMainFrame;
        public PageVIN(MainFrame mainFrame)
        {
            this._mMainFrame = mainFrame;
            InitializeComponent();
            InitializeTitleBar();
            // The middle text is replaced after Build, so Refresh repaints the title bar.
            this.ccdpTitleBar.Xbuilder.ModifyMiddleText("VIN");
            this.ccdpTitleBar.Refresh();
        }
        /// <summary>
        /// Builds only the designer controls, so the title bar gets no handlers and _mMainFrame
        /// stays null.
        /// </summary>
        public PageVIN()
        {
            InitializeComponent();
        }
        
        private void InitializeTitleBar()
        {
            ccdpTitleBar.Xbuilder.SetTitle(YTextMap.Get(YStrings.Global.Caption))                
                
                .SetLeftImage(Resources.setting, 20, (it, lf) =>
                    {
                        // Asks the frame to show PageMine; this form is not closed here.
                        _mMainFrame.ShowPanel(MainFrame.PageMine, null);
                        return true;
                    })
                .SetImage(Resources.folder, 48, -1, 25, delegate
                {
                    // The folder icon does nothing beyond returning true.
                    return true;
                })                
                .Build();
        }

        /// <summary>
        /// Looks up vehicle data by appending the entered text to the VIN service URL; the request
        /// runs on the UI thread. Empty input is ignored; a failed request is shown as a warning.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text == null || textBox1.Text == "")
                return;
            string vincode = textBox1.Text;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(TechnicianClient.Web.GetFindVINUrl() + vincode);            
            WebResponse response;
            try
            {
                // GetResponse throws WebException both when the connection fails and when the
                // server answers with an error status, and both cases lead to the warning.
                response = request.GetResponse();
            }
            catch (WebException)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NetLinkFail));
                return;
            }
            Stream outStream = response.GetResponseStream();
            // Decoded with Encoding.Default, not with any charset named in the response.
            StreamReader reader = new StreamReader(outStream, Encoding.Default);
            String jsonStr = reader.ReadToEnd();
            // Closing the response also closes outStream; the text has already been read into
            // jsonStr.
            response.Close();
            JsonObject json = new JsonObject(jsonStr);
            string status = json.Get("status");
            // "error" and "nothing" both return silently and leave the previous labels in panel1.
            // Any other status except "ok" also changes nothing.
            if (status == "error") {
                return;
            }
            else if(status == "nothing")
            {
                return;
            }
            else if(status == "ok")
            {
                //显示查询到的车辆基础信息
                List<JsonItem> jiList = json.GetArray("content");
                // "content" is read as an object, and its keys below fill the labels.
                JsonObject car = json.GetObject("content");                
                string name = car.Get("Name");
                panel1.SuspendLayout();
                // Disposing a child removes it from panel1.Controls, so the loop disposes index 0
                // until the collection is empty.
                while (panel1.Controls.Count > 0)
                {
                    panel1.Controls[0].Dispose();
                }
                List<Control> list = new List<Control>();
                List<string> datastart = new List<string>();
                // Twelve lines, each of the form "Key: value", in this order.
                datastart.Add("Name: "+car.Get("Name"));
                datastart.Add("ProductionDates: " + car.Get("ProductionDates"));
                datastart.Add("Model: " + car.Get("Model"));
                datastart.Add("Chassis: " + car.Get("Chassis"));
                datastart.Add("Engine: " + car.Get("Engine"));
                datastart.Add("Power: " + car.Get("Power"));
                datastart.Add("Drivetrain: " + car.Get("Drivetrain"));
                datastart.Add("Steering: " + car.Get("Steering"));
                datastart.Add("Region: " + car.Get("Region"));
                datastart.Add("Description: " + car.Get("Description"));
                datastart.Add("Production: " + car.Get("Production"));
                datastart.Add("Plant: " + car.Get("Plant"));

                for (int i = 0; i < datastart.Count; i++)
                {
                    // Each label is docked to the top, 30 pixels high and padded 24 pixels on the
                    // left; docking decides its position.
                    Label p = new Label
                    {
                        Dock = DockStyle.Top,
                        Padding = new Padding(24, 0, 0, 0),
                        Location = new Point(0, 160 + i*50),
                        Size = new Size(300, 30),
                        Text = datastart[i]
                    };
                    list.Add(p);
                }
                // Later docked-top controls sit higher, so after the reverse Name is the top line
                // and Plant the bottom one.
                list.Reverse();
                panel1.Controls.AddRange(list.ToArray());
                panel1.ResumeLayout();
                panel1.Focus();
                return;
            }

        }
    }
}
