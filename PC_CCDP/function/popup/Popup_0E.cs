/*
 * Shows a modal dialog for a binary popup message that holds a title, a table of coloured and
 * aligned text cells, and a set of buttons. ShowThisBinary parses the bytes into a
 * CCDPRefDll.popup.Popup_0E kept in m_pop, builds the buttons through PopupHelper, renders the
 * rows as HTML in the WebBrowser, and blocks in ShowDialog. Clicking a reply button stores its Tag
 * in _mReply and closes the form, and the caller then reads it with DoneThis. The form height is
 * set from the row count first and adjusted again once the page has finished loading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Net;
using CCDPRefDll.popup;
using YHex = CCDPRefDll.PC_CCDP.tools.YTool.YHex;
using YString = CCDPRefDll.PC_CCDP.tools.YTool.YString;

namespace PC_CCDP.function.popup
{
    /// <summary>
    /// Pop menu 0X0E.
    /// </summary>
    public class Popup_0E : Form, IPopup
    {
        /// <summary>
        /// Parsed message, replaced on each ShowThisBinary call.
        /// </summary>
        private CCDPRefDll.popup.Popup_0E m_pop = null;

        /// <summary>
        /// Reply.
        /// </summary>
        private String _mReply;

        /// <summary>
        /// Set content type.
        /// </summary>
        private Byte _mContentType;

        private IContainer components = null;
        private Panel panelButtons;
        private Label labelLine2;
        private Panel panelColors;
        private WebBrowser webBrowser1;

        public Popup_0E()
        {
            InitializeComponent();

            Initialize();

            this.ControlBox = false;
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.DocumentCompleted += OnDocumentCompleted;
        }

        #region IPopup impliment

        /// <summary>
        /// Initialize this window.
        /// </summary>
        public void Initialize()
        {
            // none.
        }

        /// <summary>
        /// Show this message.
        /// </summary>
        /// <param name="hexData">message data. hexString</param>
        /// <param name="parent">parant windows.</param>
        public void ShowThisHex(String hexData, Control parent)
        {
            Byte[] data = YHex.HexToBytes(hexData);
            ShowThisBinary(data, parent);
        }

        /// <summary>
        /// Show this message.
        /// </summary>
        /// <param name="data">data in binary.</param>
        /// <param name="parent">parant windows.</param>
        public void ShowThisBinary(Byte[] data, Control parent)
        {
            // Parsing must come before building buttons and content, because both are taken from
            // the parsed result.
            m_pop = new CCDPRefDll.popup.Popup_0E();
            m_pop.ReadHexContent(data);

            List<CCDPRefDll.popup.Popup_0E.Row> lstItems = m_pop.GetListItems();
            String title = m_pop.GetTitle();
            List<String> lstButton = m_pop.GetButtonIds();
            Dictionary<String, CCDPRefDll.PC_CCDP.device.AntistealTxt> lstButMap = m_pop.GetButtonMap();

            PopupHelper.ShowButtons(
                this.panelButtons,
                lstButton,
                lstButMap,
                OnButtonClicked);


            // show.
            ShowColorItems(title, lstItems);

            // Returns only after OnButtonClicked closes the form.
            this.ShowDialog(parent);
        }

        /// <summary>
        /// Get feed back.
        /// </summary>
        /// <returns></returns>
        public String DoneThis()
        {
            return _mReply;
        }

        #endregion IPopup impliment

        /// <summary>
        /// No field values are read here, so the reply is just the clicked button's Tag. A button
        /// named FFFFFFFF instead opens the page in its Tag, leaving the dialog open and the reply
        /// unchanged.
        /// </summary>
        private void OnButtonClicked(Object sender, EventArgs e)
        {
            Button b = (Button)sender;
            
            if (YString.Compare(b.Name, "FFFFFFFF", true))
            {
                // Show Web..
                WebHelper.ShowWeb(b.Tag.ToString());

                return;
            }

            String tag = b.Tag.ToString();

            _mReply = tag;

            if (this._mContentType == 1)
            {
                _mReply = tag;
            }

            Close();
        }

        /// <summary>
        /// Unlike the 0D page, this one carries no script, because nothing is read back from it.
        /// Each row's colour code sets the text colour of the whole row, and each cell's Width is
        /// used directly as a percentage of the table width.
        /// </summary>
        private void ShowColorItems(String title, List<CCDPRefDll.popup.Popup_0E.Row> rows)
        {
            StringBuilder b = new StringBuilder();
            b.Append("<div style='width: 100%; font-family: consolas;'>");
            b.Append("<div style='width: 100%;'>");
            b.Append("<p style='border-bottom: 1px solid silver; padding: 8px; text-align=left;padding-bottom: 12px; font-size: 18px;'>");
            b.Append(WebHelper.ReplaceLineToBr(WebUtility.HtmlEncode(title)));
            b.Append("</p>");
            b.Append("</div>");

            {
                #region html table.

                b.Append("<table style='width:100%'>");
                b.Append("<tbody>");

                foreach (CCDPRefDll.popup.Popup_0E.Row r in rows)
                {
                    b.Append("<tr style='color: " + TextColorS(r.Color) + "'>");

                    foreach (CCDPRefDll.popup.Popup_0E.RowItem it in r.Items)
                    {
                        // Cell text is HTML-encoded before ReplaceLineToBr, so characters in the
                        // text cannot break the generated markup.
                        b.Append("<td style='border-bottom: 1px solid silver; padding: 8px; width: " + it.Width + "%; text-align: " + TextAlignmentS(it.Alignment) + "'>");
                        b.Append(WebHelper.ReplaceLineToBr(WebUtility.HtmlEncode(it.Name)));
                        b.Append("</td>");
                    }
                    b.Append("</tr>");
                }

                b.Append("</tbody>");
                b.Append("</table>");

                #endregion html table.
            }
            b.Append("</div>");

            this.webBrowser1.DocumentText = b.ToString();

            // Rows are clamped to between 1 and 10 at 40 pixels each; for example, 0 rows still
            // reserves 40 pixels and 12 rows reserves 400.
            int rowCount = Math.Max(1, Math.Min(rows.Count, 10));
            this.panelColors.Height = rowCount * 40;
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

            // Content height after layout: the form grows or shrinks by its difference from the
            // browser height, and above 480 the form is held at 480 and scroll bars are enabled.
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

        /// <summary>
        /// Maps codes 0 to 3 to CSS colour names; any other code renders as black.
        /// </summary>
        private String TextColorS(Byte color)
        {
            switch (color)
            {
                case 0:
                    return "black";
                case 1:
                    return "red";
                case 2:
                    return "green";
                case 3:
                    return "gray";
            }
            return "black";
        }

        /// <summary>
        /// Maps 0, 1 and 2 to the CSS left, center and right values; other values fall back to
        /// left.
        /// </summary>
        public String TextAlignmentS(int alignment)
        {
            switch (alignment)
            {
                case 0:
                    return "left";
                case 1:
                    return "center";
                case 2:
                    return "right";
            }
            return "left";
        }

        /// <summary>
        /// Uses the same 0, 1 and 2 codes as TextAlignmentS but returns WinForms middle-row
        /// alignments, defaulting to MiddleLeft.
        /// </summary>
        public System.Drawing.ContentAlignment TextAlignment(int alignment)
        {
            switch (alignment)
            {
                case 0:
                    return System.Drawing.ContentAlignment.MiddleLeft;
                case 1:
                    return System.Drawing.ContentAlignment.MiddleCenter;
                case 2:
                    return System.Drawing.ContentAlignment.MiddleRight;
            }

            return System.Drawing.ContentAlignment.MiddleLeft;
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
        /// The button panel is docked at the bottom with a one-pixel silver divider, and the
        /// browser fills the rest of the form; unlike 0D, the border style is not set here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Popup_0E));
            this.panelButtons = new Panel();
            this.labelLine2 = new Label();
            this.panelColors = new Panel();
            this.webBrowser1 = new WebBrowser();
            this.panelButtons.SuspendLayout();
            this.panelColors.SuspendLayout();
            base.SuspendLayout();
            this.panelButtons.Controls.Add(this.labelLine2);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new Point(0, 107);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(434, 71);
            this.panelButtons.TabIndex = 2;
            this.labelLine2.BackColor = Color.Silver;
            this.labelLine2.Dock = DockStyle.Top;
            this.labelLine2.Location = new Point(0, 0);
            this.labelLine2.Name = "labelLine2";
            this.labelLine2.Size = new Size(434, 1);
            this.labelLine2.TabIndex = 0;
            this.labelLine2.Text = "label1";
            this.panelColors.Controls.Add(this.webBrowser1);
            this.panelColors.Dock = DockStyle.Fill;
            this.panelColors.Location = new Point(0, 0);
            this.panelColors.Name = "panelColors";
            this.panelColors.Size = new Size(434, 107);
            this.panelColors.TabIndex = 3;
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(434, 107);
            this.webBrowser1.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(434, 178);
            base.Controls.Add(this.panelColors);
            base.Controls.Add(this.panelButtons);
            this.Font = new Font("Consolas", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Popup_0E";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Mini ACDP";
            this.panelButtons.ResumeLayout(false);
            this.panelColors.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
