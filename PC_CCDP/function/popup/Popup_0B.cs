/*
 * Wraps the library Popup_0B and relays its device notifications, adding a progress window, a copy
 * of the popup's read stream and a PIN entry dialog. The constructor registers a Notify0BListener
 * with the shared ListenerManager, and each notification reaches InnerResponseNotify through
 * ResponseNotify. DoneThis unregisters the listener and returns the popup's reply, and a later
 * ShowThisBinary registers a fresh listener. The progress window is closed only by the second
 * notification command, not when the reply is taken.
 */
using CCDPDeviceRefDll;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPRefDll.popup;
using PC_CCDP.function.hex;
using System.Windows.Forms;
using System.IO;

namespace PC_CCDP.function.popup {
    public class Popup_0B : IPopup {
        private CCDPDeviceRefDll.IListener _mListener;
        public CCDPRefDll.popup.Popup_0B m_pop;
        /// <summary>
        /// Buffer owned by this wrapper that receives a copy of the wrapped popup's read stream on
        /// the second notification; exposed through ReadStream.
        /// </summary>
        private readonly MemoryStream _mReadStream;
        private string _mReply;
        private Popup_0B_Progress _mProgress;

        public Popup_0B() {
            _mReadStream = new MemoryStream();
            m_pop = new CCDPRefDll.popup.Popup_0B();
            _mListener = new Notify0BListener(this);
            CCDPDeviceRefDll.ListenerManager.manager().AddListener(_mListener);
        }
        public void Initialize() {

        }
        public MemoryStream ReadStream {
            get {
                return _mReadStream;
            }
        }
        /// <summary>
        /// Passes the stream to the wrapped popup only; _mReadStream is not touched.
        /// </summary>
        public void SetStream(MemoryStream stream) {
            if (null != m_pop) {
                m_pop.SetStream(stream);
            }
        }
        public void ShowThisHex(string hexData, Control parent) {
            byte[] bytes = YHex.HexToBytes(hexData);
            ShowThisBinary(bytes, parent);


        }
        public void ShowThisBinary(byte[] data, Control parent) {
            // Registers again only after DoneThis has cleared the listener.
            if (null == _mListener) {
                _mListener = new Notify0BListener(this);
                CCDPDeviceRefDll.ListenerManager.manager().AddListener(_mListener);
            }
            m_pop.ReadHexContent(data, false,parent);

        }
        public string DoneThis() {
            // Taking the reply also stops notification handling for this instance.
            if (null != _mListener) {
                CCDPDeviceRefDll.ListenerManager.manager().RemoveListener(_mListener);
                _mListener = null;
            }
            _mReply = m_pop.GetReply();
            return _mReply;
        }

        /// <summary>
        /// The counter always shows 1 of 1, and the title is fixed by the first call until
        /// CloseProgressbar clears the window.
        /// </summary>
        public void ShowProgressbar(int current, int max, System.Windows.Forms.Control parent, string sTitle) {
            if (_mProgress == null) {
                _mProgress = new Popup_0B_Progress(sTitle, 1, 1);
            }
            _mProgress.SetProgressValue(current, max);
            _mProgress.ShowThis(parent);
        }

        private void CloseProgressbar() {
            if (_mProgress != null) {
                _mProgress.Close();
                _mProgress = null;
            }
        }

        private delegate void DelegateResponseNotify(int cmd, bool status, string content);
        private void InnerResponseNotify(int cmd, bool status, string content)
        {
            if (cmd == NotifyCmd.POP0BNotify)
            {
                CCDPRefDll.popup.Popup_0B.ProgressInfo progress = this.m_pop.GetProgressInfo();
                this.ShowProgressbar(progress.current, progress.max, progress.parent, progress.sTitle);
                return;
            }
            if (cmd == NotifyCmd.POP0BNotify2)
            {
                this.CloseProgressbar();
                if (this.m_pop != null)
                {
                    // Truncating first means the buffer holds only the popup's current read
                    // stream, not bytes left from an earlier transfer.
                    ReadStream.SetLength(0L);
                    CCDPRefDll.popup.StreamEngine.Copy(m_pop.ReadStream,ReadStream);
                }
                return;
            }
            if (cmd == NotifyCmd.POP0BNotify3)
            {
                // Passes the pin total from the shared PinManager to the wrapped popup.
                this.m_pop.SetPinTotal(PinManager.Pin.PinInfo.PinTotal);
                return;
            }
            if (cmd == NotifyCmd.POP0BNotify4)
            {
                // Builds a modal PIN dialog from the shared pin status and info, fills it with the
                // popup's status bytes and waits for the user.
                Pin pin = new Pin(PinManager.Pin.PinStatus)
                {
                    PinInformation = PinManager.Pin.PinInfo
                };
                byte[] pinValues = this.m_pop.GetvStatus();
                pin.SetPinValue(pinValues);
                pin.ShowDialog();
                // PinReply is read before Dispose; an answer of 1234 becomes "PIN:1234", stored
                // both here and in the wrapped popup.
                string pinReply = pin.PinReply;
                pin.Dispose();
                _mReply = "PIN:" + pinReply;
                this.m_pop.SetReply(_mReply);
            }
        }

        public void ResponseNotify(int cmd, bool status, string content) {
            InnerResponseNotify(cmd, status, content);
        }
        
        private class Notify0BListener : CCDPDeviceRefDll.IListener {

            private readonly Popup_0B _mFrame;
            public Notify0BListener(Popup_0B frame) {
                _mFrame = frame;
            }

            public override void process_notify(int cmd, bool status, string content) {
                _mFrame.ResponseNotify(cmd, status, content);
            }

        }
    }
}
