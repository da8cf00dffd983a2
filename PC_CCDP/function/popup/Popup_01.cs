/*
 * Turns popup bytes into a modal dialog. The bytes go through the library's Popup_01 parser to get
 * message text, text ids and button definitions. The text is HTML-encoded and shown in a
 * WebBrowser, the buttons are built into panelBtns, and ShowDialog blocks. When the page finishes
 * loading, the form's height is set to fit the content, capped at 420. Clicking a button either
 * opens a web page or stores its Tag as the reply and closes the form. DoneThis then returns that
 * reply.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace PC_CCDP.function.popup
{
    public partial class Popup_01 : Form, CCDPRefDll.popup.IPopup
    {
        /// <summary>
        /// Passed through to ReadHexContent to pick how the bytes are read.
        /// </summary>
        private readonly bool _mAsIc;

        /// <summary>
        /// Stays null unless a button other than the web-link one is clicked.
        /// </summary>
        private string _mReply;

        private string _mText;

        public Popup_01(bool asIc)
        {
            _mAsIc = asIc;
            InitializeComponent();
            ControlBox = false;

            // Scroll bars are turned back on only when the content exceeds the 420 height cap.
            webBrowser1.ScrollBarsEnabled = false;
            webBrowser1.DocumentCompleted += OnDocumentCompleted;
        }

        public void Initialize()
        {
        }

        public void ShowThisHex(string hexData, Control parent)
        {
            var bytes = YHex.HexToBytes(hexData);
            ShowThisBinary(bytes, parent);
        }

        public void ShowThisBinary(byte[] data, Control parent)
        {
            CCDPRefDll.popup.Popup_01 tmp = new CCDPRefDll.popup.Popup_01();
            tmp.ReadHexContent(data, _mAsIc);
            _mText = tmp.getTextContent();

            // Encoding comes first so that the line-break tags added afterwards are not escaped,
            // and any markup in the message shows as plain text.
            var htmlContent = WebHelper.ReplaceLineToBr(WebUtility.HtmlEncode(_mText));
            ShowContent(htmlContent);

            var textIds = tmp.getTextIds();
            var controlKeyAndContent = tmp.getControls();
            PopupHelper.ShowButtons(panelBtns, textIds, controlKeyAndContent, OnButtonClicked);

            // Blocks until OnButtonClicked closes the form.
            ShowDialog(parent);
        }

        private void ShowContent(string content)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div style='width: 100%'>");
            sb.Append("<p style='padding: 8px; text-align=left; line-height: 22px; font-family: Consolas;'>");
            sb.Append(content);
            sb.Append("</p>");
            sb.Append("</div>");

            // Setting DocumentText loads the page asynchronously. The resize happens later, in
            // OnDocumentCompleted.
            webBrowser1.DocumentText = sb.ToString();
            webBrowser1.Focus();
        }

        private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Skips completion events that fire before the whole document is ready.
            if (webBrowser1.ReadyState != WebBrowserReadyState.Complete) return;

            if (webBrowser1.Document == null) return;
            if (webBrowser1.Document.Body == null) return;

            var height = webBrowser1.Document.Body.ScrollRectangle.Height;
            if (height != webBrowser1.Height)
            {
                // For example, if the browser is 95 px high and the content is 150 px, the form
                // grows by 55 px. If the content is 500 px, the form is fixed at 420 px and
                // scrolls instead.
                if (height > 420)
                {
                    Height = 420;
                    webBrowser1.ScrollBarsEnabled = true;
                }
                else
                {
                    Height += height - webBrowser1.Height;
                }
            }
        }

        public string DoneThis()
        {
            return _mReply;
        }

        public string GetText()
        {
            return _mText;
        }

        private void OnButtonClicked(object sender, EventArgs e)
        {
            Button button = (Button) sender;
            // A button named FFFFFFFF is a link. It opens the URL held in its Tag and leaves the
            // dialog open.
            if (YString.Compare(button.Name, "FFFFFFFF", true))
            {
                WebHelper.ShowWeb(button.Tag.ToString());
            }
            else
            {
                _mReply = button.Tag.ToString();
                Close();
                Dispose();
            }
        }
    }
}
