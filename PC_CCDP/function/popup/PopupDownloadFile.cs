/*
 * Drives a device-initiated file selection through a Popup_05Download instance and reacts to
 * device notifications on its behalf. A nested listener registered with the shared ListenerManager
 * forwards each notification to ResponseNotify. InnerResponseNotify maps the command to showing or
 * closing a progress window, showing a message box, or asking the user for a file to open. The
 * listener is registered on construction, removed by CloseThis and registered again by
 * ShowThisBinary, so CloseThis is what stops notifications from reaching this instance. DoneThis
 * reads the reply from the wrapped popup.
 */
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.popup;
using PC_CCDP.layer;
using System;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.function.popup {
    public class PopupDownloadFile : IPopup {
        /// <summary>
        /// Wrapped popup that parses the content and supplies the progress, message, dialog and
        /// reply data each notification handler reads.
        /// </summary>
        private Popup_05Download mPop;
        /// <summary>
        /// Progress window, created by the first progress notification and null again after
        /// CloseProgressbar.
        /// </summary>
        private Popup_0B_Progress _mProgress;

        private CCDPDeviceRefDll.IListener _mListener;

        public PopupDownloadFile(string title, string relativePath) {
            if (null == _mListener) {
                _mListener = new Notify05Listener(this);
                CCDPDeviceRefDll.ListenerManager.manager().AddListener(_mListener);
            }
            mPop = new Popup_05Download(title, relativePath);

        }
        public void Initialize() {

        }
        public bool IsLastDataFrame { get; private set; }
        public void ShowThisHex(string hexData, Control parent) {
            byte[] bytes = CCDPRefDll.PC_CCDP.tools.YTool.YHex.HexToBytes(hexData);
            ShowThisBinary(bytes, parent);


        }
        public void ShowThisBinary(byte[] data, Control parent) {
            // Registers again only when CloseThis has cleared the listener, so a reused instance
            // still gets notifications without a second listener being added.
            if (null == _mListener) {
                _mListener = new Notify05Listener(this);
                CCDPDeviceRefDll.ListenerManager.manager().AddListener(_mListener);
            }
            mPop.ReadHexContent(data, parent);

        }
        public string DoneThis() {
            return mPop.GetReply();
        }
        public void CloseThis() {
            // The null check lets CloseThis run more than once, and the progress window is closed
            // whether or not a listener was registered.
            if (null != _mListener) {
                CCDPDeviceRefDll.ListenerManager.manager().RemoveListener(_mListener);
                _mListener = null;
            }
            CloseProgressbar();

        }

        /// <summary>
        /// Only the first call sets the title and file counter; later calls just update the value
        /// and re-centre the same window, so a new title or file index takes effect only after
        /// CloseProgressbar.
        /// </summary>
        public void ShowProgressbar(int current, int max, Control parent, string sTitle, int fileIndex, int fileCount) {
            if (_mProgress == null) {
                _mProgress = new Popup_0B_Progress(sTitle, fileIndex, fileCount);
            }
            _mProgress.SetProgressValue(current, max);
            _mProgress.ShowThis(parent);
        }

        private void CloseProgressbar() {
            // Clearing the field lets the next progress notification build a fresh window.
            if (_mProgress != null) {
                _mProgress.Close();
                _mProgress = null;
            }
        }

        private delegate void DelegateResponseNotify(int cmd, bool status, string content);
        private void InnerResponseNotify(int cmd, bool status, string content)
        {
            // Commands are matched in turn and each handled branch returns; any other command is
            // ignored, and status and content are never read.
            if (cmd == NotifyCmd.POP05Notify)
            {
                // Progress values and the parent control come from the wrapped popup, not from the
                // notification itself.
                Popup_05Download.ProgressInfo progress = this.mPop.GetProgressInfo();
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
                // Any open selection box is closed before the file dialog appears.
                YSelectMessageBox.CloseDialog();
                Popup_05Download.FileDialogInfo fileInfo = this.mPop.GetFileDialogInfo();
                string initialDirectory = fileInfo.InitialDirectory;
                // Rewrites known resource-folder segments of the suggested directory into local
                // folders, then turns '/' into '\' and folds doubled backslashes. The ATmatch
                // rewrite ends in a backslash, so a following separator gives two, which the last
                // Replace folds to one; that Replace is a single pass, so four backslashes in a
                // row become two.
                initialDirectory = initialDirectory.Replace("\\WebResource\\aliyun\\devfile\\fromdev\\ATmatch", "\\UserData\\");
                initialDirectory = initialDirectory.Replace("\\WebResource\\aliyun\\devfile\\fromdev\\spfun", "\\spfun\\");
                initialDirectory = initialDirectory.Replace("\\WebResource\\aliyun\\devfile\\ic", "\\UserData\\IC");
                initialDirectory = initialDirectory.Replace("\\WebResource\\aliyun\\devfile\\isn", "\\UserData\\ISN");
                initialDirectory = initialDirectory.Replace("/", "\\");
                initialDirectory = initialDirectory.Replace("\\\\", "\\");
                // The dialog object only carries the three values; its InitialDirectory, FileName
                // and Filter are copied into the FileDialogInfo passed to YOpenFileDialog.
                OpenFileDialog dialog = new OpenFileDialog
                {
                    InitialDirectory = initialDirectory,
                    FileName = fileInfo.FileName,
                    Filter = fileInfo.Filter,
                    ValidateNames = false,
                    FilterIndex = 0
                };
                string fullname = YOpenFileDialog.GetOpenFileDialog(new YOpenFileDialog.FileDialogInfo
                {
                    InitialDirectory = dialog.InitialDirectory,
                    FileName = dialog.FileName,
                    Filter = dialog.Filter
                });
                // An empty result sets selection 0 and any non-empty path sets 1; the path, even
                // if empty, is stored either way.
                int selection = 0;
                if (fullname.Length <= 0)
                {
                    selection = 0;
                }
                else
                {
                    selection = 1;
                }
                this.mPop.SetDiagSel(selection);
                this.mPop.SetDiagFile(fullname);
                // The device is resumed only after the selection and file name are stored in the
                // wrapped popup.
                DeviceManager.Manager.Device.resume_resent();
            }
        }
        
        private class Notify05Listener : CCDPDeviceRefDll.IListener {

            private readonly PopupDownloadFile _mFrame;
            public Notify05Listener(PopupDownloadFile frame) {
                _mFrame = frame;
            }

            public override void process_notify(int cmd, bool status, string content) {
                _mFrame.ResponseNotify(cmd, status, content);
            }

        }

        /// <summary>
        /// Calls InnerResponseNotify directly, so handlers run on whatever thread the listener
        /// manager uses.
        /// </summary>
        public void ResponseNotify(int cmd, bool status, string content) {
            InnerResponseNotify(cmd, status, content);
        }
    }
}
