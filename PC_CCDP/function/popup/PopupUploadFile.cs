/*
 * Handles a device-initiated file save by wrapping a Popup_05Upload and turning device
 * notifications into progress, message-box or save-dialog actions. A nested Notify05Listener
 * registered with the shared ListenerManager passes each notification through ResponseNotify to
 * InnerResponseNotify. ShowThisHex and ShowThisBinary record the parent control and hand the bytes
 * to the wrapped popup, and DoneThis returns its reply. CloseThis unregisters the listener and
 * closes any progress window; a later ShowThisBinary registers a new listener.
 */
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.popup;
using PC_CCDP.layer;
using System.Windows.Forms;
using System;

namespace PC_CCDP.function.popup {
    public class PopupUploadFile : IPopup {
        /// <summary>
        /// Wrapped popup that parses the content and supplies the progress, message, dialog and
        /// reply data read by the handlers.
        /// </summary>
        private Popup_05Upload mPop;
        /// <summary>
        /// Progress window, created by the first progress notification and null again after
        /// CloseProgressbar.
        /// </summary>
        private Popup_0B_Progress _mProgress;

        protected delegate void DeleHandleMessage(int what, params object[] param);

        private CCDPDeviceRefDll.IListener _mListener;
        /// <summary>
        /// Parent from the last Show call; null until ShowThisHex or ShowThisBinary runs.
        /// </summary>
        private Control mParent;

        public PopupUploadFile(string title, string relativePath) {
            if (null == _mListener) {
                _mListener = new Notify05Listener(this);
                CCDPDeviceRefDll.ListenerManager.manager().AddListener(_mListener);
            }
            mPop = new Popup_05Upload(title, relativePath);
            mParent = null;
        }
        public void Initialize() {

        }
        public bool IsLastDataFrame { get; private set; }
        public void ShowThisHex(string hexData, Control parent) {
            byte[] bytes = CCDPRefDll.PC_CCDP.tools.YTool.YHex.HexToBytes(hexData);
            mParent = parent;
            ShowThisBinary(bytes, parent);


        }
        public void ShowThisBinary(byte[] data, Control parent) {
            // Registers again only after CloseThis has cleared the listener, so reuse does not add
            // a duplicate.
            if (null == _mListener) {
                _mListener = new Notify05Listener(this);
                CCDPDeviceRefDll.ListenerManager.manager().AddListener(_mListener);
            }
            mParent = parent;
            mPop.ReadHexContent(data, parent);

        }
        public string DoneThis() {
            return mPop.GetReply();
        }
        public void CloseThis() {
            // The null check makes repeated CloseThis calls harmless, and the progress window is
            // closed either way.
            if (null != _mListener) {
                CCDPDeviceRefDll.ListenerManager.manager().RemoveListener(_mListener);
                _mListener = null;
            }
            CloseProgressbar();

        }

        /// <summary>
        /// Only the first call sets the title and file counter; later calls update the value and
        /// re-centre the existing window until CloseProgressbar clears it.
        /// </summary>
        public void ShowProgressbar(int current, int max, Control parent, string sTitle, int fileIndex, int fileCount) {
            if (_mProgress == null) {
                _mProgress = new Popup_0B_Progress(sTitle, fileIndex, fileCount);
            }
            _mProgress.SetProgressValue(current, max);
            _mProgress.ShowThis(parent);
        }

        private void CloseProgressbar() {
            if (_mProgress != null) {
                // Clearing the field lets the next progress notification build a fresh window.
                _mProgress.Close();
                _mProgress = null;
            }
        }

        private delegate void DelegateResponseNotify(int cmd, bool status, string content);
        private void InnerResponseNotify(int cmd, bool status, string content)
        {
            // Commands are matched in turn and each handled branch returns; other commands are
            // ignored, and status and content are not read.
            if (cmd == NotifyCmd.POP05Notify)
            {
                // Progress values and the parent come from the wrapped popup, not from the
                // notification.
                Popup_05Upload.ProgressInfo progress = this.mPop.GetProgressInfo();
                this.ShowProgressbar(progress.current, progress.max, progress.parent, progress.sTitle, progress.fileIndex, progress.fileCount);
                return;
            }
            if (cmd == NotifyCmd.POP05Notify2)
            {
                this.CloseProgressbar();
                return;
            }
            if (cmd == NotifyCmd.POP05Notify3)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Diagniosis.DiagDataErr), null);
                return;
            }
            if (cmd == NotifyCmd.POP05Notify4)
            {
                YMessageBox.ShowWarn(this.mPop.GetErrMsg(), null);
                return;
            }
            if (cmd == NotifyCmd.POP05Notify5)
            {
                YMessageBox.ShowInformation(this.mPop.GetShowInfo(), null);
                return;
            }
            if (cmd == NotifyCmd.POP05Notify6)
            {
                // Any open selection box is closed before the save dialog appears.
                YSelectMessageBox.CloseDialog();
                Popup_05Upload.FileDialogInfo info = this.mPop.GetFileDialogInfo();
                string initialDirectory = info.InitialDirectory;
                // Only the resource-folder segments are rewritten here; unlike the open-file path,
                // forward slashes and doubled backslashes are left as they are.
                initialDirectory = initialDirectory.Replace("\\WebResource\\aliyun\\devfile\\fromdev\\ATmatch", "\\UserData\\");
                initialDirectory = initialDirectory.Replace("\\WebResource\\aliyun\\devfile\\fromdev\\spfun", "\\spfun\\");
                initialDirectory = initialDirectory.Replace("\\WebResource\\aliyun\\devfile\\ic", "\\UserData\\IC");
                initialDirectory = initialDirectory.Replace("\\WebResource\\aliyun\\devfile\\isn", "\\UserData\\ISN");
                string fullName = YOpenFileDialog.GetSaveFileDialog(new YOpenFileDialog.FileDialogInfo
                {
                    InitialDirectory = initialDirectory,
                    FileName = info.FileName,
                    Filter = info.Filter
                });
                // A chosen path sets selection 1 and an empty result sets 7, not the 0 used when
                // an open dialog returns nothing.
                if (fullName.Length > 0)
                {
                    this.mPop.SetDiagSel(1);
                }
                else
                {
                    this.mPop.SetDiagSel(7);
                }
                // The path, possibly empty, is stored before the device is resumed, so the device
                // continues only after the popup holds the answer.
                this.mPop.SetDiagFile(fullName);
                DeviceManager.Manager.Device.resume_resent();
            }
        }

        private void InnerInvokeMessage(int what, params object[] param) {

            Popup_05Upload.FileDialogInfo info = mPop.GetFileDialogInfo();
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.InitialDirectory = info.InitialDirectory;
            fileDialog.FileName = info.FileName;
            fileDialog.Filter = info.Filter;

            try {
            } catch (Exception) {
            }

        }

        private void OnInvokeMessage(int what, params object[] param) {
            InnerInvokeMessage(what, param);
        }

        /// <summary>
        /// Calls InnerResponseNotify directly, so handlers run on the listener manager's calling
        /// thread.
        /// </summary>
        public void ResponseNotify(int cmd, bool status, string content) {
            InnerResponseNotify(cmd, status, content);
        }

        /// <summary>
        /// Adapter that lets the shared ListenerManager reach this instance through process_notify.
        /// </summary>
        private class Notify05Listener : CCDPDeviceRefDll.IListener {

            private readonly PopupUploadFile _mFrame;
            public Notify05Listener(PopupUploadFile frame) {
                _mFrame = frame;
            }

            public override void process_notify(int cmd, bool status, string content) {
                _mFrame.ResponseNotify(cmd, status, content);
            }
        }


    }
}
