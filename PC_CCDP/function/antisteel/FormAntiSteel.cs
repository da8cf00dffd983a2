/*
 * Runs a device business session for the module described by the parameter map. On load it checks
 * the sub-device authorization, then refreshes the module's license from the server on a worker
 * thread, polling for up to 30 seconds for the license file before calling InitializeDevice. The
 * DiagnosisClient callbacks communicate with that poll only through the shared flags bSendInit and
 * bSendReceivFailed. All UI work from other threads goes through HandleMessage, which queues
 * InnerHandleMessage on the form's thread with a What code. Device events arriving through
 * On_Error and On_Important update the status text and, on a timeout or a confirmed resend prompt,
 * tear the session down.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using CCDPBaseControl;
using ValtaNo;
using PC_CCDP.layer;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.json;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using DeviceManager = CCDPRefDll.PC_CCDP.device.DeviceManager;
using CCDPRefDll.PC_CCDP.CCDPCommon;

#endregion

namespace PC_CCDP.function.antisteel
{
    public class FormAntiSteel : DeviceAntiSteel
    {
        /// <summary>
        /// Parameters for this session; the overrides below read the keys module, functionId,
        /// carType, address, pub, ecu, lic, dev and xml, and the constructor reads emu.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, object> _mMapParams;

        private delegate void DelegateHandleMessage(int what, object param = null);

        /// <summary>
        /// Set by the query and download callbacks to ask the Init2 poll to send another
        /// authorization query.
        /// </summary>
        private bool bSendInit;
        /// <summary>
        /// Set when the server list lacks this business license; it ends the poll early and
        /// suppresses the network warning, since that case already prompted the user.
        /// </summary>
        private bool bSendReceivFailed;
        /// <summary>
        /// True when the map has a non-empty "emu" value; Init2 then stops after the first query
        /// and never initializes the device.
        /// </summary>
        private bool bEmu;

        /// <summary>
        /// Message codes passed to HandleMessage and dispatched by InnerHandleMessage.
        /// </summary>
        private const int WhatQueryAuthorizeInformation = 0;
        private const int WhatShowAuthorizeInformation = 1;
        private const int WhatUpdateAuthorizeFile = 2;
        private const int WhatUpdateAuthorizeFileDone = 3;
        private const int WhatError = 4;
        private const int WhatLicNotFound = 5;
        private const int WhatShowInfo = 6;
        private const int WhatClose = 7;
        private const int WhatShowBox = 8;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusWhat;
        private ValtaNo.CTitle titleBar;
        private System.Windows.Forms.PictureBox pictureBoxLoading;


        public FormAntiSteel(MainFrame mainFrame, System.Collections.Generic.Dictionary<string, object> map) : base(mainFrame)
        {
            _mMapParams = map;

            InitializeComponent();

            InitilizeTitleBar();

            statusWhat.Text = "";

            bEmu = false;

            if (YMap.GetString(_mMapParams, "emu", "").Length > 0)
            {
                bEmu = true;
            }
        }

        /// <summary>
        /// Title comes from the "module" parameter; the back arrow goes through OnLeftClick, which
        /// asks for confirmation first.
        /// </summary>
        private void InitilizeTitleBar()
        {
            titleBar.Xbuilder
                .SetTitle(ModuleName(), 128, 128)
                .SetLeftImage(PC_CCDP.Properties.Resources.backward, 20, (it, lf) =>
                {
                    OnLeftClick();
                    return true;
                }).Build();
        }

        /// <summary>
        /// After the user confirms, runs the same teardown as WhatClose: hide the loading image,
        /// clear HasLoadDev, shut the session down, disconnect OBD, stop bootstrap and stop
        /// diagnosis.
        /// </summary>
        private void OnLeftClick()
        {
            if (YMessageBox.ShowChooseYesNo(YTextMap.Get(YStrings.Tips.Question.ForceQuitBusiness)) == DialogResult.Yes)
            {
                pictureBoxLoading.Visible = false;
                MStatus.HasLoadDev = false;
                base.Shutdown();
                DeviceManager.Manager.Device.business_disconnect_obd();
                DeviceManager.Manager.Device.bootstrap_stop();
                On_1201_StopDiagnose();
            }

        }

        /// <summary>
        /// Init2 runs on its own thread because it can sleep and poll for up to 30 seconds; the
        /// loading image covers the form meanwhile.
        /// </summary>
        private void FormBusinessAntiSteel_Load(object sender, EventArgs e)
        {
            pictureBoxLoading.Visible = true;
            pictureBoxLoading.Dock = DockStyle.Fill;


            var t = new System.Threading.Thread(Init2);
            t.Start();
        }

        public void Init2()
        {

            var list = "";
            int code = 0;
            int msg = 0;
            string total = "";

            // Fills list, code, msg and total by reference; only code, msg and total are read
            // below.
            CCDPRefDll.PC_CCDP.common.Tools.GetDevAuxiInfoList(true, CCDPRefDll.PC_CCDP.common.YCacheFunction.Device.GetDeviceName(), CCDPRefDll.PC_CCDP.common.YCacheFunction.Device.GetDeviceId(), ref list, ref code, ref msg, ref total);

            DeviceManager.Manager.mLocNotFound = false;

            // With code 3 and msg 0 the sub-device expired message is shown with total in
            // parentheses, and the session is closed without querying the server.
            if ((code == 3) && (msg == 0))
            {
                string information = "副机授权已过期，请连接主机";
                string tail = "获取授权同步码更新授权";
                if (CCDPRefDll.PC_CCDP.common.YCache.Cache.Language == Lang.LanguageEng)
                {
                    information = "The sub-device license has expired. Please connect the device";
                    tail = "to obtain License sync code to update license";
                }

                information += "(" + total + ")" + tail;

               System.Windows.Forms.MessageBox.Show(information);
                HandleMessage(WhatClose);
                return;
            }

            // Per-device license file; licPath2 is the same file name directly in the license
            // root.
            var licPath = System.IO.Path.Combine(Resource.GetLicensePath(),
                 CCDPRefDll.PC_CCDP.common.YCacheFunction.Device.GetDeviceId() + "\\" + DeviceManager.Manager.BusinessLicense + ".lic");

            var licPath2 = System.IO.Path.Combine(Resource.GetLicensePath(), DeviceManager.Manager.BusinessLicense + ".lic");

            // Deleting the old file first means the poll below only succeeds on a newly downloaded
            // file.
            if (System.IO.File.Exists(licPath))
            {
                System.IO.File.Delete(licPath);
            }

            var deviceId = CCDPRefDll.PC_CCDP.common.YCacheFunction.Device.GetDeviceId();

            bSendInit = false;
            bSendReceivFailed = false;

            // The first query is sent before polling starts; its result arrives later through
            // ProcessAuthorizedFile2.
            DiagnosisClient.QueryAuthorizedFile(deviceId, ProcessAuthorizedFile2);

            if (CCDPRefDll.PC_CCDP.common.YCache.Cache.Language == Lang.LanguageChn)
            {
                HandleMessage(WhatShowInfo, "正在获取服务器授权...");
            }
            else
            {
                HandleMessage(WhatShowInfo, "refreshing license file...");
            }

            // Emulation mode stops here, after the first query, so no polling and no
            // InitializeDevice take place.
            if (bEmu == true)
            {
                HandleMessage(WhatShowInfo, "emu test mode...");
                return;
            }

            var dtm1 = DateTime.Now;

            // Checks once a second for at most 30 seconds; it stops when the file exists or the
            // license was not found, and it resends the query whenever a callback has set
            // bSendInit.
            while (true)
            {
                TimeSpan ts = DateTime.Now - dtm1;
                if (ts.TotalSeconds >= 30)
                    break;

                bool ok = true;
                if (!System.IO.File.Exists(licPath))
                {
                    // A license id starting with "00" is also accepted from the license root; any
                    // other id needs the per-device file.
                    if (DeviceManager.Manager.BusinessLicense.StartsWith("00"))
                    {
                        if (!System.IO.File.Exists(licPath2))
                            ok = false;
                    }
                    else
                        ok = false;
                }

                if (ok == true)
                    break;

                if (bSendReceivFailed == true)
                    break;

                if (bSendInit == true)
                {
                    bSendInit = false;
                    DiagnosisClient.QueryAuthorizedFile(deviceId, ProcessAuthorizedFile2);
                }

                System.Threading.Thread.Sleep(1000);
            }

            // The loop can also end on the 30-second limit, so the file is checked again before
            // deciding.
            bool ok1 = true;

            if (!System.IO.File.Exists(licPath))
            {
                if (DeviceManager.Manager.BusinessLicense.StartsWith("00"))
                {
                    if (!System.IO.File.Exists(licPath2))
                        ok1 = false;
                }
                else
                    ok1 = false;
            }

            // When bSendReceivFailed is set, neither path warns, because the not-found prompt was
            // already queued.
            if (ok1 && (bSendReceivFailed == false))
            {
                this.InitializeDevice();
            }
            else
            {
                if (CCDPRefDll.PC_CCDP.common.YCache.Cache.Language == Lang.LanguageChn)
                {
                    if (bSendReceivFailed == false)
                        YMessageBox.ShowWarn("获取服务器授权失败，请检查网络", this);
                }
                else
                {
                    if (bSendReceivFailed == false)
                        YMessageBox.ShowWarn("refresh license file failed, please check network", this);
                }
            }
        }

        /// <summary>
        /// Both outcomes set bSendInit, so the poll sends a new query on its next pass unless the
        /// file has arrived; on success the reply is also parsed and downloaded.
        /// </summary>
        private void ProcessAuthorizedFile2(bool status, string message)
        {
            if (status == false)
            {
                bSendInit = true;
                return;
            }

            bSendInit = true;

            DownloadAuthorizedFile2(message);
        }

        /// <summary>
        /// Parses the reply's deviceId and modules array, clears that device's license folder
        /// recursively, and downloads only the module whose functionId equals the current business
        /// license; the loop stops early if DownloadLicense returns false.
        /// </summary>
        private void DownloadAuthorizedFile2(string message)
        {
            var json = new JsonObject(message);
            var deviceId = json.Get("deviceId");

            var modules = json.GetArray("modules");

            var licensePath = Resource.GetLicensePath();
            licensePath = System.IO.Path.Combine(Resource.GetLicensePath(), deviceId);

            if (System.IO.Directory.Exists(licensePath))
            {
                System.IO.Directory.Delete(licensePath, true);
            }

            var bFound = false;

            for (var i = 0; i < modules.Length(); i++)
            {
                var json1 = modules.GetObject(i);

                var functionId = json1.Get("functionId");
                if (functionId != DeviceManager.Manager.BusinessLicense)
                {
                    continue;
                }

                bFound = true;

                var licensePath1 = json1.Get("path");

                if (
                    DiagnosisClient.DownloadLicense(deviceId, functionId, licensePath1, null,
                        delegate (string error)
                        {
                            // A download error only asks the poll to query again.
                            bSendInit = true;
                        }) == false)
                {
                    break;
                }

                bSendInit = true;
                HandleMessage(WhatUpdateAuthorizeFile, functionId);

            }

            // No matching module queues the purchase prompt and sets the flag that ends the poll.
            if (bFound == false)
            {
                this.HandleMessage(WhatLicNotFound);
                bSendReceivFailed = true;
            }
            else
            {
                this.HandleMessage(WhatUpdateAuthorizeFileDone);
             
            }
        }



        /// <summary>
        /// Ignored once the form is disposed or before its handle exists. BeginInvoke queues
        /// InnerHandleMessage on the UI thread and returns without waiting, so callers on worker
        /// threads never block.
        /// </summary>
        private void HandleMessage(int what, object param = null)
        {
            if (this.IsDisposed == true || this.IsHandleCreated == false)
                return;

            var h = new DelegateHandleMessage(InnerHandleMessage);
            this.BeginInvoke(h, what, param);

        }

        private void InnerHandleMessage(int what, object param)
        {
            if (what == WhatUpdateAuthorizeFile)
            {
                var functionId = param as string;
                HandleUpdateAuthorizeFile(functionId);
            }
            else if (what == WhatUpdateAuthorizeFileDone)
            {
                HandleUpdateAuthorizeFileDone();
            }
            else if (what == WhatError)
            {
            }
            else if (what == WhatLicNotFound)
            {
                // Records the missing license on the device manager; Init2 resets this to false on
                // every load.
                DeviceManager.Manager.mLocNotFound = true;

                // The prompt names the license id and its module name; Yes opens the add-license
                // page, and anything else returns to the business page.
                if (YMessageBox.ShowChooseYesNo(
                    String.Format(YTextMap.Get(YStrings.Tips.Incorrect.NoLic), DeviceManager.Manager.BusinessLicense, LicenseFiles.LicenseModuleName(DeviceManager.Manager.BusinessLicense)) + "\r\n" +
                    YTextMap.Get(YStrings.AddLicense.IfBuy)
                ) == DialogResult.Yes)
                {
                    MMainFrame.ShowPanel(MainFrame.PageAddLicense);
                }
                else
                {
                    MMainFrame.ShowPanel(MainFrame.PageBusiness);
                }
            }
            else if (what == WhatShowInfo)
            {
                var info = (string)param;
                HandleShowInfo(info);
            }
            else if (what == WhatClose)
            {
                pictureBoxLoading.Visible = false;
                MStatus.HasLoadDev = false;
                Shutdown();
                DeviceManager.Manager.Device.business_disconnect_obd();
                DeviceManager.Manager.Device.bootstrap_stop();
                On_1201_StopDiagnose();
            }
        }

      

        private void HandleShowInfo(string info)
        {
            statusWhat.Text = info;
        }

        private void HandleShowError(string error)
        {
        }



        private void HandleUpdateAuthorizeFile(string functionId)
        {

        }

        private void HandleUpdateAuthorizeFileDone()
        {
        }

        /// <summary>
        /// Shuts the session down and deletes the file named by the "lic" parameter, so it does not
        /// outlive the session.
        /// </summary>
        private void FormBusinessAntiSteel_FormClosing(object sender, FormClosingEventArgs e)
        {
            Shutdown();

            var licPath = License();
            if (System.IO.File.Exists(licPath))
            {
                System.IO.File.Delete(licPath);
            }
        }

        /// <summary>
        /// Each override returns the map value for its key through YMap.GetString.
        /// </summary>
        public override string ModuleName()
        {
            return YMap.GetString(_mMapParams, "module");
        }

        public override string FunctionId()
        {
            return YMap.GetString(_mMapParams, "functionId");
        }

        public override string CarType()
        {
            return YMap.GetString(_mMapParams, "carType");
        }

        public override string Address()
        {
            return YMap.GetString(_mMapParams, "address");
        }

        public override string Pub()
        {
            return YMap.GetString(_mMapParams, "pub");
        }

        public override string Ecu()
        {
            return YMap.GetString(_mMapParams, "ecu");
        }

        public override string License()
        {
            return YMap.GetString(_mMapParams, "lic");
        }

        public override string DevFile()
        {
            return YMap.GetString(_mMapParams, "dev");
        }

        public override string Xml()
        {
            return YMap.GetString(_mMapParams, "xml");
        }


        /// <summary>
        /// Shows the loading image over the form before the base class begins closing.
        /// </summary>
        public override void PlanToClose()
        {
            pictureBoxLoading.Visible = true;
            pictureBoxLoading.Dock = DockStyle.Fill;

            base.PlanToClose();
        }


        /// <summary>
        /// The "lic" file is deleted on every error. A timeout also resets everything: it warns
        /// with msg, clears the device manager's loaded state, resets and shuts down the device,
        /// restarts broadcast detection on the default port, closes the business, anti-steel and
        /// help panels, and shows the box page.
        /// </summary>
        public override void On_Error(CCDPDeviceRefDll.EBusinessError error, CCDPDeviceRefDll.EBusinessStep step, String msg)
        {
            base.On_Error(error, step, msg);

            var licPath = License();
            if (System.IO.File.Exists(licPath))
            {
                System.IO.File.Delete(licPath);
            }

            if(error== CCDPDeviceRefDll.EBusinessError.Timeout)
            {

                pictureBoxLoading.Visible = false;
                MStatus.HasLoadDev = false;
                Shutdown();
                
                YSelectMessageBox.CloseDialog();
                YMessageBox.ShowWarn(msg);

                DeviceManager.Manager.HasLoadDev = false;
                DeviceManager.Manager.LoadDevName = "";
                DeviceManager.Manager.Device.broadcast_reset();
                DeviceManager.Manager.Device.shutdown();
                DeviceManager.Manager.Device.broadcast_detect(YCache.DefaultBroadcastPort);

                App.MFrame.ClosePanel(MainFrame.PageBusiness);
                App.MFrame.ClosePanel(MainFrame.PageAntiSteel);

                App.MFrame.ClosePanel(MainFrame.PageHelp);

                App.MFrame.ShowPanel(MainFrame.PageBox);
            }
        }

        /// <summary>
        /// Empty or null tips leave the previous status text in place.
        /// </summary>
        public override void ShowCommandTips(string tips)
        {
            if(string.IsNullOrEmpty(tips)==false)
                statusWhat.Text = tips;
        }

        /// <summary>
        /// ConnectChassis and Authenticate messages go to the title bar's right text and return
        /// early. SubContinue marks the device loaded, ShowInfo hides the loading image, and
        /// ShowConfirmMessage2 tears the session down if Yes is chosen. Every step except the first
        /// two ends by copying msg into the status bar, even when msg is empty.
        /// </summary>
        public override void On_Important(CCDPDeviceRefDll.EBusinessStep step, String msg)
        {
            base.On_Important(step, msg);


            if ((step == CCDPDeviceRefDll.EBusinessStep.ConnectChassis) ||
                  (step == CCDPDeviceRefDll.EBusinessStep.Authenticate))
            {
                if (string.IsNullOrEmpty(msg) == false)
                {
                    titleBar.Xbuilder.ModifyRightText(msg);

                    titleBar.Refresh();
                }

                return;
            }
            else
            if (step == CCDPDeviceRefDll.EBusinessStep.SubContinue)
            {
                MStatus.HasLoadDev = true;
            }
            else
            if (step == CCDPDeviceRefDll.EBusinessStep.ShowInfo)
            {
                pictureBoxLoading.Visible = false;
            }
            else
            if (step == CCDPDeviceRefDll.EBusinessStep.ShowConfirmMessage2)
            {
                if (YSelectMessageBox.ShowChooseYesButtonsEnable(YTextMap.Get(YStrings.Diagniosis.DiagResend2)) == DialogResult.Yes)
                {
                    pictureBoxLoading.Visible = false;
                    MStatus.HasLoadDev = false;
                    Shutdown();
                    DeviceManager.Manager.Device.business_disconnect_obd();
                    DeviceManager.Manager.Device.bootstrap_stop();
                    On_1201_StopDiagnose();
                }

            }

            statusWhat.Text = msg;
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
        /// Designer layout; it also attaches the Load handler, which starts Init2, and the
        /// FormClosing handler, which deletes the license file.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAntiSteel));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusWhat = new System.Windows.Forms.ToolStripStatusLabel();
            this.titleBar = new ValtaNo.CTitle();
            this.pictureBoxLoading = new System.Windows.Forms.PictureBox();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusWhat});
            this.statusStrip.Location = new System.Drawing.Point(0, 549);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(427, 24);
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip1";
            // 
            // statusWhat
            // 
            this.statusWhat.Font = Common.YFont.TextFont12;
            this.statusWhat.Name = "statusWhat";
            this.statusWhat.Size = new System.Drawing.Size(99, 19);
            this.statusWhat.Text = "statusWhat";
            // 
            // titleBar
            // 
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar.Font = Common.YFont.TextFont9;
            this.titleBar.Location = new System.Drawing.Point(0, 0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(427, 56);
            this.titleBar.TabIndex = 2;
            // 
            // pictureBoxLoading
            // 
            this.pictureBoxLoading.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLoading.Image")));
            this.pictureBoxLoading.Location = new System.Drawing.Point(25, 110);
            this.pictureBoxLoading.Name = "pictureBoxLoading";
            this.pictureBoxLoading.Size = new System.Drawing.Size(155, 177);
            this.pictureBoxLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxLoading.TabIndex = 3;
            this.pictureBoxLoading.TabStop = false;
            // 
            // FormAntiSteel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 573);
            this.Controls.Add(this.pictureBoxLoading);
            this.Controls.Add(this.titleBar);
            this.Controls.Add(this.statusStrip);
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "FormFEM";
            this.Text = "FEM";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBusinessAntiSteel_FormClosing);
            this.Load += new System.EventHandler(this.FormBusinessAntiSteel_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }
}
