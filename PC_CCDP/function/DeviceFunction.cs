/*
 * Serves as a base form for device-driven diagnosis screens: it registers an InnerListener with
 * DeviceManager.Manager on construction and turns each device, error and important callback into a
 * BeginInvoke onto the form's thread. Device frames are parsed in InnerResponseDev and routed by
 * their mark1, mark2, flag and win bytes to one of the virtual On_ handlers. Error reports go to
 * On_Error, and important reports are turned into display text and passed to On_Important.
 * Subclasses override the empty handlers and string getters. The listener stays registered until
 * Shutdown runs or a stop-diagnose frame arrives; both paths null MListener, so removal happens
 * once.
 */
using System;
using System.Windows.Forms;
using CCDPDeviceRefDll;
using CCDPRefDll;
using CCDPRefDll.tools;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace PC_CCDP.function
{
    public class DeviceFunction : Form
    {
        /// <summary>
        /// Delegate types matching the three listener callbacks, so each can be queued with
        /// BeginInvoke and run later on the form's thread.
        /// </summary>
        private delegate void DelegateResponseDev(string hex);
        private delegate void DelegateResponseError(EBusinessError error, EBusinessStep step, string msg);
        private delegate void DelegateResponseImportant(EBusinessLevel level, EBusinessStep step, string msg);

        // ===============================================================

        protected Control MControl;
        /// <summary>
        /// Listener registered with DeviceManager. It is set to null once removed, which is how
        /// Shutdown and the stop-diagnose branch know removal has already happened.
        /// </summary>
        protected IListener MListener;

        /// <summary>
        /// Registration happens in the constructor, so a subclass starts receiving callbacks as
        /// soon as it is built, before InitializeDevice or any display. The manager keeps a
        /// reference to this form until the listener is removed.
        /// </summary>
        public DeviceFunction()
        {
            MControl = this;
            MListener = new InnerListener(this);
            DeviceManager.Manager.AddListener(MListener);
        }

        /// <summary>
        /// Adapter that forwards each listener callback to the owning form's private Response
        /// methods, which do the thread hop; it holds no state beyond the form reference.
        /// </summary>
        private class InnerListener : IListener
        {
            private readonly DeviceFunction _mFunction;

            public InnerListener(DeviceFunction function)
            {
                _mFunction = function;
            }

            public override void process_dev(string hex)
            {
                _mFunction.ResponseDev(hex);
            }

            public override void process_error(EBusinessError error, EBusinessStep step, string msg)
            {
                _mFunction.ResponseError(error, step, msg);
            }

            public override void process_important(EBusinessLevel level, EBusinessStep step, string msg)
            {
                _mFunction.ResponseImportant(level, step, msg);
            }
        }

        /// <summary>
        /// Empty hooks for subclasses; nothing in this class calls them.
        /// </summary>
        public virtual void InitializeDevice()
        {
        }

        public virtual void PlanToClose()
        {
        }

        /// <summary>
        /// Calling this again, or after a stop-diagnose frame already removed the listener, does
        /// nothing because MListener is then null.
        /// </summary>
        public virtual void Shutdown()
        {
            if (null != MListener)
            {
                DeviceManager.Manager.RemoveListener(MListener);
                MListener = null;
            }
        }

        /// <summary>
        /// These descriptive getters all return an empty string here; subclasses override them, and
        /// DownloadTipsEx reads CarType, Pub and Ecu through them.
        /// </summary>
        public virtual string UrlLinker()
        {
            return "";
        }

        public virtual string FunctionId()
        {
            return "";
        }

        public virtual string CarType()
        {
            return "";
        }

        public virtual string Address()
        {
            return "";
        }

        public virtual string Pub()
        {
            return "";
        }

        public virtual string Ecu()
        {
            return "";
        }

        public virtual string License()
        {
            return "";
        }

        public virtual string DevFile()
        {
            return "";
        }

        public virtual string ModuleName()
        {
            return "";
        }

        public virtual string Xml()
        {
            return "";
        }

        /// <summary>
        /// Returns silently once the form is disposed, since BeginInvoke on a disposed control
        /// throws. Otherwise it queues InnerResponseDev asynchronously on the form's thread, so the
        /// caller does not wait for the handler to finish.
        /// </summary>
        private void ResponseDev(string hex)
        {
            if (IsDisposed) return;

            var c = new DelegateResponseDev(InnerResponseDev);
            BeginInvoke(c, hex);
        }

        /// <summary>
        /// Frame handlers, empty by default. Each name spells its frame code in hex: mark1 81 and
        /// mark2 4 are 0x51 and 0x04, giving On_5104. InnerResponseDev does the routing.
        /// </summary>
        public virtual void On_5104_StartDiagnose(byte[] buffer)
        {
        }

        /// <summary>
        /// The buffer defaults to null, so a subclass can also invoke the stop handling without a
        /// frame.
        /// </summary>
        public virtual void On_1201_StopDiagnose(byte[] buffer = null)
        {
        }

        public virtual void On_710901_ConnectToOBD(byte[] buffer)
        {
        }

        /// <summary>
        /// One handler per win value from 0 to 16 of a 0x71 0x09 frame with flag 0x60. The suffix
        /// is win in hex, so win 10 reaches On_710960_0A and win 16 reaches On_710960_10.
        /// </summary>
        public virtual void On_710960_00(byte[] buffer)
        {
        }

        public virtual void On_710960_01(byte[] buffer)
        {
        }

        public virtual void On_710960_02(byte[] buffer)
        {
        }

        public virtual void On_710960_03(byte[] buffer)
        {
        }

        public virtual void On_710960_04(byte[] buffer)
        {
        }

        public virtual void On_710960_05(byte[] buffer)
        {
        }

        public virtual void On_710960_06(byte[] buffer)
        {
        }

        public virtual void On_710960_07(byte[] buffer)
        {
        }

        public virtual void On_710960_08(byte[] buffer)
        {
        }

        public virtual void On_710960_09(byte[] buffer)
        {
        }

        public virtual void On_710960_0A(byte[] buffer)
        {
        }

        public virtual void On_710960_0B(byte[] buffer)
        {
        }

        public virtual void On_710960_0C(byte[] buffer)
        {
        }

        public virtual void On_710960_0D(byte[] buffer)
        {
        }

        public virtual void On_710960_0E(byte[] buffer)
        {
        }

        public virtual void On_710960_0F(byte[] buffer)
        {
        }
        public virtual void On_710960_10(byte[] buffer)
        {
        }

        /// <summary>
        /// Empty hook; this class never calls it.
        /// </summary>
        public virtual void ShowCommandTips(string tips)
        {
        }

        /// <summary>
        /// Receives the text built by InnerResponseImportant. That text is empty for steps it does
        /// not map and for a non-positive voltage.
        /// </summary>
        public virtual void On_Important(EBusinessStep step, string msg)
        {
        }

        /// <summary>
        /// Receives errors from the device manager and also the Retry error raised by the BIOS
        /// check in InnerResponseImportant, in both cases on the form's thread.
        /// </summary>
        public virtual void On_Error(EBusinessError error, EBusinessStep step, string msg)
        {
        }

        /// <summary>
        /// Runs on the form's thread. It parses the hex frame and picks at most one handler by
        /// mark1 and mark2, then flag, then win. Unmatched combinations, and frames whose parsed
        /// length is not positive, are ignored.
        /// </summary>
        private void InnerResponseDev(string hex)
        {
            // Logs the full length but at most the first 1280 characters, so very long frames do
            // not flood the log.
            PCLogger.info("[DEV(" + hex.Length + ")]:" + hex.Substring(0, Math.Min(1280, hex.Length)));
            try
            {
                Device.DeviceFrameInfo frame = Device.GetDeviceFrameInfo(hex);
                // A non-positive length means no usable frame, so nothing is dispatched.
                if (frame.length > 0)
                {
                    var mark1 = frame.mark1;
                    var mark2 = frame.mark2;
                    var flag = frame.flag;
                    var win = frame.win;
                    var data = frame.buffer;
                    // Example: mark1 81 and mark2 4 are 0x51 0x04, which reaches
                    // On_5104_StartDiagnose.
                    if (81 == mark1 && 4 == mark2)
                    {
                        On_5104_StartDiagnose(data);
                    }
                    else if (18 == mark1 && 1 == mark2)
                    {
                        // The listener is removed before the stop handler runs, so no further
                        // device, error or important callbacks reach this form afterwards; a later
                        // Shutdown then finds MListener null.
                        if (null != MListener)
                        {
                            DeviceManager.Manager.RemoveListener(MListener);
                            MListener = null;
                        }
                        On_1201_StopDiagnose(data);
                    }
                    else if (113 == mark1 && 9 == mark2)
                    {
                        // For 0x71 0x09 frames, flag 1 calls a single handler and flag 96 (0x60)
                        // fans out by win. Any other flag value is dropped.
                        if (1 == flag)
                        {
                            On_710901_ConnectToOBD(data);
                        }
                        else if (96 == flag)
                        {
                            if (0 == win)
                            {
                                On_710960_00(data);
                            }
                            else if (1 == win)
                            {
                                On_710960_01(data);
                            }
                            else if (2 == win)
                            {
                                On_710960_02(data);
                            }
                            else if (3 == win)
                            {
                                On_710960_03(data);
                            }
                            else if (4 == win)
                            {
                                On_710960_04(data);
                            }
                            else if (5 == win)
                            {
                                On_710960_05(data);
                            }
                            else if (6 == win)
                            {
                                On_710960_06(data);
                            }
                            else if (7 == win)
                            {
                                On_710960_07(data);
                            }
                            else if (8 == win)
                            {
                                On_710960_08(data);
                            }
                            else if (9 == win)
                            {
                                On_710960_09(data);
                            }
                            else if (10 == win)
                            {
                                On_710960_0A(data);
                            }
                            else if (11 == win)
                            {
                                On_710960_0B(data);
                            }
                            else if (12 == win)
                            {
                                On_710960_0C(data);
                            }
                            else if (13 == win)
                            {
                                On_710960_0D(data);
                            }
                            else if (14 == win)
                            {
                                On_710960_0E(data);
                            }
                            else if (15 == win)
                            {
                                On_710960_0F(data);
                            }
                            else if (16 == win)
                            {
                                On_710960_10(data);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing or from a subclass handler is logged as stack trace
                // and source only. The frame is then dropped, and the form keeps receiving later
                // frames.
                PCLogger.warn(ex.StackTrace);
                PCLogger.warn(ex.Source);
            }
        }

        /// <summary>
        /// Uses the same disposed check and asynchronous hop as ResponseDev, here for error
        /// callbacks.
        /// </summary>
        private void ResponseError(EBusinessError error, EBusinessStep step, string msg)
        {
            if (IsDisposed) return;

            var c = new DelegateResponseError(InnerResponseError);
            BeginInvoke(c, error, step, msg);
        }

        private void InnerResponseError(EBusinessError error, EBusinessStep step, string msg)
        {
            On_Error(error, step, msg);
        }

        /// <summary>
        /// Public, unlike the other two Response methods, so code outside the listener can also
        /// push a status step; it returns as soon as the call is queued.
        /// </summary>
        public void ResponseImportant(EBusinessLevel level, EBusinessStep step, string msg)
        {
            if (IsDisposed) return;

            var c = new DelegateResponseImportant(InnerResponseImportant);
            BeginInvoke(c, level, step, msg);
        }

        /// <summary>
        /// Counts consecutive important reports on data steps whose parsed status has isBios equal
        /// to "1"; any other value resets it to 0.
        /// </summary>
        private int _mIsBiosCount;

        /// <summary>
        /// Maps a business step to display text and passes it to On_Important, except when the BIOS
        /// counter raises the retry error and returns early. Steps not listed leave the text empty.
        /// Only a few steps append msg; the others drop it.
        /// </summary>
        private void InnerResponseImportant(EBusinessLevel level, EBusinessStep step, string msg)
        {
            string show = "";
            // Data steps carry a status string, which Wifi.GetWifiStrength splits into the isBios
            // marker and two voltage byte strings.
            if (EBusinessStep.DataWds == step || EBusinessStep.DataBin == step)
            {
                WifiStrength strength = Wifi.GetWifiStrength(msg);
                string voltageH = strength.voltageH;
                string voltageL = strength.voltageL;
                if (YString.Compare(strength.isBios, "1", true))
                {
                    _mIsBiosCount++;
                    // Example: the first three reports with isBios "1" leave the count at 1, 2 and
                    // 3 and still show the voltage. The fourth makes it 4, resets it to 0, may
                    // raise the error and skips On_Important.
                    if (_mIsBiosCount > 3)
                    {
                        _mIsBiosCount = 0;
                        // The retry error is held back while mIsJumpingApp is set (it is set by
                        // DataJumpingApp and cleared by StartDiagnoseDone) or while mLocNotFound
                        // is set.
                        if (DeviceManager.Manager.mIsJumpingApp == false && DeviceManager.Manager.mLocNotFound == false)
                        {
                            // Called directly rather than through ResponseError, because this
                            // method already runs on the form's thread.
                            InnerResponseError(EBusinessError.Retry, EBusinessStep.DataBin,
                                YTextMap.Get(YStrings.Tips.Incorrect.DeviceStatusIncorret2));
                        }

                        return;
                    }
                }
                else
                {
                    _mIsBiosCount = 0;
                }

                // The two strings are parsed as decimal byte values, combined by ByteToInt16 and
                // divided by 1000. Example: a combined value of 12600 gives 12.6 and shows "12.6
                // v"; zero or a negative value leaves the text empty.
                byte hi = Convert.ToByte(voltageH);
                byte lo = Convert.ToByte(voltageL);
                float volts = YParser.ByteToInt16(new[] {hi, lo})/1000.0f;
                if (volts > 0)
                {
                    show = volts.ToString("F1") + " v";
                }
            }
            else if (EBusinessStep.TcpSecurityDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.TcpSecurityDoing);
            }
            else if (EBusinessStep.TcpSecurityDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.TcpSecurityDone);
            }
            else if (EBusinessStep.TcpDeviceDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.TcpDeviceDoing);
            }
            else if (EBusinessStep.TcpDeviceDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.TcpDeviceDone);
            }
            else if (EBusinessStep.LoginDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.LoginDoing);
            }
            else if (EBusinessStep.LoginDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.LoginDone);
            }
            else if (EBusinessStep.DeductDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.DeductDoing);
            }
            else if (EBusinessStep.DeductDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.DeductDone);
            }
            else if (EBusinessStep.StartFunDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.StartFunDoing);
            }
            else if (EBusinessStep.StartFunDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.StartFunDone);
            }
            else if (EBusinessStep.DownloadDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.DownloadDoing);
            }
            else if (EBusinessStep.DownloadDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.DownloadDone);
            }
            else if (EBusinessStep.DownloadProgress == step)
            {
                // The progress text in msg is appended exactly as it was received.
                show = YTextMap.Get(YStrings.Diagniosis.DownloadProgress) + msg;
            }
            else if (EBusinessStep.JumpProgramDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.StartProgramDone);
            }
            else if (EBusinessStep.DataJumpingApp == step)
            {
                // Marks the jump so the BIOS retry error is held back until StartDiagnoseDone
                // clears the flag.
                DeviceManager.Manager.mIsJumpingApp = true;
                show = YTextMap.Get(YStrings.Diagniosis.LoadProgram) + msg;
            }
            else if (EBusinessStep.DataNoLicense == step)
            {
                // The incoming msg is replaced with a fixed failure text in the cached language,
                // Chinese for LanguageChn and English otherwise, before it is appended.
                if (YCache.Cache.Language == Lang.LanguageChn)
                {
                    msg = "打开授权文件失败";
                }
                else
                {
                    msg = "open license file failed";
                }

                show = YTextMap.Get(YStrings.Diagniosis.LoadProgram) + msg;
            }
            else if (EBusinessStep.DataNoDev == step)
            {
                if (YCache.Cache.Language == Lang.LanguageChn)
                {
                    msg = "打开设备文件失败";
                }
                else
                {
                    msg = "open device file failed";
                }

                show = YTextMap.Get(YStrings.Diagniosis.LoadProgram) + msg;
            }
            else if (EBusinessStep.DataLoc == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.WaitForDirect);
            }
            else if (EBusinessStep.StartDiagnoseDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.StartDiagniosisDoing);
            }
            else if (EBusinessStep.StartDiagnoseDone == step)
            {
                // Clears the jump flag set by DataJumpingApp, which enables the BIOS retry error
                // again.
                DeviceManager.Manager.mIsJumpingApp = false;
                show = YTextMap.Get(YStrings.Diagniosis.StartDiagniosisDone);
            }
            else if (EBusinessStep.ConnectObdDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.ConnectObdDoing);
            }
            else if (EBusinessStep.ConnectObdDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.ConnectObdDone) + msg;
            }
            else if (EBusinessStep.DisconnectObdDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.DisconnectObdDoing);
            }
            else if (EBusinessStep.DisconnectObdDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.DisconnectObdDone);
            }
            else if (EBusinessStep.QuitDiagnoseDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.QuitDiagniosisDoing);
            }
            else if (EBusinessStep.QuitDiagnoseDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.QuitDiagniosisDone);
            }
            else if (EBusinessStep.StopDiagnoseDoing == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.StopDiagniosisDoing);
            }
            else if (EBusinessStep.StopDiagnoseDone == step)
            {
                show = YTextMap.Get(YStrings.Diagniosis.StopDiagniosisDone);
            }

            // Reached for every step except the early BIOS return; unmapped steps arrive here with
            // an empty string.
            On_Important(step, show);
        }

        /// <summary>
        /// Passes the subclass's CarType, Pub and Ecu values to DiagnosisResource; with the base
        /// getters all three are empty strings.
        /// </summary>
        public void DownloadTipsEx()
        {
            DiagnosisResource.MResource.SetResource(CarType(), Pub(), Ecu());
        }
    }
}
