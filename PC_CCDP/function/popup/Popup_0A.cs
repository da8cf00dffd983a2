/*
 * Shows a popup's title in a non-modal window. The bytes are parsed by the library's Popup_0A, and
 * GetTitle becomes both the label text and the reply that DoneThis returns. The form's height
 * follows the label's OnSizeAdjust events. The window is shown only once, then centered over the
 * parent's Location on every call.
 */
using System.Windows.Forms;
using ValtaNo;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace PC_CCDP.function.popup
{
    public partial class Popup_0A : Form, CCDPRefDll.popup.IPopup
    {
        private readonly bool _mAsIc;

        private string _mReply;

        /// <summary>
        /// Last known label height, used to turn each resize event into a height change.
        /// </summary>
        private int _mHeight;

        private CCDPRefDll.popup.Popup_0A m_pop;

        public Popup_0A(bool asIc)
        {
            _mAsIc = asIc;
            InitializeComponent();
            ControlBox = false;
            labelText.OnSizeAdjust += AdjustSize;
            _mHeight = labelText.Height;
        }

        public void Initialize()
        {
        }

        private void AdjustSize(object item, int height)
        {
            // For example, when the label grows from 29 to 45, the form grows by 16.
            Height += height - _mHeight;
            _mHeight = height;
        }

        public void ShowThisHex(string hexData, Control parent)
        {
            var bytes = YHex.HexToBytes(hexData);
            ShowThisBinary(bytes, parent);
        }

        public void ShowThisBinary(byte[] data, Control parent)
        {
            m_pop = new CCDPRefDll.popup.Popup_0A();
            m_pop.ReadHexContent(data, _mAsIc);
            _mReply = m_pop.GetTitle();

            labelText.MainText = _mReply;

            // Calling this again on an open window only updates the text and recenters it.
            if (!Visible)
                Show(parent);

            // For example, a parent at X 100 with width 800 and a popup 430 wide gives x = 100 +
            // 185 = 285.
            var x = parent.Location.X + (parent.Width - Width) / 2;
            var y = parent.Location.Y + (parent.Height - Height) / 2;
            Location = new System.Drawing.Point(x, y);
        }

        public string DoneThis()
        {
            return _mReply;
        }
    }
}
