/*
 * Shows a modal dialog for a popup frame. The bytes are parsed by the library's Popup_06 class,
 * and the buttons and rows are filled in later, when ListenerManager delivers the two popup
 * notifications. A Notify06Listener forwards those notifications; it is registered in the
 * constructor, and again in ShowThisBinary after DoneThis has removed it. Clicking a button stores
 * an ISN record, opens a web page, or records the button's tag as the reply and closes the dialog.
 * The caller then calls DoneThis to unregister and read that reply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using CCDPDeviceRefDll;
using CCDPRefDll.popup;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.function.popup.helper;

namespace PC_CCDP.function.popup
{
    public class Popup_06 : Form, IPopup
    {
        private delegate void DelegateResponseNotify(int cmd, bool status, string content);

        // ==============================================

        private IListener _mListener;
        /// <summary>
        /// Parsed popup content, replaced on each show; the notification handlers read its text
        /// ids, controls and rows from it.
        /// </summary>
        private CCDPRefDll.popup.Popup_06 m_pop;
        /// <summary>
        /// Stays null unless a reply button closed the dialog.
        /// </summary>
        private string _mReply;

        private IContainer components = null;
        private Panel panelMenu;
        private Panel panelContent;
        private WebBrowser webBrowser1;
        private Panel panelButtons;

        public Popup_06()
        {
            InitializeComponent();
            ControlBox = false;
            webBrowser1.ScrollBarsEnabled = false;
            webBrowser1.DocumentCompleted += OnDocumentCompleted;

            _mListener = new Notify06Listener(this);
            ListenerManager.manager().AddListener(_mListener);
        }

        public void Initialize()
        {
        }

        public void ShowThisHex(string hexData, Control parent)
        {
            byte[] data = YHex.HexToBytes(hexData);
            ShowThisBinary(data, parent);
        }

        /// <summary>
        /// Registers the listener again if DoneThis removed it, so the same form can be shown more
        /// than once. ShowDialog blocks until a button closes the form.
        /// </summary>
        public void ShowThisBinary(byte[] data, Control parent)
        {
            if (null == _mListener)
            {
                _mListener = new Notify06Listener(this);
                ListenerManager.manager().AddListener(_mListener);
            }

            m_pop = new CCDPRefDll.popup.Popup_06();
            m_pop.ReadHexContent(data);

            ShowDialog(parent);
        }

        /// <summary>
        /// Call after the dialog returns. It unregisters the listener and returns the chosen tag,
        /// or null if no reply button was clicked.
        /// </summary>
        public string DoneThis()
        {
            if (null != _mListener)
            {
                ListenerManager.manager().RemoveListener(_mListener);
                _mListener = null;
            }

            return _mReply;
        }

        /// <summary>
        /// Renders the rows as a two-column HTML table, with labels in the left column at 40% width
        /// and values in the right.
        /// </summary>
        private void ShowContent(List<CCDPRefDll.popup.Popup_06.GroupItem> items)
        {
            var sb = new StringBuilder();
            sb.Append("<div style='width: 100%; font-family: Consolas;'>");
            sb.Append("<table style='width:100%;'>");
            sb.Append("<tbody style='width: 100%;'>");

            foreach (CCDPRefDll.popup.Popup_06.GroupItem g in items)
            {
                sb.Append("<tr style='width: 100%;'>");
                sb.Append("<td style='border-bottom: 1px solid silver; word-break:normal; width: 40%; padding: 8px; text-align=left;'>");
                // Text is HTML-encoded before line breaks are converted, so item text cannot add
                // markup of its own.
                sb.Append(WebHelper.ReplaceLineToBr(WebUtility.HtmlEncode(g.GroupText)));
                sb.Append("</td>");
                sb.Append("<td style='border-bottom: 1px solid silver; word-break:break-all; padding: 8px; text-align=left;'>");
                sb.Append(WebHelper.ReplaceLineToBr(WebUtility.HtmlEncode(g.GroupValue)));
                sb.Append("</td>");
                sb.Append("</tr>");
            }
            sb.Append("</tbody>");
            sb.Append("</table>");
            sb.Append("</div>");

            webBrowser1.DocumentText = sb.ToString();

            // Pre-sizes the content at 40 pixels per row, for at least 1 and at most 10 rows: 0
            // items gives 40 and 25 items gives 400. OnDocumentCompleted then corrects the height
            // from the rendered page.
            int rowCount = Math.Max(1, Math.Min(items.Count, 10));
            panelContent.Height = rowCount*40;
            Height += rowCount*40;
            webBrowser1.Focus();
        }

        /// <summary>
        /// Runs after the page renders; the guards skip incomplete loads and a missing document or
        /// body.
        /// </summary>
        private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (webBrowser1.ReadyState != WebBrowserReadyState.Complete)
            {
                return;
            }

            if (null == webBrowser1.Document)
            {
                return;
            }

            if (null == webBrowser1.Document.Body)
            {
                return;
            }

            int h = webBrowser1.Document.Body.ScrollRectangle.Height;
            if (h != webBrowser1.Height)
            {
                // Tall content caps the form at 480 and turns on scrolling. Otherwise the form
                // grows or shrinks by the difference: content 300 high in a browser 200 high adds
                // 100.
                if (h > 480)
                {
                    Height = 480;
                    webBrowser1.ScrollBarsEnabled = true;
                }
                else
                {
                    Height += (h - webBrowser1.Height);
                }
            }
        }

        private void OnButtonClicked(object sender, EventArgs e)
        {
            var button = (Button) sender;
            var name = button.Name;
            // The export tag is checked before the name, so an export button is never treated as a
            // link or as a reply.
            if (YString.Compare(button.Tag.ToString(), IsnStore.TagExport, true))
            {
                // find vin
                var vin = "";
                List<CCDPRefDll.popup.Popup_06.GroupItem> items = m_pop.getTextLists();
                // The first row's value is the ISN. The VIN is the value of the first row whose
                // label contains "vin", and it falls back to the ISN when no row does.
                string isn = YList.GetValue(items, 0, null).GroupValue;
                foreach (CCDPRefDll.popup.Popup_06.GroupItem g in items)
                {
                    if (YString.IndexOf(g.GroupText.ToLower(), "vin", true) != -1)
                    {
                        vin = g.GroupValue;
                        break;
                    }
                }

                if (string.IsNullOrEmpty(vin))
                {
                    vin = isn;
                }

                IsnStore.StoreIsn(vin, isn);
            }
            else if (YString.Compare(name, "FFFFFFFF", true))
            {
                // A button named FFFFFFFF opens its tag as a web address and leaves the dialog
                // open.
                WebHelper.ShowWeb(button.Tag.ToString());
            }
            else
            {
                _mReply = button.Tag.ToString();
                Close();
                base.Dispose();
            }
        }

        private void InnerResponseNotify(int cmd, bool status, String content)
        {
            List<String> textIds = m_pop.getTextIds();
            Dictionary<string, AntistealTxt> controls = m_pop.getControls();
            List<CCDPRefDll.popup.Popup_06.GroupItem> items = m_pop.getTextLists();
            // POP06Notify builds the buttons and POP06Notify2 fills in the content; any other
            // command is ignored.
            if (cmd == NotifyCmd.POP06Notify)
            {
                PopupHelper.ShowButtons(panelButtons, textIds, controls, OnButtonClicked);
                return;
            }

            if (cmd == NotifyCmd.POP06Notify2)
            {
                ShowContent(items);
                return;
            }
        }

        public void ResponseNotify(int cmd, bool status, String content)
        {
            InnerResponseNotify(cmd, status, content);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(Popup_06));
            panelMenu = new Panel();
            panelContent = new Panel();
            webBrowser1 = new WebBrowser();
            panelButtons = new Panel();
            panelMenu.SuspendLayout();
            panelContent.SuspendLayout();
            SuspendLayout();
            //
            // panelMenu
            //
            panelMenu.Controls.Add(panelContent);
            panelMenu.Controls.Add(panelButtons);
            panelMenu.Dock = DockStyle.Fill;
            panelMenu.Location = new Point(0, 0);
            panelMenu.Name = "panelMenu";
            panelMenu.Size = new Size(404, 175);
            panelMenu.TabIndex = 0;
            //
            // panelContent
            //
            panelContent.BackColor = Color.White;
            panelContent.Controls.Add(webBrowser1);
            panelContent.Dock = DockStyle.Fill;
            panelContent.Location = new Point(0, 0);
            panelContent.Name = "panelContent";
            panelContent.Size = new Size(404, 108);
            panelContent.TabIndex = 3;
            //
            // webBrowser1
            //
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            webBrowser1.Location = new Point(0, 0);
            webBrowser1.MinimumSize = new Size(20, 20);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.Size = new Size(404, 108);
            webBrowser1.TabIndex = 0;
            //
            // panelButtons
            //
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new Point(0, 108);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(404, 67);
            panelButtons.TabIndex = 2;
            //
            // Popup_06
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(404, 175);
            Controls.Add(panelMenu);
            Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Popup_06";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Mini ACDP";
            panelMenu.ResumeLayout(false);
            panelContent.ResumeLayout(false);
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Forwards ListenerManager notifications to the popup by calling ResponseNotify directly,
    /// without BeginInvoke.
    /// </summary>
    class Notify06Listener : IListener
    {
        private readonly Popup_06 _mFrame;

        public Notify06Listener(Popup_06 frame)
        {
            _mFrame = frame;
        }

        public override void process_notify(int cmd, bool status, string content)
        {
            _mFrame.ResponseNotify(cmd, status, content);
        }
    }
}
