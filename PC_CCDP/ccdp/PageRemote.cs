/*
 * A form that finds phones on the local network and downloads a file from a chosen phone over FTP.
 * On load it broadcasts a discovery request and lists each phone that answers, keyed by its IP
 * address. A timer runs every two seconds and drops phones that have not answered for more than
 * ten seconds. Clicking a phone sends it an "ftpConnect" request; the reply gives a port and path,
 * the file is downloaded into a folder named after the phone's IP, and the main frame then
 * switches to the FTP page. Every event is passed as a numeric code through HandleMessage and
 * handled in OnInvokeMessage.
 */
using System;
using System.Net;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ValtaNo;
using ValtaNo.ex;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.net.udp;
using CCDPRefDll.PC_CCDP.net.ftp;
using CCDPRefDll.PC_CCDP.tools;
using PC_CCDP.layer;
using CCDPRefDll.PC_CCDP.common;

namespace PC_CCDP.ccdp
{
    public class PageRemote : BoxedForm
    {
        private readonly MainFrame _mMainForm;
        private readonly int mFrom;
        /// <summary>
        /// Broadcast discovery client. HandleConnect stops it and sets it to null, so the refresh
        /// button creates a new one.
        /// </summary>
        private PhoneDetector mDetector;
        /// <summary>
        /// Connection to the phone clicked most recently; OnItemClick replaces it when a different
        /// IP is clicked.
        /// </summary>
        private FtpConnector mConnector;
        /// <summary>
        /// Set from DateTime.Now.Ticks on load and sent with every discovery and ftpConnect
        /// request.
        /// </summary>
        private long mRequestId;
        private Random mRandom = new Random();
        /// <summary>
        /// Phones found so far, keyed by IP address. The key is also the TopText of that phone's
        /// list row, which is how HandleCheckExist finds the row to remove.
        /// </summary>
        private Dictionary<string, Phone> mPhones = new Dictionary<string, Phone>();
        private readonly CImageTextBuilder _builder = new CImageTextBuilder();
        /// <summary>
        /// Semi-transparent "scanning" overlay drawn over panelContainer while no phone has been
        /// found.
        /// </summary>
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();

        private System.Threading.Timer mTimer;

        private IContainer components;
        private CTitle titleBar;
        private Panel panelContainer;

        /// <summary>
        /// One discovered phone and when it last answered. Time is locked because the timer thread
        /// reads it while discovery replies update it.
        /// </summary>
        private class Phone
        {
            public string Name { get; set; }

            private object locker = new object();
            private DateTime time;
            public DateTime Time
            {
                get
                {
                    lock (locker)
                    {
                        return this.time;
                    }
                }
                set
                {
                    lock (locker)
                    {
                        this.time = value;
                    }
                }
            }

            /// <summary>
            /// Compares last-seen time with now; for example, a phone last seen 12 seconds ago has
            /// expired, while one seen exactly 10 seconds ago has not.
            /// </summary>
            public bool Expire()
            {
                var now = new TimeSpan(DateTime.Now.Ticks);
                var lastSeen = new TimeSpan(this.Time.Ticks);
                var elapsed = now.Subtract(lastSeen);
                if (elapsed.TotalSeconds > 10)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Message codes passed to HandleMessage and matched in OnInvokeMessage.
        /// </summary>
        protected int WhatDetect = 1;
        protected int WhatConnect = 2;
        protected int WhatStartDetect = 0;
        protected int WhatAutoClose = 3;
        protected int WhatCheckExist = 4;
        
        public PageRemote(MainFrame mainForm, int from)
        {
            _mMainForm = mainForm;
            mFrom = from;
            InitializeComponent();
            InitializeTitleBar();
        }

        /// <summary>
        /// Shows the scanning overlay, then starts discovery on the broadcast address. The timer
        /// first fires after 1000 ms and then every 2000 ms to remove phones that no longer answer.
        /// </summary>
        private void PageRemote_Load(object sender, EventArgs e)
        {
            HandleMessage(WhatStartDetect);
            mRequestId = DateTime.Now.Ticks;
            mDetector = new PhoneDetector(mRequestId);
            mDetector.Start("255.255.255.255", () => { }, (msg, endpoint) =>
            {
                HandleMessage(WhatDetect, msg, endpoint);
            });
            mTimer = new System.Threading.Timer((state) =>
            {
                HandleMessage(WhatCheckExist);
            }, null, 1000, 2000);
        }

        /// <summary>
        /// Stops both network clients and the expiry timer so no callbacks arrive after the form is
        /// gone.
        /// </summary>
        private void PageRemote_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mDetector != null)
            {
                mDetector.Stop();
            }
            if (mConnector != null)
            {
                mConnector.Stop();
            }
            mTimer?.Dispose();
        }

        private void InitializeTitleBar()
        {
            titleBar.Xbuilder
                .SetMiddle(YStrings.Title.RemotePhoneTitle, 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lfbtn) =>
                {
                    // Close the page first, then ask the main frame to show the page this one was
                    // opened from.
                    Close();
                    _mMainForm.ShowPanel(mFrom, null);
                    return true;
                })
                .SetRightImage(Properties.Resources.refresh, 20, (it, lf) =>
                {
                    // Rows are collected first and removed afterwards, because removing controls
                    // while enumerating the same collection would break the loop.
                    List<Control> removeItems = new List<Control>();
                    foreach (var ctrl in panelContainer.Controls)
                    {
                        if (ctrl is CText2Text)
                        {
                            removeItems.Add((Control)ctrl);
                        }
                    }
                    foreach (var ctrl in removeItems)
                    {
                        panelContainer.Controls.Remove(ctrl);
                    }
                    // The dictionary is cleared together with the rows, so phones that answer
                    // again are added as new rows.
                    mPhones.Clear();
                    HandleMessage(WhatStartDetect);
                    // The detector is null if a connection attempt already stopped it; otherwise
                    // one more discovery round is enough.
                    if (mDetector == null)
                    {
                        mDetector = new PhoneDetector(mRequestId);
                        mDetector.Start("255.255.255.255", () => { }, (msg, endpoint) =>
                        {
                            HandleMessage(WhatDetect, msg, endpoint);
                        });
                    }
                    else
                    {
                        mDetector.DoOne();
                    }                    
                    return true;
                })
                .Build();
        }
        
        /// <summary>
        /// WhatStartDetect is checked in its own if, outside the else-if chain. The params arrive
        /// untyped and are cast by position, so callers must pass them in exactly this order.
        /// </summary>
        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (WhatStartDetect == what)
            {
                var show = YStrings.Get(YStrings.RemoteFile.Scanning);
                _mLayer.ShowOpaqueLayer(panelContainer, 125, true, show);
            }
            if (what == WhatDetect)
            {
                HandleDetect((string)param[0], (IPEndPoint)param[1]);
            }
            else if (what == WhatConnect)
            {
                HandleConnect((string)param[0], (IPEndPoint)param[1], (CText2Text)param[2]);
            }
            else if (what == WhatAutoClose)
            {
                _mLayer.HideOpaqueLayer(0, false);
                CCDPRefDll.PC_CCDP.log.PCLogger.Debug("Detect phone, but nothing has got", null);
            }
            else if(what == WhatCheckExist)
            {
                HandleCheckExist();
            }
        }

        /// <summary>
        /// Expired keys are gathered before any removal because the dictionary cannot change while
        /// it is enumerated. Once the list is empty the scanning overlay is shown again. Any
        /// exception is logged as a warning and the next tick tries again.
        /// </summary>
        private void HandleCheckExist()
        {
            try
            {
                List<string> expiredItems = new List<string>();
                foreach (var expir in this.mPhones)
                {
                    if (expir.Value.Expire())
                    {
                        expiredItems.Add(expir.Key);
                        CCDPRefDll.PC_CCDP.log.PCLogger.Debug(expir.Value.Time.ToString("yyyy-MM-dd HH:mm:ss"), null);
                        CCDPRefDll.PC_CCDP.log.PCLogger.Debug(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), null);
                    }
                }

                foreach (var key in expiredItems)
                {
                    this.mPhones.Remove(key);
                    // Only the first row whose TopText equals the expired IP is removed.
                    foreach (var ctrl in panelContainer.Controls)
                    {
                        var textCtrlItem = ctrl as CText2Text;
                        if (textCtrlItem != null && textCtrlItem.TopText == key)
                        {
                            panelContainer.Controls.Remove((Control)ctrl);
                            break;
                        }
                    }
                }
                if (this.mPhones.Count == 0)
                {
                    HandleMessage(WhatStartDetect);
                }
            }
            catch(Exception ex)
            {
                CCDPRefDll.PC_CCDP.log.PCLogger.warn(ex.Message, null);
            }
        }

        /// <summary>
        /// Any reply hides the overlay, but only a "search" reply adds or refreshes a phone, using
        /// data.hostName as its display name.
        /// </summary>
        private void HandleDetect(string message, IPEndPoint endpoint)
        {
            _mLayer.HideOpaqueLayer(0, false);
            CCDPRefDll.PC_CCDP.log.PCLogger.Debug(endpoint.ToString() + ":" + message, null);
            var ip = endpoint.Address.ToString();
            CCDPRefDll.PC_CCDP.json.JsonObject jsonObj = new CCDPRefDll.PC_CCDP.json.JsonObject(message);
            if (CCDPRefDll.PC_CCDP.tools.YTool.YString.Compare(jsonObj.Get("cmd"), "search", true))
            {
                var dataObj = jsonObj.GetObject("data");
                var phoneName = dataObj.Get("hostName");
                AppendPhone(ip, phoneName);
            }
        }

        /// <summary>
        /// A reply from the phone ends discovery and stops the row's busy indicator. Anything
        /// thrown, including a failed download, is logged as a warning and nothing else happens.
        /// </summary>
        private void HandleConnect(string message, IPEndPoint endpoint, CText2Text item)
        {
            CCDPRefDll.PC_CCDP.log.PCLogger.Debug(endpoint.ToString() + ":" + message, null);
            try
            {

                if (mDetector != null)
                {
                    mDetector.Stop();
                    mDetector = null;
                }
                item.StopTimeConsumingOperation();
                var ip = endpoint.Address.ToString();
                CCDPRefDll.PC_CCDP.json.JsonObject jsonObj = new CCDPRefDll.PC_CCDP.json.JsonObject(message);
                if (CCDPRefDll.PC_CCDP.tools.YTool.YString.Compare(jsonObj.Get("cmd"), "ftpConnect", true))
                {
                    var dataObj = jsonObj.GetObject("data");
                    // A missing port becomes 0.
                    var port = dataObj.GetInt("port", 0);
                    var path = dataObj.Get("path");
                    var fileInfo = new FileInfo(path);
                    // The client connects with an empty user name and password.
                    var ftpClient = new FtpClient(ip + ":" + port, "", "");


                    // Each phone gets its own subfolder under Resource.FtpPath, and an existing
                    // copy of the file is deleted before downloading.
                    var localPath = Path.Combine(CCDPRefDll.PC_CCDP.common.Resource.FtpPath, ip);
                    if (!Directory.Exists(localPath))
                    {
                        Directory.CreateDirectory(localPath);
                    }
                    var localFile = Path.Combine(localPath, fileInfo.Name);
                    if (File.Exists(localFile))
                    {
                        File.Delete(localFile);
                    }
                    // The FTP page receives the local file, the phone's address and port, and
                    // mFrom so it can return to the same origin page.
                    if (ftpClient.Download(path, localFile))
                    {
                        _mMainForm.ShowPanel(MainFrame.PageFtp, new Dictionary<string, object>()
                        {
                            {"path", localFile },
                            {"host", ip },
                            {"port",port },
                            {"from", mFrom }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                CCDPRefDll.PC_CCDP.log.PCLogger.warn(ex.Message, null);
                CCDPRefDll.PC_CCDP.log.PCLogger.warn(ex.Source, null);
            }
        }

        /// <summary>
        /// A phone already listed only gets its last-seen time renewed, so repeated discovery
        /// replies do not create duplicate rows.
        /// </summary>
        private void AppendPhone(string host, string phone)
        {
            if (mPhones.ContainsKey(host))
            {
                mPhones[host].Time = DateTime.Now;
                return;
            }
            try
            {
                mPhones.Add(host, new Phone()
                {
                    Name = phone,
                    Time = DateTime.Now
                });
            }
            catch(Exception ex)
            {
                CCDPRefDll.PC_CCDP.log.PCLogger.warn(ex.Message, null);
            }
            var item = CreateItem(host, phone);
            panelContainer.Controls.Add(item);
        }

        /// <summary>
        /// The IP is stored both in TopText, which HandleCheckExist matches, and in ExtraData,
        /// which OnItemClick reads. Rows dock to the top, so each new row stacks on the earlier
        /// ones.
        /// </summary>
        private CText2Text CreateItem(string host, string phone)
        {
            var item = new CText2Text()
            {
                LeftText = phone,
                TopText = host,
                ShowBottomText = false,
                ExtraData = host,
                Dock = DockStyle.Top,
            };
            item.OnItemClick += OnItemClick;
            return item;
        }

        /// <summary>
        /// One connector is kept at a time: it is reused for the same IP and replaced for a
        /// different one. Each reply is tagged with the clicked row so HandleConnect can stop that
        /// row's busy indicator.
        /// </summary>
        private void OnItemClick(object it)
        {
            var text2TextItem = it as CText2Text;
            if (text2TextItem == null)
            {
                return;
            }
            var ip = (string)text2TextItem.ExtraData;
            text2TextItem.StartTimeConsumingOperation(100, 5000, 1);
            if (mConnector == null)
            {
                mConnector = new FtpConnector();
                mConnector.Start(ip, (msg, endpoint) =>
                {
                    HandleMessage(WhatConnect, msg, endpoint, text2TextItem);
                });
            }
            else if (mConnector.Host != ip)
            {
                mConnector.Stop();
                mConnector = null;
                mConnector = new FtpConnector();
                mConnector.Start(ip, (msg, endpoint) =>
                {
                    HandleMessage(WhatConnect, msg, endpoint, text2TextItem);
                });
            }

            // The request carries the command name, this page's request id and an empty data
            // field.
            CCDPRefDll.PC_CCDP.json.JsonObject requestObj = new CCDPRefDll.PC_CCDP.json.JsonObject();
            requestObj.Put("cmd", "ftpConnect");
            requestObj.Put("requestId", mRequestId);
            requestObj.Put("data", "");
            var message = requestObj.ToString();

            mConnector.Send(message, true, 3);
            // The connection check runs on a worker task so the click handler returns without
            // waiting for it.
            Task.Factory.StartNew(() =>
            {
                if (!mConnector.HasConntect())
                {
                    YMessageBox.ShowWarn(YStrings.Get(YStrings.RemoteFile.ConnectFail), null);
                }
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 48-pixel title bar with the device list filling the space below it, and hooks
        /// up the Load and FormClosing handlers that start and stop the network activity.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageRemote));
            this.titleBar = new CTitle();
            this.panelContainer = new Panel();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.AutoInvalidate = false;
            this.titleBar.Dock = DockStyle.Top;
            this.titleBar.Font = new Font("Consolas", 9F);
            this.titleBar.Id = 0;
            this.titleBar.KeyValues = (Dictionary<string, object>)resources.GetObject("titleBar.KeyValues");
            this.titleBar.Location = new Point(0, 0);
            this.titleBar.Margin = new Padding(0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new Size(463, 48);
            this.titleBar.TabIndex = 1;
            // 
            // panelContainer
            // 
            this.panelContainer.Dock = DockStyle.Fill;
            this.panelContainer.Location = new Point(0, 48);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new Size(463, 534);
            this.panelContainer.TabIndex = 2;
            // 
            // PageRemote
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(463, 582);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.titleBar);
            this.Name = "PageRemote";
            this.Text = "PageRemote";
            this.FormClosing += new FormClosingEventHandler(this.PageRemote_FormClosing);
            this.Load += new EventHandler(this.PageRemote_Load);
            this.ResumeLayout(false);
        }
    }
}
