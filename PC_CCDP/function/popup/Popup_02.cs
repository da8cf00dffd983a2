/*
 * Shows a modal dialog with a text prompt and one input field rendered in an embedded WebBrowser,
 * plus buttons built from device data. It returns the pressed button's tag followed by the typed
 * text as the reply. ShowThisBinary parses the bytes with the library Popup_02, writes generated
 * HTML into the browser and lays out the buttons through PopupHelper before blocking in
 * ShowDialog. The form reaches the page through the script functions setFromApp and getFromJs.
 * OnDocumentCompleted sizes the form to the page, and OnButtonClicked builds _mReply and closes
 * the form.
 */
using System.Windows.Forms;
using System.Text;
using CCDPRefDll.popup;
using PC_CCDP.function.popup.helper;
using CCDPRefDll.PC_CCDP.log;
using System;
using System.Runtime.InteropServices;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace PC_CCDP.function.popup {
    [ComVisible(true)]
    public partial class Popup_02 : Form, IPopup {
        /// <summary>
        /// Set only when a button other than the web and import ones closes the form; null if
        /// DoneThis runs before that.
        /// </summary>
        private string _mReply;

        public Popup_02() {
            InitializeComponent();
            ControlBox = false;
            // Scroll bars start off and are turned on only when the page exceeds the height cap in
            // OnDocumentCompleted.
            this.webBrowser1.ScrollBarsEnabled = false;
            webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnDocumentCompleted);
        }
        public void Initialize() {

        }
        public void ShowThisHex(string hexData, Control parent) {
            byte[] bytes = CCDPRefDll.PC_CCDP.tools.YTool.YHex.HexToBytes(hexData);
            ShowThisBinary(bytes, parent);


        }
        public void ShowThisBinary(byte[] data, Control parent) {
            // The library popup only parses the data; this form does all display.
            var pop = new CCDPRefDll.popup.Popup_02();
            pop.ReadHexContent(data);
            var title = pop.getTextContent();
            ShowContent(title);
            var ids = pop.getTextIds();
            var ctrls = pop.getControls();
            PopupHelper.ShowButtons(panelButtons, ids, ctrls, OnButtonClicked);

            // ShowDialog blocks until OnButtonClicked closes the form, so DoneThis is meaningful
            // only after this returns.
            ShowDialog(parent);


        }
        public string DoneThis() {
            return _mReply;
        }

        private void ShowContent(string title) {
            var sb = new StringBuilder();
            sb.Append("<html>");
            sb.Append("<head>");
            sb.Append("<script type='text/javascript'>");
            // Both script functions locate the field by the id inIsn, which must match the input
            // element written below.
            sb.Append(@"
                function getFromJs(){
                    var item = document.getElementById('inIsn');
                    return item.value;
                }
                function setFromApp(isn){
                    var item = document.getElementById('inIsn');
                    item.value = isn;
                }
            ");
            sb.Append("</script>");
            sb.Append("</head>");
            sb.Append("<body>");
            sb.Append("<div style='width: 100%; font-family: Consolas;'>");
            sb.Append("<table style='width:100%'>");
            sb.Append("<tbody>");
            sb.Append("<tr>");
            sb.Append("<td style='padding: 8px; width: 100%;'>");
            // The title is HTML-encoded so markup characters in device text are shown literally.
            sb.Append(System.Net.WebUtility.HtmlEncode(title));
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<td style='padding: 8px; width: 100%;'>");
            sb.Append("<input type='text' style='width: 100%; height: 27px;'"
            + "id='inIsn' value='' />");
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("</tbody>");
            sb.Append("</table>");
            sb.Append("</div>");
            sb.Append("</body>");
            sb.Append("</html>");
            // Setting DocumentText loads the page asynchronously and raises DocumentCompleted when
            // done, which triggers the resize.
            this.webBrowser1.DocumentText = sb.ToString();
            this.webBrowser1.Focus();
        }
        private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
            // These guards skip calls made before the page is fully loaded or has a body.
            if (webBrowser1.ReadyState != WebBrowserReadyState.Complete) {
                return;
            }
            if (webBrowser1.Document == null) {
                return;
            }
            if (webBrowser1.Document.Body == null) {
                return;
            }
            var height = webBrowser1.Document.Body.ScrollRectangle.Height;
            // The form grows by the gap between page and browser height: a 116 px browser showing
            // a 180 px page makes the form 64 px taller. A page over 420 px instead sets the whole
            // form to 420 px and enables scrolling.
            if (height != this.webBrowser1.Height) {
                if (height > 420) {
                    this.Height = 420;
                    this.webBrowser1.ScrollBarsEnabled = true;

                } else {
                    this.Height += height - this.webBrowser1.Height;
                }
            }


        }
        private void OnButtonClicked(object sender, EventArgs e) {
            Button btn = (Button)sender;
            // A button named FFFFFFFF opens its Tag as a web page and keeps the dialog open.
            if (YString.Compare(btn.Name, "FFFFFFFF", true)) {
                WebHelper.ShowWeb(btn.Tag.ToString());
                return;
            }
            var action = btn.Tag.ToString();
            // The import button puts a stored value into the field and keeps the dialog open; an
            // empty stored value does nothing, and script errors are only logged.
            if (YString.Compare(action, IsnStore.TagImport, true)) {
                var value = IsnStore.ReadIsn();
                if (!string.IsNullOrEmpty(value)) {
                    try {
                        if (webBrowser1.Document != null) {
                            object[] objects = { value };
                            webBrowser1.Document.InvokeScript("setFromApp", objects);
                        }
                    } catch (Exception ex) {
                        PCLogger.warn(ex.Message, null);
                    }
                }
                return;
            }



            // With no document or a failing script call, the text stays empty and the reply is the
            // action alone.
            var content = "";
            try {
                if (webBrowser1.Document != null) {
                    content = webBrowser1.Document.InvokeScript("getFromJs").ToString();
                }
            } catch (Exception ex) {
                PCLogger.warn(ex.Message, null);
            }

            // The reply is the tag plus the hex of the text's ASCII bytes as YHex.BytesToHex
            // formats them; non-ASCII characters become '?' first, and text "AB" contributes bytes
            // 0x41 and 0x42.
            _mReply = action + YHex.BytesToHex(Encoding.ASCII.GetBytes(content), 0);

            // _mReply is a plain field, so DoneThis still returns it after the form is disposed.
            Close();
            Dispose();
        }
    }
}
