/*
 * Builds the "mine" page: a header picture with a round avatar and the nickname drawn over it, a
 * login/logout button at the bottom, and a scrolling list of rows that each open another MainFrame
 * panel. On its first Load it fills the header from Cache.Self, or with defaults when nobody is
 * logged in, and builds the rows once. Later OnEnter calls refresh the header and button text only
 * when Cache.RefreshMine is set. The avatar is fetched by YImage.GetIcon, and its callback passes
 * the image back through the WhatShowIcon message to SetIcon. Logging out sets RefreshMine so that
 * the next OnEnter shows the logged-out state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CCDPBaseControl;
using ValtaNo;
using ValtaNo.ex;
using PC_CCDP.layer;
using PC_CCDP.Properties;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using static CCDPRefDll.PC_CCDP.common.YCache;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
// ReSharper disable CheckNamespace

namespace PC_CCDP.tech.mine.html
{
    public partial class PageMineHtml_2 : BoxedForm
    {
        private readonly MainFrame _mMainFrame;
        /// <summary>
        /// This is the text that pictureBoxBk_Paint draws, so it is shown until SetNickname
        /// replaces it.
        /// </summary>
        private string mNickname = "立即登录";
        private Image mIcon;
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();
        /// <summary>
        /// This is the value AddItem returned for the silence row's status text; the toggle uses it
        /// to find that text again.
        /// </summary>
        private int mSilenceItem;
        /// <summary>
        /// WhatShowIcon is the message id that OnInvokeMessage matches; it carries the fetched
        /// avatar as param[0].
        /// </summary>
        private const int WhatShowIcon = 3;

        public PageMineHtml_2(MainFrame mainFrame)
        {
            _mMainFrame = mainFrame;
            InitializeComponent();
        }

        private void PageMine_Load(object sender, EventArgs e)
        {
            // Mono raises Load again each time MainFrame adds the kept page back
            Load -= PageMine_Load;
            // With no logged-in user, the header shows the default avatar and the login prompt.
            if (Cache.Self == null)
            {
                SetIcon(Resources.avatar);

                SetNickname(YStrings.Get(YStrings.Me.LoginX));
            }
            else
            {
                // The image is requested with the picture URL and the icon value, and it reaches
                // the page only through HandleMessage, not by a direct SetIcon call.
                YImage.GetIcon(
                    TechnicianClient.FileImage.GetPictureUrl(Cache.Self.Icon),
                    Cache.Self.Icon,
                    (image) => { HandleMessage(WhatShowIcon, image); });

                SetNickname(YCacheFunction.Technician.SelfNickname());
            }

            // The rows are built only here, and the handler above has already removed itself, so
            // the rows are created once per page instance.
            InitializeFunctions();
        }

        private void PageMineHtml_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        /// <summary>
        /// The flag is cleared before the refresh, so each time it is set the refresh runs once.
        /// The button text is set here too, because InitializeFunctions, which sets it on Load, is
        /// not run again.
        /// </summary>
        public override void OnEnter(Dictionary<string, object> param)
        {
            if (Cache.RefreshMine)
            {
                Cache.RefreshMine = false;

                if (Cache.Self == null)
                {
                    SetIcon(Resources.avatar);

                    SetNickname(YStrings.Get(YStrings.Me.LoginX));

                    buttonLogin.Text = YStrings.Get(YStrings.Me.LoginX);
                }
                else
                {
                    YImage.GetIcon(
                        TechnicianClient.FileImage.GetPictureUrl(Cache.Self.Icon),
                        Cache.Self.Icon,
                        (image) => { HandleMessage(WhatShowIcon, image); });

                    SetNickname(YCacheFunction.Technician.SelfNickname());

                    buttonLogin.Text = YStrings.Get(YStrings.Me.Logout);
                }
            }
        }

        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (WhatShowIcon == what)
            {
                // param[0] is cast straight to Image, so a sender must always put the image first.
                HandleShowIcon((Image)param[0]);
            }
        }

        private void HandleShowIcon(Image image)
        {
            SetIcon(image);
        }

        /// <summary>
        /// One builder is reused for every row. Each Build call takes the current form Width and a
        /// height of 54, docks the row to the top, and supplies a click handler that opens a
        /// MainFrame panel.
        /// </summary>
        private void InitializeFunctions()
        {
            if (Cache.Self == null)
            {
                buttonLogin.Text = YStrings.Get(YStrings.Me.LoginX);
            }
            else
            {
                buttonLogin.Text = YStrings.Get(YStrings.Me.Logout);
            }
            
            CImageTextBuilder builder = new CImageTextBuilder();
            var moduleSetup = builder.SetLeftImage(Resources.setting_img, 36, false)
                .SetLeftText(YStrings.Me.ItemSystemSetting, 60)
                .SetRightText(">", 12)
                .Build(100, Width, 54, delegate(object it, bool lf)
                {
                    // Setup is told it came from PageMine through the "fromForm" key.
                    _mMainFrame.ShowPanel(MainFrame.PageSetup, new Dictionary<string, object>() {{"fromForm", MainFrame.PageMine}});
                }, DockStyle.Top);

            var moduleInformation = builder.SetLeftImage(Resources.userinfo, 36, false)
                .SetLeftText(YStrings.Me.ItemPersonalInfo, 60)
                .SetRightText(">", 12)
                .Build(100, Width, 54, delegate(object it, bool lf)
                {
                    // The personal info and change password rows need a logged-in user; without
                    // one they show a warning and stay on this page.
                    if (Cache.Self == null)
                    {
                        YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NotLogin), null);
                        return;
                    }

                    _mMainFrame.ShowPanel(MainFrame.PageMineInformation, null);
                }, DockStyle.Top);

            var moduleFtp = builder.SetLeftImage(Resources.ftp, 36, false)
                .SetLeftText(YStrings.Me.ItemFtp, 60)
                .SetRightText(">", 12)
                .Build(100, Width, 54, delegate (object it, bool lf)
                {
                    // The phone's vehicle files; its pages come back here.
                    _mMainFrame.ShowPanel(MainFrame.PageRemotePhone, new Dictionary<string, object>() {{"from", MainFrame.PageMine}});
                }, DockStyle.Top);

            var moduleMyDevice = builder.SetLeftImage(Resources.mydevice, 36, false)
                .SetLeftText(YStrings.Me.ItemMyDevice, 60)
                .SetRightText(">", 12)
                .Build(100, Width, 54, delegate(object it, bool lf)
                {
                    _mMainFrame.ShowPanel(MainFrame.PageMineDevice, null);
                }, DockStyle.Top);
            
            var modulePassword = builder.SetLeftImage(Resources.updatepsw, 36, false)
                .SetLeftText(YStrings.Me.ItemChangePassword, 60)
                .SetRightText(">", 12)
                .Build(100, Width, 54, delegate(object it, bool lf)
                {
                    if (Cache.Self == null)
                    {
                        YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NotLogin), null);
                        return;
                    }

                    _mMainFrame.ShowPanel(MainFrame.PageMinePassword, null);
                }, DockStyle.Top);

            var moduleAuthor = builder.SetLeftImage(Resources.authorization, 36, false)
                .SetLeftText(YStrings.Me.ItemDeviceAuth, 60)
                .SetRightText(">", 12)
                .Build(100, Width, 54, delegate(object it, bool lf)
                {
                    // The authorization, move license and copy license rows need a bound device;
                    // if IsBindStatusNone is true they warn and stay on this page.
                    if (DeviceManager.Manager.IsBindStatusNone)
                    {
                        YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NotConnectDevice), null);
                        return;
                    }

                    _mMainFrame.ShowPanel(MainFrame.PageMineAuthor, null);
                }, DockStyle.Top);
            
            var moduleMoveLicense = builder.SetLeftImage(Resources.authorization2, 36, false)
                .SetLeftText(YStrings.AddLicense.TipMoveLicense, 60)
                .SetRightText(">", 12)
                .Build(100, Width, 54, delegate(object it, bool lf)
                {
                    if (DeviceManager.Manager.IsBindStatusNone)
                    {
                        YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NotConnectDevice), null);
                        return;
                    }

                    _mMainFrame.ShowPanel(MainFrame.PageMoveLicense, null);
                }, DockStyle.Top);
            
            var moduleCopyLicense = builder.SetLeftImage(Resources.copy2, 36, false)
                .SetLeftText(YStrings.AddLicense.TipAddLicense4, 60)
                .SetRightText(">", 12)
                .Build(100, Width, 54, delegate(object it, bool lf)
                {
                    if (DeviceManager.Manager.IsBindStatusNone)
                    {
                        YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.NotConnectDevice), null);
                        return;
                    }
                    
                    _mMainFrame.ShowPanel(MainFrame.PageCopyLicense, null);
                }, DockStyle.Top);
            
            var moduleVin = builder.SetLeftImage(Resources.authorization, 36, false)
                .SetLeftText(YStrings.Me.ItemVin, 60)
                .SetRightText(">", 12)
                .Build(100, Width, 54, delegate(object it, bool lf)
                {
                    _mMainFrame.ShowPanel(MainFrame.PageMineVIN, null);
                }, DockStyle.Top);

            // The starting status text comes from Cache.Silence; after that the click handler
            // keeps the text in step with the flag.
            var status = Cache.Silence ? "ON" : "OFF";
            // This row has no ">" text; its right-hand status text is added separately after
            // Build.
            var moduleSilence = builder.SetLeftImage(Resources.slience, 36, false)
                .SetLeftText(YStrings.Me.ItemSlience, 60)
                .Build(100, Width, 54, delegate (object it, bool lf)
                {
                    // Each click flips Cache.Silence and rewrites the status item to ON/Green or
                    // OFF/Silver. If the clicked object is not a CImageText, the flag still flips
                    // but the text is left as it was.
                    if (Cache.Silence)
                    {
                        Cache.Silence = false;

                        CImageText imageText = it as CImageText;
                        imageText?.ModifyItem(mSilenceItem, (item) =>
                        {
                            if (item is TextItem text)
                            {
                                text.Text = @"OFF";
                                text.TextColor = Color.Silver;
                            }
                        });
                    }
                    else
                    {
                        Cache.Silence = true;

                        CImageText imageText = it as CImageText;
                        imageText?.ModifyItem(mSilenceItem, (item) =>
                        {
                            if (item is TextItem text)
                            {
                                text.Text = @"ON";
                                text.TextColor = Color.Green;
                            }
                        });
                    }
                }, DockStyle.Top);

            // The status item uses the same colours as the toggle: Green when silence is on,
            // Silver when it is off.
            var statusItem = new TextItem.Builer().Right(status, 12)
                .SetTextFont(CCDPRefDll.PC_CCDP.CCDPCommon.Common.YFont.TextFont10)
                .SetTextColor(Cache.Silence ? Color.Green : Color.Silver)
                .Build();
            // mSilenceItem is set here, after Build, and the click handler only reads it when a
            // click happens.
            mSilenceItem = moduleSilence.AddItem(statusItem);
            
            var moduleResource = builder.SetLeftImage(Resources.about, 36, false)
                .SetLeftText(YStrings.Me.ItemAbout, 60)
                .SetRightText(">", 12)
                .Build(100, Width, 54, delegate(object it, bool lf)
                {
                    _mMainFrame.ShowPanel(MainFrame.PageAbout, null);
                }, DockStyle.Top);
            
            
            // When every child docks Top, WinForms stacks the last-added control at the top. The
            // screen order is therefore the reverse of this list: Setup first and About last.
            panelFunc.Controls.Add(moduleResource);
            panelFunc.Controls.Add(moduleSilence);
            panelFunc.Controls.Add(moduleVin);
            panelFunc.Controls.Add(modulePassword);
            panelFunc.Controls.Add(moduleMoveLicense);
            panelFunc.Controls.Add(moduleAuthor);
            panelFunc.Controls.Add(moduleCopyLicense);
            panelFunc.Controls.Add(moduleMyDevice);
            panelFunc.Controls.Add(moduleFtp);
            panelFunc.Controls.Add(moduleInformation);
            panelFunc.Controls.Add(moduleSetup);
        }

        /// <summary>
        /// A null image falls back to the default avatar. The picture box is then clipped to the
        /// ellipse inside its client rectangle, which is a circle 150 px across for the 150x150
        /// designer size.
        /// </summary>
        public void SetIcon(Image icon)
        {
            if (icon == null)
            {
                icon = Resources.avatar;
            }

            mIcon = icon;
            pictureBoxIcon.Image = mIcon;

            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            graphicsPath.AddEllipse(pictureBoxIcon.ClientRectangle);
            System.Drawing.Region region = new System.Drawing.Region(graphicsPath);
            // The control keeps using the region it is given (Mono paints through it), so it is not
            // disposed here.
            pictureBoxIcon.Region = region;
            // The path is needed only to build the region.
            graphicsPath.Dispose();
        }

        /// <summary>
        /// A null or empty name falls back to the login prompt. Invalidate makes pictureBoxBk_Paint
        /// draw the new text.
        /// </summary>
        public void SetNickname(string nickname)
        {
            mNickname = nickname;
            if (string.IsNullOrEmpty(mNickname))
            {
                mNickname = YStrings.Get(YStrings.Me.LoginX);
            }

            pictureBoxBk.Invalidate();
        }

        private void pictureBoxBk_Paint(object sender, PaintEventArgs e)
        {
            var canvas = e.Graphics;
            // The text is measured with the same font that DrawString uses, so the centring
            // matches what is drawn.
            var size = canvas.MeasureString(mNickname, CCDPRefDll.PC_CCDP.CCDPCommon.Common.YFont.TextFont10);
            // The name is centred in the picture and drawn 24 px above its bottom, whatever part
            // is repainted. For a 464x199 picture and a name 100 px wide, it starts at (182, 175).
            canvas.DrawString(mNickname, CCDPRefDll.PC_CCDP.CCDPCommon.Common.YFont.TextFont10, Brushes.White,
                new PointF((pictureBoxBk.ClientSize.Width - size.Width) / 2f, pictureBoxBk.ClientSize.Height - 24));
        }

        /// <summary>
        /// The icon is centred across the background picture and keeps its Y position. For a width
        /// of 464 and an icon 150 px wide, x = (464 - 150) / 2 = 157, which matches the designer
        /// location.
        /// </summary>
        private void pictureBoxBk_Resize(object sender, EventArgs e)
        {
            var rect = pictureBoxBk.Bounds;
            var x = (rect.Width - pictureBoxIcon.Width) / 2;
            var y = pictureBoxIcon.Location.Y;

            pictureBoxIcon.Location = new Point(x, y);
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            // With no logged-in user, the button opens the login page. Otherwise it sets
            // RefreshMine, logs out through MainFrame and shows PageBox, so the next OnEnter
            // redraws the logged-out header and button.
            if (Cache.Self == null)
            {
                _mMainFrame.ShowPanel(MainFrame.PageLogin, null);
            }
            else
            {
                Cache.RefreshMine = true;
                _mMainFrame.ResponseLogout();
                _mMainFrame.ShowPanel(MainFrame.PageBox, null);
            }
        }
    }
}
