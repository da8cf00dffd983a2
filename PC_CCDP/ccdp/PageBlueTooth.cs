/*
 * Shows a guide page for resetting Bluetooth: the constructor builds a title bar with a back arrow
 * and fills in the language-dependent texts and picture, and Load fills them in again. Every move
 * to another page goes through the main frame's ShowPanel. Back shows the setup page, then closes
 * and disposes this page; Next shows the device-choosing page and leaves this page alive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCDPBaseControl;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using PC_CCDP.Properties;

namespace PC_CCDP.ccdp
{
    /// <summary>
    /// Guide page for resetting the device's Bluetooth link. Back returns to setup; Next moves on
    /// to choosing a device.
    /// </summary>
    public class PageBlueTooth : BoxedForm
    {
        /// <summary>
        /// Owns page switching; both navigation paths hand it a page constant and a null second
        /// argument.
        /// </summary>
        private readonly MainFrame _mMainFrame;
        private IContainer components;
        private CTitle ccdpTitleBar;
        private Panel panelTips;
        private Panel panelContent;
        private Label labelContent;
        private Panel panel1;
        private Button buttonNext;
        private PictureBox pictureBox;

        public PageBlueTooth(MainFrame mainFrame)
        {
            _mMainFrame = mainFrame;
            // Must run before the two setup calls, which write to the controls it creates.
            InitializeComponent();
            InitializeTitleBar();
            InitializeContent();
        }

        private void PageBlueTooth_Load(object sender, EventArgs e)
        {
            // Repeated on Load so the texts and the picture follow the language state when the
            // page is shown, not only when it was built.
            InitializeContent();
        }

        private void InitializeTitleBar()
        {
            // The left image is the back control; its callback runs the same back action as
            // OnTitleLeftClick.
            ccdpTitleBar.Xbuilder
                .SetTitle(YStrings.Title.BluetoothReset, 128, 128)
                .SetLeftImage(Resources.backward, 20, (it, lf) =>
                {
                    OnTitleLeftClick();
                    return true;
                }).Build();
        }

        private void OnTitleLeftClick()
        {
            // The setup page is shown before this page closes and disposes itself.
            _mMainFrame.ShowPanel(MainFrame.PageSetup, null);
            Close();
            Dispose(true);
        }

        private void PageBlueTooth_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void InitializeContent()
        {
            // Both texts come from YTextMap by key, so they follow the current language.
            buttonNext.Text = YTextMap.Get(YStrings.Bluetooth.ResetNext);
            labelContent.Text = YTextMap.Get(YStrings.Bluetooth.ResetTip);
            // IsEng selects the English illustration; every other language gets the default image.
            pictureBox.Image = YTextMap.IsEng ? Resources.bluetooth_tips_en : Resources.bluetooth_tips;
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Unlike the back action, this path neither closes nor disposes the page.
            _mMainFrame.ShowPanel(MainFrame.PageChooseBlueTooth, null);
        }

        /// <summary>
        /// OnTitleLeftClick calls this with true right after Close.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Vertical layout: title 48 px at the top, label 150 px below it, button panel 75 px at
        /// the bottom, and the picture fills the rest, 694 − 48 − 150 − 75 = 421 px.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageBlueTooth));
            this.ccdpTitleBar = new CTitle();
            this.panelTips = new Panel();
            this.panelContent = new Panel();
            this.labelContent = new Label();
            this.panel1 = new Panel();
            this.buttonNext = new Button();
            this.pictureBox = new PictureBox();
            this.panelTips.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ccdpTitleBar
            // 
            this.ccdpTitleBar.AutoInvalidate = false;
            this.ccdpTitleBar.Dock = DockStyle.Top;
            this.ccdpTitleBar.Font = new Font("Consolas", 9f);
            this.ccdpTitleBar.Id = 0;
            this.ccdpTitleBar.KeyValues = ((Dictionary<string, object>)(resources.GetObject("ccdpTitleBar.KeyValues")));
            this.ccdpTitleBar.Location = new Point(0, 0);
            this.ccdpTitleBar.Margin = new Padding(0);
            this.ccdpTitleBar.Name = "ccdpTitleBar";
            this.ccdpTitleBar.Size = new Size(440, 48);
            this.ccdpTitleBar.TabIndex = 0;
            // 
            // panelTips
            // 
            this.panelTips.Controls.Add(this.panelContent);
            this.panelTips.Dock = DockStyle.Fill;
            this.panelTips.Location = new Point(0, 48);
            this.panelTips.Name = "panelTips";
            this.panelTips.Size = new Size(440, 646);
            this.panelTips.TabIndex = 4;
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.pictureBox);
            this.panelContent.Controls.Add(this.panel1);
            this.panelContent.Controls.Add(this.labelContent);
            this.panelContent.Dock = DockStyle.Fill;
            this.panelContent.Location = new Point(0, 0);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new Size(440, 646);
            this.panelContent.TabIndex = 0;
            // 
            // labelContent
            // 
            this.labelContent.Dock = DockStyle.Top;
            this.labelContent.Font = new Font("Consolas", 10.5f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelContent.Location = new Point(0, 0);
            this.labelContent.Name = "labelContent";
            this.labelContent.Padding = new Padding(24, 0, 0, 0);
            this.labelContent.Size = new Size(440, 150);
            this.labelContent.TabIndex = 0;
            this.labelContent.Text = "label1";
            this.labelContent.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonNext);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 571);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(440, 75);
            this.panel1.TabIndex = 2;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonNext.BackColor = Color.FromArgb(40, 88, 138);
            this.buttonNext.FlatStyle = FlatStyle.Flat;
            this.buttonNext.Font = new Font("Consolas", 12f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.buttonNext.ForeColor = Color.White;
            this.buttonNext.Location = new Point(13, 14);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(415, 47);
            this.buttonNext.TabIndex = 0;
            this.buttonNext.Text = "下一步";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = DockStyle.Fill;
            this.pictureBox.Location = new Point(0, 150);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(440, 421);
            this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 3;
            this.pictureBox.TabStop = false;
            // 
            // PageBlueTooth
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(440, 694);
            this.Controls.Add(this.panelTips);
            this.Controls.Add(this.ccdpTitleBar);
            this.Name = "PageBlueTooth";
            this.Text = "PageBlueTooth";
            this.FormClosing += new FormClosingEventHandler(this.PageBlueTooth_FormClosing);
            this.Load += new EventHandler(this.PageBlueTooth_Load);
            this.panelTips.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
