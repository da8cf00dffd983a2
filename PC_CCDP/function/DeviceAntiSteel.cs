/*
 * Runs an anti-theft session on a diagnostic device. InitializeDevice either resumes diagnosis on
 * a device already loaded for this function or starts the device from the cached IP and port,
 * license, device file and XML. The handlers then take byte buffers: On_5104_StartDiagnose
 * connects to OBD, On_710901_ConnectToOBD starts the anti-theft business, and each On_710960_xx
 * handler shows its popup, reads the reply with DoneThis and sends it with
 * business_antisteel_command. MCurrentCommand records the last frame handled, ClosePopup disposes
 * popups and nulls their fields, and On_710960_00 sets MQuitOk, which On_1201_StopDiagnose hands
 * to the business page.
 */
using System.Threading;
using System.Text;
using System.Collections.Generic;
using PC_CCDP.function.popup;
using PC_CCDP.layer;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.function
{
    public class DeviceAntiSteel : DeviceFunction
    {
        /// <summary>
        /// Per-session flags owned by MStatus; OnSendFile is set once a download reply has gone out
        /// and gates the sub-function 0 branch of On_710960_05.
        /// </summary>
        protected class Status
        {
            /// <summary>
            /// 标志已经成功下载
            /// </summary>
            public bool HasLoadDev;
            /// <summary>
            /// 文件下载状态
            /// </summary>
            public bool OnSendFile;

            public Status()
            { }
        }

        // ******************
        //  Constructor

        public DeviceAntiSteel(MainFrame mainFrame)
        {
            this.MMainFrame = mainFrame;
            this.MStatus = new Status();
            // MQuitOk starts true, so a session that stops without a 00 frame still reports the
            // success value to the business page.
            this.MQuitOk = true;
        }

        // ===================
        //  Variable

        /// <summary>
        /// 左侧面板
        /// </summary>
        protected MainFrame MMainFrame;

        /// <summary>
        /// A popup is created by its handler when its field is null, and ClosePopup sets the field
        /// back to null, so a null field means that popup is not held.
        /// </summary>
        protected Popup_01 MPopup01;
        protected Popup_02 MPopup02;
        protected Popup_06 MPopup06;
        protected Popup_07 MPopup07;
        protected Popup_09 MPopup09;
        protected Popup_0A MPopup0A;
        protected Popup_0C MPopup0C;
        protected Popup_0D MPopup0D;
        protected Popup_0E MPopup0E;
        protected Popup_0F MPopup0F;
        protected Popup_10_1 MPopup10;
        protected PopupUploadFile MPopup05Upload;
        protected PopupDownloadFile MPopup05Download;

        /// <summary>
        /// 当前命令
        /// </summary>
        protected int MCurrentCommand;
        /// <summary>
        /// 收集的状态
        /// </summary>
        protected Status MStatus;
        /// <summary>
        /// 正常退出
        /// </summary>
        protected bool MQuitOk;

        // ***********************
        //  Super.Class

        public override void InitializeDevice()
        {
            base.InitializeDevice();
            // The loaded device is reused only when it was loaded for this same FunctionId; in
            // every other case the loaded flags are cleared and StartDevice starts it again.
            if (DeviceManager.Manager.HasLoadDev && DeviceManager.Manager.LoadDevName == this.FunctionId())
            {
                DeviceManager.Manager.Device.business_start_diagnose();
            }
            else
            {
                DeviceManager.Manager.HasLoadDev = false;
                DeviceManager.Manager.LoadDevName = "";
                // The XML is built before StartDevice and passed with the cached IP and port, the
                // license and the device file.
                string xml = this.Xml();
                DeviceManager.Manager.StartDevice(YCacheFunction.Device.GetIp(), YCacheFunction.Device.GetPort(), this.License(), this.DevFile(), xml);
            }
        }

        public override void PlanToClose()
        {
            base.PlanToClose();
            // PlanToClose is the common exit taken after warnings, failed transfers and the 00
            // frame; it runs the base step and then drops the OBD link.
            DeviceManager.Manager.Device.business_disconnect_obd();
        }

        /// <summary>
        /// 关掉
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
            // Passing CloseAll with turn false disposes every popup field before the app-jump flag
            // is cleared.
            ClosePopup(CloseAll, false);
            DeviceManager.Manager.mIsJumpingApp = false;
        }

        public override string UrlLinker()
        {
            StringBuilder sb = new StringBuilder();
            // The result is "empty.htm#" followed by key=value pairs joined with "&", for example
            // "...#ID=<id>&INDEX=1&...&RunMode=online&FunctionID=". Keys with empty values still
            // appear, as "TLMAX=".
            sb.Append("empty.htm#");
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("ID", this.FunctionId());
            dict.Add("INDEX", "1");
            dict.Add("PROCEDURE", "防盗匹配");
            dict.Add("TLMAX", "");
            dict.Add("CARCODE", "");
            dict.Add("ServerType", "");
            dict.Add("CarType", this.CarType());
            dict.Add("DiagnoseType", "");
            dict.Add("RunMode", "online");
            dict.Add("FunctionID", "");
            // Pairs are listed in the Dictionary's enumeration order, and keys and values are
            // appended as they are.
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, string> item in dict)
            {
                list.Add(item.Key + "=" + item.Value);
            }
            sb.Append(string.Join("&", list.ToArray()));
            return sb.ToString();
        }
        
        /// <summary>
        /// These are selectors for ClosePopup. 0 means every popup, and each other value picks one
        /// field. The 05 upload and download popups use 50 and 51 so they stay distinct from the
        /// other ids.
        /// </summary>
        protected static int CloseAll = 0;
        protected static int Close01 = 1;
        protected static int Close02 = 2;
        protected static int Close05U = 50;
        protected static int Close05D = 51;
        protected static int Close06 = 6;
        protected static int Close07 = 7;
        protected static int Close09 = 9;
        protected static int Close0A = 10;
        protected static int Close0B = 12;
        protected static int Close0C = 13;
        protected static int Close0D = 14;
        protected static int Close0E = 15;
        protected static int Close0F = 16;
        protected static int Close10 = 17;

        /// <summary>
        /// 打开诊断
        /// </summary>
        /// <param name="buffer"></param>
        public override void On_5104_StartDiagnose(byte[] buffer)
        {
            // The loaded state is recorded before the address check. Even when the session closes
            // over a missing address, the next InitializeDevice for this function takes the
            // business_start_diagnose path.
            DeviceManager.Manager.HasLoadDev = true;
            DeviceManager.Manager.LoadDevName = this.FunctionId();
            string address = DeviceManager.Manager.NodeAddress;
            if (string.IsNullOrEmpty(address))
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Diagniosis.StartDiagnoseWarn1));
                this.PlanToClose();
                return;
            }
            CCDPRefDll.popup.PopupHelper.ConnectToOBD(address);
            // DownloadTipsEx runs on its own thread, so this handler returns without waiting for
            // it.
            Thread thd = new Thread(DownloadTipsEx);
            thd.Start();
        }

        public override void On_1201_StopDiagnose(byte[] buffer = null)
        {
            // Close runs before the business page is shown, and MQuitOk is passed under the key
            // "color".
            this.Close();
            this.MMainFrame.ShowPanel(MainFrame.PageBusiness, new Dictionary<string, object>() { { "color", MQuitOk } });
        }

        public override void On_710901_ConnectToOBD(byte[] buffer)
        {
            // A failed OBD connection warns and ends the session; only a successful one starts the
            // anti-theft business.
            if (!CCDPRefDll.popup.PopupHelper.GetOBDConnectStatus(buffer))
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Diagniosis.ConnectToObdWarn1));
                this.PlanToClose();
                return;
            }
            else
            {
                DeviceManager.Manager.Device.business_start_antisteel();
            }
        }

        public override void On_710960_00(byte[] buffer)
        {
            // Status 0 sets MQuitOk true and 0xEE sets it false. Any other value keeps the earlier
            // MQuitOk, and every status ends in PlanToClose.
            int status = CCDPRefDll.popup.Popup_00.GetStatus(buffer);
            if (status == 0)
            {
                MQuitOk = true;
            }
            else if (status == 0xEE)
            {
                MQuitOk = false;
            }
            this.PlanToClose();
        }

        public override void On_710960_01(byte[] buffer)
        {
            // MCurrentCommand stores the frame code in decimal, for example frame 0A stores 10 and
            // frame 0F stores 15; On_710960_0F reads it to detect a change of command.
            MCurrentCommand = 1;
            // ClosePopup(CloseAll) has just nulled MPopup01, so the null check below always passes
            // and each 01 frame gets a fresh popup.
            ClosePopup(CloseAll, false);
            if (MPopup01 == null)
            {
                MPopup01 = new Popup_01(false);
            }
            MPopup01.ShowThisBinary(buffer, MMainFrame);
            // Only null stops the reply here, so an empty string would still be sent, while 02 and
            // 07 skip empty replies too.
            string text = MPopup01.DoneThis();
            if (text != null)
            {
                DeviceManager.Manager.Device.business_antisteel_command(text);
            }

            // Tips come from the popup's text whether or not a reply was sent.
            ShowCommandTips(MPopup01.GetText());
        }

        public override void On_710960_02(byte[] buffer)
        {
            MCurrentCommand = 2;
            ClosePopup(CloseAll, false);
            if (MPopup02 == null)
            {
                MPopup02 = new Popup_02();
            }
            MPopup02.ShowThisBinary(buffer, MMainFrame);
            // With no reply text nothing is sent and the popup stays on screen until another frame
            // closes it.
            string text = MPopup02.DoneThis();
            if (!string.IsNullOrEmpty(text))
            {
                DeviceManager.Manager.Device.business_antisteel_command(text);
            }
        }

        public override void On_710960_03(byte[] buffer)
        {
        }

        public override void On_710960_04(byte[] buffer)
        {
        }

        public override void On_710960_05(byte[] buffer)
        {
            MCurrentCommand = 5;
            // Sub-function picks the transfer step. 2, 3 and 6 drive the download popup and 4, 5,
            // 7, 12 and 13 the upload popup. 0 and 1 continue an existing download or upload, 0xFF
            // ends with a file error, and any other value only updates MCurrentCommand. No
            // CloseAll is done here, so a transfer popup lasts across frames.
            int subFunction = CCDPRefDll.popup.Popup_05.GetSubFunction(buffer);
            if (subFunction == 0)
            {
                // Only the 0A progress popup is closed, with turn false, so MPopup05Download is
                // kept for the continuation below.
                ClosePopup(Close0A);
                // Sub-function 0 acts only after an earlier download reply set OnSendFile and
                // while the download popup still exists; otherwise the frame is ignored.
                if (MStatus.OnSendFile && MPopup05Download != null)
                {
                    MPopup05Download.ShowThisBinary(buffer, MMainFrame);
                    string text = MPopup05Download.DoneThis();
                    if (!string.IsNullOrEmpty(text))
                    {
                        // On the last data frame the popup is disposed before the reply is sent,
                        // so the next 2, 3 or 6 frame builds a new download popup.
                        if(MPopup05Download.IsLastDataFrame)
                        {
                            MPopup05Download.CloseThis();
                            MPopup05Download = null;
                            MStatus.OnSendFile = true;
                        }
                        DeviceManager.Manager.Device.business_antisteel_command(text);
                    }
                    else
                    {
                        // An empty reply while continuing a download disposes the popup and ends
                        // the session.
                        MPopup05Download.CloseThis();
                        MPopup05Download = null;
                        this.PlanToClose();
                    }
                }
            }
            else if (subFunction == 1)
            {
                // Sub-function 1 continues an upload only if its popup exists; unlike sub-function
                // 0, an empty reply here neither closes the popup nor ends the session.
                if (MPopup05Upload != null)
                {
                    MPopup05Upload.ShowThisBinary(buffer, MMainFrame);
                    string text = MPopup05Upload.DoneThis();
                    if (!string.IsNullOrEmpty(text))
                    {
                        if (MPopup05Upload.IsLastDataFrame)
                        {
                            MPopup05Upload.CloseThis();
                            MPopup05Upload = null;
                        }
                        DeviceManager.Manager.Device.business_antisteel_command(text);
                    }
                }
            }
            else if (subFunction == 2 || subFunction == 3 || subFunction == 6)
            {
                if (MPopup05Download == null)
                {
                    // The download popup is created with the localized downloading caption and the
                    // car type, and it is reused while the field stays set.
                    MPopup05Download = new PopupDownloadFile(YTextMap.Get(YStrings.Diagniosis.DiagDownloading), this.CarType());
                }
                MPopup05Download.ShowThisBinary(buffer, MMainFrame);
                string text = MPopup05Download.DoneThis();
                if (!string.IsNullOrEmpty(text))
                {
                    if (MPopup05Download.IsLastDataFrame)
                    {
                        MPopup05Download.CloseThis();
                        MPopup05Download = null;
                    }
                    DeviceManager.Manager.Device.business_antisteel_command(text);
                    // OnSendFile is set after sending, so later sub-function 0 frames go into this
                    // popup while it is still held.
                    MStatus.OnSendFile = true;
                }
                else
                {
                    // An empty reply means the download cannot go on, so the popup is disposed and
                    // the session is closed.
                    MPopup05Download.CloseThis();
                    MPopup05Download = null;
                    this.PlanToClose();
                }
            }
            else if (subFunction == 4 || subFunction == 5 || subFunction == 7 || subFunction == 12 || subFunction == 13)
            {
                if (MPopup05Upload == null)
                {
                    // The upload popup is created with the localized uploading caption and the car
                    // type.
                    MPopup05Upload = new PopupUploadFile(YTextMap.Get(YStrings.Diagniosis.DiagUploading), this.CarType());
                }
                MPopup05Upload.ShowThisBinary(buffer, MMainFrame);
                string text = MPopup05Upload.DoneThis();
                if (!string.IsNullOrEmpty(text))
                {
                    if (MPopup05Upload.IsLastDataFrame)
                    {
                        MPopup05Upload.CloseThis();
                        MPopup05Upload = null;
                    }
                    DeviceManager.Manager.Device.business_antisteel_command(text);
                }
                else
                {
                    // An empty reply disposes the upload popup and ends the session.
                    MPopup05Upload.CloseThis();
                    MPopup05Upload = null;
                    this.PlanToClose();
                }
            }
            else if (subFunction == 0xFF)
            {
                // 0xFF shows the file error warning and closes; no popup field is cleared in this
                // branch.
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Diagniosis.DiagFileError));
                this.PlanToClose();
            }
        }

        public override void On_710960_06(byte[] buffer)
        {
            MCurrentCommand = 6;
            // CloseAll nulls MPopup06 first, so a new popup is built for each 06 frame.
            ClosePopup(CloseAll, false);
            if (MPopup06 == null)
            {
                MPopup06 = new Popup_06();
            }
            MPopup06.ShowThisBinary(buffer, MMainFrame);
            string text = MPopup06.DoneThis();
            // As with 01, only a null reply is held back.
            if (text != null)
            {
                DeviceManager.Manager.Device.business_antisteel_command(text);
            }
        }

        public override void On_710960_07(byte[] buffer)
        {
            MCurrentCommand = 7;
            ClosePopup(CloseAll, false);
            if (MPopup07 == null)
            {
                MPopup07 = new Popup_07();
            }
            MPopup07.ShowThisBinary(buffer, MMainFrame);
            string text = MPopup07.DoneThis();
            // Both null and empty replies are held back here.
            if (!string.IsNullOrEmpty(text))
            {
                DeviceManager.Manager.Device.business_antisteel_command(text);
            }
        }

        public override void On_710960_08(byte[] buffer)
        {
        }
        /// <summary>
        /// 码值传输
        /// </summary>
        /// <param name="buffer"></param>
        public override void On_710960_09(byte[] buffer)
        {
            MCurrentCommand = 9;
            // turn true closes every popup except the 09 one, so an open 09 popup survives until
            // the sub-function says otherwise.
            ClosePopup(Close09, true);
            int subFunction = CCDPRefDll.popup.Popup_09.GetSubFunction(buffer);
            if (subFunction == 0)
            {
                // Sub-function 0 replaces any 09 popup with a fresh one, SetMain gives it this
                // object, and then the buffer is shown.
                ClosePopup(Close09);
                MPopup09 = new Popup_09(false);
                MPopup09.SetMain(this);
                MPopup09.ShowThisBinary(buffer, MMainFrame);
            }
            else if (subFunction == 1)
            {
                // Sub-function 1 reuses the current 09 popup, or creates one if none is held, and
                // feeds it the buffer.
                if (MPopup09 == null)
                {
                    MPopup09 = new Popup_09(false);
                }
                MPopup09.SetMain(this);
                MPopup09.ShowThisBinary(buffer, MMainFrame);
            }
            else if (subFunction == 0xFF)
            {
                // 0xFF only disposes the 09 popup.
                ClosePopup(Close09);
            }
            // reset_timeout runs for every sub-function, unknown values included, and this handler
            // sends no business_antisteel_command.
            DeviceManager.Manager.Device.reset_timeout();
        }
        /// <summary>
        /// 进度的传输
        /// </summary>
        /// <param name="buffer"></param>
        public override void On_710960_0A(byte[] buffer)
        {
            MCurrentCommand = 10;
            // Every popup except 0A is closed, so repeated 0A frames update one popup.
            ClosePopup(Close0A, true);
            if (MPopup0A == null)
            {
                MPopup0A = new Popup_0A(false);
            }
            MPopup0A.ShowThisBinary(buffer, MMainFrame);
            DeviceManager.Manager.Device.reset_timeout();
            // The popup's DoneThis result goes to ShowCommandTips and is not sent to the device.
            ShowCommandTips(MPopup0A.DoneThis());
        }

        public override void On_710960_0B(byte[] buffer)
        {
        }
        /// <summary>
        /// 匹配反馈
        /// </summary>
        /// <param name="buffer"></param>
        public override void On_710960_0C(byte[] buffer)
        {
            MCurrentCommand = 12;
            // CloseAll has just nulled MPopup0C, so the block below always runs: a new popup is
            // shown and any non-null reply is sent.
            ClosePopup(CloseAll, false);
            if (MPopup0C == null)
            {
                MPopup0C = new Popup_0C(false);
                MPopup0C.ShowThisBinary(buffer, MMainFrame);
                string text = MPopup0C.DoneThis();
                if (text != null)
                {
                    DeviceManager.Manager.Device.business_antisteel_command(text);
                }
            }
        }

        public override void On_710960_0D(byte[] buffer)
        {
            MCurrentCommand = 13;
            // CloseAll nulls MPopup0D, so each 0D frame builds a new popup before showing the
            // buffer.
            ClosePopup(CloseAll, false);
            if (MPopup0D == null)
            {
                MPopup0D = new Popup_0D();
            }
            MPopup0D.ShowThisBinary(buffer, MMainFrame);
            string text = MPopup0D.DoneThis();
            if (text != null)
            {
                DeviceManager.Manager.Device.business_antisteel_command(text);
            }
        }

        public override void On_710960_0E(byte[] buffer)
        {
            MCurrentCommand = 14;
            // The pattern is the same as 0D: a fresh popup, and a reply sent unless it is null.
            ClosePopup(CloseAll, false);
            if (MPopup0E == null)
            {
                MPopup0E = new Popup_0E();
            }
            MPopup0E.ShowThisBinary(buffer, MMainFrame);
            string text = MPopup0E.DoneThis();
            if (text != null)
            {
                DeviceManager.Manager.Device.business_antisteel_command(text);
            }
        }

        public override void On_710960_0F(byte[] buffer)
        {
            // Popups are closed only when 0F follows another command, so consecutive 0F frames
            // keep the same MPopup0F.
            if (MCurrentCommand != 15)
            {
                ClosePopup(CloseAll);
            }
            MCurrentCommand = 15;
            // On the first 0F frame the popup is created, "00" is sent and the buffer is shown,
            // and the handler returns without reading a reply.
            if (MPopup0F == null)
            {
                MPopup0F = new Popup_0F(false);
                DeviceManager.Manager.Device.business_antisteel_command("00");
                MPopup0F.ShowThisBinary(buffer, MMainFrame);
                return;
            }
            // On later frames the pending reply is read before the new buffer is applied. For
            // example, when DoneThis is empty, Refresh loads this buffer and DoneThis is read
            // again; if it is still empty, "00" is sent so every 0F frame after the first gets
            // exactly one reply.
            string text = MPopup0F.DoneThis();
            if (!string.IsNullOrEmpty(text))
            {
                DeviceManager.Manager.Device.business_antisteel_command(text);
            }
            else
            {
                MPopup0F.Refresh(buffer);
                text = MPopup0F.DoneThis();
                if (!string.IsNullOrEmpty(text))
                {
                    DeviceManager.Manager.Device.business_antisteel_command(text);
                }
                else
                {
                    DeviceManager.Manager.Device.business_antisteel_command("00");
                }
            }
        }

        public override void On_710960_10(byte[] buffer)
        {
            // Frame 10 is stored as 16, and every popup, MPopup10 included, is disposed before the
            // buffer is shown.
            MCurrentCommand = 16;
            ClosePopup(CloseAll);
            if (MPopup10 == null)
            {
                MPopup10 = new Popup_10_1(false);
            }
            MPopup10.ShowThisBinary(buffer, MMainFrame);
            string text = MPopup10.DoneThis();
            if (!string.IsNullOrEmpty(text))
            {
                DeviceManager.Manager.Device.business_antisteel_command(text);
            }
        }

        // ***********************

        //  Method.Protected

        /// <summary>
        /// 关闭弹框,what类型,bool如果打开则关闭之前的弹框
        /// </summary>
        /// <param name="what"></param>
        protected void ClosePopup(int what, bool turn = false)
        {
            // With turn true, what names the popup to keep: each id in closeIds other than what is
            // closed through a call with turn false. Passing CloseAll there closes them all, since
            // 0 is not in the list.
            if (turn)
            {
                int[] closeIds = new int[] { Close01, Close02, Close05U, Close05D, Close06, Close07, Close09, Close0A, Close0C, Close0D, Close0E, Close0F, Close10 };
                foreach (int val in closeIds)
                {
                    if (what != val)
                    {
                        ClosePopup(val, false);
                    }
                }
                return;
            }
            // With turn false, what is either CloseAll, which matches every block below, or one
            // id, which matches a single block; a value that matches no id closes nothing.
            if (what == CloseAll || what == Close01)
            {
                if (MPopup01 != null)
                {
                    // A popup is disposed before its field is nulled, so the next handler for that
                    // frame creates a new one.
                    MPopup01.Close();
                    MPopup01 = null;
                }
            }
            if (what == CloseAll || what == Close02)
            {
                if (MPopup02 != null)
                {
                    MPopup02.Close();
                    MPopup02 = null;
                }
            }
            if (what == CloseAll || what == Close05U)
            {
                if (MPopup05Upload != null)
                {
                    // The transfer popups, and MPopup10 below, are disposed through CloseThis,
                    // while the other popups use Close.
                    MPopup05Upload.CloseThis();
                    MPopup05Upload = null;
                }
            }
            if (what == CloseAll || what == Close05D)
            {
                if (MPopup05Download != null)
                {
                    MPopup05Download.CloseThis();
                    MPopup05Download = null;
                }
            }
            if (what == CloseAll || what == Close06)
            {
                if (MPopup06 != null)
                {
                    MPopup06.Close();
                    MPopup06 = null;
                }
            }
            if (what == CloseAll || what == Close07)
            {
                if (MPopup07 != null)
                {
                    MPopup07.Close();
                    MPopup07 = null;
                }
            }
            if (what == CloseAll || what == Close09)
            {
                if (MPopup09 != null)
                {
                    MPopup09.Close();
                    MPopup09 = null;
                }
            }
            if (what == CloseAll || what == Close0A)
            {
                if (MPopup0A != null)
                {
                    MPopup0A.Close();
                    MPopup0A = null;
                }
            }
            if (what == CloseAll || what == Close0C)
            {
                if (MPopup0C != null)
                {
                    MPopup0C.Close();
                    MPopup0C = null;
                }
            }
            if (what == CloseAll || what == Close0D)
            {
                if (MPopup0D != null)
                {
                    MPopup0D.Close();
                    MPopup0D = null;
                }
            }
            if (what == CloseAll || what == Close0E)
            {
                if (MPopup0E != null)
                {
                    MPopup0E.Close();
                    MPopup0E = null;
                }
            }
            if (what == CloseAll || what == Close0F)
            {
                if (MPopup0F != null)
                {
                    MPopup0F.Close();
                    MPopup0F = null;
                }
            }
            if (what == CloseAll || what == Close10)
            {
                if (MPopup10 != null)
                {
                    MPopup10.CloseThis();
                    MPopup10 = null;
                }
            }
        }
    }
}
