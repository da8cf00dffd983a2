/*
 * Shows a modal dialog for a binary popup message that carries a title, rows of labelled editable
 * text fields and a set of buttons. ShowThisBinary parses the bytes into a
 * CCDPRefDll.popup.Popup_0D kept in m_pop, builds the buttons through PopupHelper, renders the
 * title and fields as generated HTML in the WebBrowser, then blocks in ShowDialog. When a button
 * is clicked, the field values are read back through the page's script. Buttons other than the
 * web, export and import ones store a hex reply in _mReply and close the dialog, and the caller
 * then reads that reply with DoneThis. The form height is first set from the row count and then
 * corrected once the page has laid out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Net;
using CCDPRefDll.popup;
using PC_CCDP.function.popup.helper;
using YHex = CCDPRefDll.PC_CCDP.tools.YTool.YHex;
using YString = CCDPRefDll.PC_CCDP.tools.YTool.YString;
using YList = CCDPRefDll.PC_CCDP.tools.YTool.YList;

namespace PC_CCDP.function.popup
{
    /// <summary>
    /// Popup body style.
    /// ------------------------------------------
    ///  title text
    /// 
    ///  name1       [           ]
    ///  name2       [           ]
    ///  name3       [           ]
    /// 
    ///  -------------------------  <-Line
    ///          [       ] [      ]
    /// </summary>
    [ComVisible(true)]
    public class Popup_0D : Form, IPopup
    {
        /// <summary>
        /// Reply handed back by DoneThis; it stays null until a reply button is clicked, because
        /// the web, export and import buttons return before setting it.
        /// </summary>
        String _mReply;

        /// <summary>
        /// Parsed message, kept after ShowThisBinary because OnButtonClicked reads its items and
        /// content type again to build the reply.
        /// </summary>
        CCDPRefDll.popup.Popup_0D m_pop = null;

        private IContainer components = null;
        /// <summary>
        /// Receives the buttons created by PopupHelper.ShowButtons; its top edge is the one-pixel
        /// silver labelLine2 used as a divider.
        /// </summary>
        private Panel panelButton;
        private Label labelLine2;
        private Panel panelContent;
        private WebBrowser webBrowser1;
        private Panel panelShown;

        public Popup_0D()
        {
            InitializeComponent();

            Initialize();
            
            this.ControlBox = false;
            // Scroll bars start off and are switched on by OnDocumentCompleted only when the page
            // is taller than 480 pixels.
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.DocumentCompleted += OnDocumentCompleted;
        }

        #region IPopup impliment

        /// <summary>
        /// Initialize.
        /// </summary>
        public void Initialize()
        {

        }

        /// <summary>
        /// Show this message.
        /// </summary>
        /// <param name="hexData">data. hexString</param>
        /// <param name="parent">parant windows.</param>
        public void ShowThisHex(String hexData, Control parent)
        {
            Byte[] data = YHex.HexToBytes(hexData);
            ShowThisBinary(data, parent);
        }

        /// <summary>
        /// Show this message.
        /// </summary>
        /// <param name="data">data. hex</param>
        /// <param name="parent">parant windows.</param>
        public void ShowThisBinary(Byte[] data, Control parent)
        {
            // Each call replaces the previous parse, so buttons and content always reflect the
            // latest data passed in.
            m_pop = new CCDPRefDll.popup.Popup_0D();
            m_pop.ReadHexContent(data);

            List<CCDPRefDll.popup.Popup_0D.GroupItem> lstItems = m_pop.GetListItems();
            String title = m_pop.GetTitle();
            
            List<String> lstButton = m_pop.GetButtonIds();
            Dictionary<String, CCDPRefDll.PC_CCDP.device.AntistealTxt> dictButtonMap = m_pop.GetButtonMap();

            PopupHelper.ShowButtons(
                this.panelButton,
                lstButton,
                dictButtonMap,
                OnButtonClicked);


            // The title is HTML-encoded before ReplaceLineToBr runs, so any markup that
            // ReplaceLineToBr inserts is not itself escaped.
            ShowContent(WebHelper.ReplaceLineToBr(WebUtility.HtmlEncode(title)), lstItems);

            // Blocks until OnButtonClicked calls Close, so DoneThis is only meaningful after this
            // returns.
            this.ShowDialog(parent);
        }

        /// <summary>
        /// Get feedback.
        /// </summary>
        /// <returns>Feedback text of hex.</returns>
        public String DoneThis()
        {
            return _mReply;
        }

        #endregion IPopup impliment

        /// <summary>
        /// Builds the page. Inputs all share the name 0D and appear in the same order as items, so
        /// index i of the array that getFromJs returns lines up with lstItems[i] in
        /// OnButtonClicked.
        /// </summary>
        private void ShowContent(String title, List<CCDPRefDll.popup.Popup_0D.GroupItem> items)
        {
            StringBuilder b = new StringBuilder();
            b.Append("<html>");
            b.Append("<head>");
            b.Append("<script type='text/javascript'>");
            {
                // Values are joined with the unit separator, which can't be typed into a field, and
                // OnButtonClicked splits on the same character.
                b.Append(@"
                function getFromJs(){
                    var iv = [];
                    var items = document.getElementsByName('0D');
                    for(var i = 0; i < items.length; i++){
                        var vl = items[i].value;
                        iv[iv.length] = vl;
                    }
                    return iv.join('\u001F');
                }
                function setFromApp(isn){
                    var item = document.getElementById('0D');
                    item.value = isn;
                }
            ");
            }
            b.Append("</script>");
            b.Append("</head>");
            b.Append("<body>");
            b.Append("<div style='width: 100%; font-family: Consolas;'>");
            b.Append("<div style='width: 100%;'>");
            b.Append("<p style='border-bottom: 1px solid silver; padding: 8px; text-align=left;padding-bottom: 12px; font-size: 18px;'>");
            b.Append(title);
            b.Append("</p>");
            b.Append("</div>");
            {
                b.Append("<table style='width:100%;'>");
                b.Append("<tbody>");
                foreach (CCDPRefDll.popup.Popup_0D.GroupItem item in items)
                {
                    b.Append("<tr style='width: 100%; '>");

                    b.Append("<td style='border-bottom: 1px solid silver; padding: 8px; width: 40%; text-align= left;'>");
                    b.Append(WebHelper.ReplaceLineToBr(WebUtility.HtmlEncode(item.GroupText)));
                    b.Append("</td>");

                    b.Append("<td style='border-bottom: 1px solid silver; padding: 8px; text-align= left;'>");
                    // GroupValue is HTML-encoded so that quotes or angle brackets in a default
                    // value stay inside the value attribute.
                    b.Append("<input type='text' style='width: 100%; height: 27px;' id='item-'" + items.IndexOf(item) + " name='0D' value='" + WebUtility.HtmlEncode(item.GroupValue) + "' />");
                    b.Append("</td>");

                    b.Append("</tr>");
                }
                b.Append("</tbody>");
                b.Append("</table>");
            }
            b.Append("</div>");
            b.Append("</body>");
            b.Append("</html>");

            // Setting DocumentText loads the page asynchronously; the final height fix happens
            // later in OnDocumentCompleted.
            this.webBrowser1.DocumentText = b.ToString();

            // Rows are clamped to between 2 and 10 at 40 pixels each; for example, 0 items gives
            // 80 pixels and 15 items gives 400.
            int rowCount = Math.Max(2, Math.Min(items.Count, 10));
            this.panelContent.Height = rowCount * 40;
            this.Height += rowCount * 40;

            this.webBrowser1.Focus();
        }
        private void OnDocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (this.webBrowser1.ReadyState != WebBrowserReadyState.Complete)
            {
                return;
            }

            if (this.webBrowser1.Document == null)
            {
                return;
            }

            if (this.webBrowser1.Document.Body == null)
            {
                return;
            }

            // Full laid-out height of the page body. For example, if it is 200 while the browser
            // is 120 pixels tall, the form grows by 80; if it is 520, the form is capped at 480
            // and scrolls instead.
            int h = this.webBrowser1.Document.Body.ScrollRectangle.Height;
              
            if (h != this.webBrowser1.Height)
            {
                // break if height max than 480
                if (h > 480)
                {
                    this.Height = 480;
                    this.webBrowser1.ScrollBarsEnabled = true;
                    return;
                }

                this.Height += h - this.webBrowser1.Height;
            }
        }

        private void OnButtonClicked(Object sender, EventArgs e)
        {
            {
                // Get user values.
                List<String> userValues = new List<String>();
                if (this.webBrowser1.Document != null)
                {
                    // Runs the page's getFromJs and splits the joined result back into one string
                    // per input field.
                    String[] values = YString.Split(this.webBrowser1.Document.InvokeScript("getFromJs").ToString(), "\u001F".ToCharArray());

                    userValues.AddRange(values);
                }

                Button b = (Button)sender;
                // This button only opens the page named by its Tag and leaves the dialog open with
                // no reply.
                if (YString.Compare(b.Name, "FFFFFFFF", true))
                {
                    // Show Web..
                    WebHelper.ShowWeb(b.Tag.ToString());

                    return;
                }

                String tag = b.Tag.ToString();
                List<CCDPRefDll.popup.Popup_0D.GroupItem> lstItems = m_pop.GetListItems();
                               
                // Export saves a pair through IsnStore: the first item whose label contains vin
                // supplies the first value, taken from the user's entry or else from that item's
                // default. The first field's user value supplies the second, and also stands in
                // for the first when no vin value is found.
                if (YString.Compare(tag, IsnStore.TagExport, true))
                {
                    String autoVin = "";
                    String userIsn = YList.GetString(userValues, 0);
                    foreach (CCDPRefDll.popup.Popup_0D.GroupItem item in lstItems)
                    {
                        if (YString.IndexOf(item.GroupText, "vin", true) != -1)
                        {
                            int index = lstItems.IndexOf(item);
                            autoVin = YList.GetString(userValues, index);
                            if (!String.IsNullOrEmpty(autoVin))
                            {
                                break;
                            }

                            autoVin = item.GroupValue;
                            break;
                        }
                    }

                    if (String.IsNullOrEmpty(autoVin))
                    {
                        autoVin = userIsn;
                    }




                    IsnStore.StoreIsn(autoVin, userIsn);
                    return;
                }

                // Import loads the stored value into the page through setFromApp; script errors
                // are ignored and the dialog stays open.
                if (YString.Compare(tag, IsnStore.TagImport, true))
                {
                    String isn = IsnStore.ReadIsn();
                 
                    if (!String.IsNullOrEmpty(isn))
                    {
                        try
                        {
                            if (this.webBrowser1.Document != null)
                            {
                                Object[] args = new Object[] { isn };
                                this.webBrowser1.Document.InvokeScript("setFromApp", args);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                    return;
                }

                // The reply always starts with the clicked button's Tag.
                _mReply = tag;

                // For content type 1, the field values are appended. After the 01 marker and the
                // item-count byte, each item adds its GroupId, a length byte and the hex of its
                // ASCII bytes; for example, the value AB contributes length 2 and the bytes 0x41
                // 0x42. The byte casts keep only the low 8 bits, so a 300-character value is
                // written with length 44.
                if (m_pop.GetContentType() == 1)
                {
                    // analysis return hex. 
                    // code 01
                    // item count
                    // itemid1 value length
                    _mReply += "01";

                    _mReply += YHex.ByteToHex((Byte)lstItems.Count);

                    foreach (CCDPRefDll.popup.Popup_0D.GroupItem item in lstItems)
                    {
                        int index = lstItems.IndexOf(item);

                        String userValue = YList.GetString(userValues, index);

                        _mReply += item.GroupId;
                        _mReply += YHex.ByteToHex((Byte)userValue.Length);
                        _mReply += YHex.BytesToHex(Encoding.ASCII.GetBytes(userValue), 0);
                    }
                }

                this.Close();
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form: the button panel is docked at the bottom, the browser fills the
        /// remaining area, and the dialog is fixed-size and centred on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Popup_0D));
            this.panelButton = new Panel();
            this.labelLine2 = new Label();
            this.panelContent = new Panel();
            this.webBrowser1 = new WebBrowser();
            this.panelShown = new Panel();
            this.panelButton.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.panelShown.SuspendLayout();
            base.SuspendLayout();
            this.panelButton.BackColor = SystemColors.Control;
            this.panelButton.Controls.Add(this.labelLine2);
            this.panelButton.Dock = DockStyle.Bottom;
            this.panelButton.Location = new Point(0, 111);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new Size(396, 66);
            this.panelButton.TabIndex = 3;
            this.labelLine2.BackColor = Color.Silver;
            this.labelLine2.Dock = DockStyle.Top;
            this.labelLine2.Location = new Point(0, 0);
            this.labelLine2.Name = "labelLine2";
            this.labelLine2.Size = new Size(396, 1);
            this.labelLine2.TabIndex = 0;
            this.labelLine2.Text = "label1";
            this.panelContent.Controls.Add(this.webBrowser1);
            this.panelContent.Dock = DockStyle.Fill;
            this.panelContent.Location = new Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new Size(396, 111);
            this.panelContent.TabIndex = 4;
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(396, 111);
            this.webBrowser1.TabIndex = 0;
            this.panelShown.Controls.Add(this.panelContent);
            this.panelShown.Controls.Add(this.panelButton);
            this.panelShown.Dock = DockStyle.Fill;
            this.panelShown.Location = new Point(0, 0);
            this.panelShown.Name = "panelShown";
            this.panelShown.Size = new Size(396, 177);
            this.panelShown.TabIndex = 4;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(396, 177);
            base.Controls.Add(this.panelShown);
            this.Font = new Font("Consolas", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Popup_0D";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Mini ACDP";
            this.panelButton.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelShown.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
