/*
 * Lists the Wi-Fi networks reported through the device's Bluetooth link and lets the user pick one
 * to pass back to the parent page. InitializeControls queries the list, checks its status, drops
 * repeated names, orders the rest by strength and rebuilds panelWifi with one clickable row per
 * network. The constructor runs it once, and the right title icon runs it again. Clicking a row
 * records its name in _mWifiName and moves the highlight. The left icon returns to
 * PageChooseBlueTooth with that name and closes this form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CCDPBaseControl;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.tools;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPRefDll.tools;
using PC_CCDP.Properties;
using PC_CCDP.layer;
using YColor = CCDPRefDll.PC_CCDP.CCDPCommon.Common.YColor;

namespace PC_CCDP.ccdp
{
    public partial class PageWifi : BoxedForm
    {
        private readonly MainFrame             _mMainFrame;
        /// <summary>
        /// Passed back under the key "parent" together with the chosen name.
        /// </summary>
        private readonly PageChooseBlueTooth   _mParent;
        /// <summary>
        /// Gives the next row its TabIndex and name suffix. It starts at 20, grows by one per row
        /// and is never reset, so a refresh continues from where the last one stopped.
        /// </summary>
        private          int                   _tabIndex = 20;
        /// <summary>
        /// True while a refresh started from the right icon is running.
        /// </summary>
        private          bool                  _mDoing;
        /// <summary>
        /// Name of the last clicked row; null until a row is clicked.
        /// </summary>
        private          string                _mWifiName;
        /// <summary>
        /// Row that currently has the selection colors, so the next click can restore its normal
        /// colors.
        /// </summary>
        private          ValtaNo.CLabelTextText _mCurrentLabel;

        public PageWifi(MainFrame mainFrame, PageChooseBlueTooth parent)
        {
            _mMainFrame = mainFrame;
            _mParent    = parent;
            InitializeComponent();
            InitializeTitleBar();
            InitializeControls();
            // Wheel events scroll the panel through YScroll, with 5 as its third argument.
            panelWifi.MouseWheel += OnMouseWheel;
            panelWifi.Focus();
        }

        //跳转页面时的回调函数
        public override void OnEnter(Dictionary<string, object> param)
        {
        }

        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            YScroll.Scroll(panelWifi, e, 5);
        }

        /// <summary>
        /// Wheel events go to the focused control, so the panel takes focus when the pointer enters
        /// it.
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            panelWifi.Focus();
        }

        private void InitializeTitleBar()
        {
            ccdpTitleBar.Xbuilder
                .SetTitle(YTextMap.Get(YStrings.Bluetooth.ListWifiTitle))
                .SetLeftImage(Resources.backward, 20, (it, lf) => { OnTitleLeftClick(); return true; })
                .SetRightImage(Resources.backward, 20, (it, lf) => {
                    OnTitleRightClick(); return true; })
                .Build();
        }

        private void OnTitleLeftClick()
        {
            // Back to the parent page, with the chosen name under key "wifi"; it is null if no row
            // was clicked.
            _mMainFrame.ShowPanel(MainFrame.PageChooseBlueTooth, new Dictionary<string, object> { { "parent", _mParent }, { "wifi", _mWifiName } });
            Close();
            Dispose(true);
        }

        private void OnTitleRightClick()
        {
            // A second click while _mDoing is set returns at once.
            if (_mDoing) return;
            _mDoing = true;
            InitializeControls();
            _mDoing = false;
        }

        private void InitializeControls()
        {
            string wifiList = DeviceManager.Manager.BlueTooth.QueryWifiName();
            // With no list from the device, the page stays as it is.
            if(string.IsNullOrEmpty(wifiList))
            {
                return;
            }

            try
            {
                // The status string decides the branch: "error", "nothing" and any value other
                // than "ok" leave the rows as they are.
                string query = Wifi.GetWifiStatus(wifiList);
                if (query == "error")
                {
                    return;
                }
                else if(query == "nothing")
                {
                    return;
                }
                else if(query == "ok")
                {
                    List<WifiInfo> l = Wifi.GetWifiInfoList(wifiList);
                    // Keeps an entry only if it is the first with its Name. For names X, Y, X the
                    // indices are 0, 1, 2, and the second X finds index 0, so it is dropped.
                    List<WifiInfo> list = l.Where((x, i) => l.FindIndex(z => z.Name == x.Name) == i).ToList();
                    list.Sort((x, y) =>
                              {
                                  // Higher Strength comes first, and ties are ordered by ordinal
                                  // Name.
                                  int result = y.Strength.CompareTo(x.Strength);
                                  if (result == 0)
                                  {
                                      result = string.Compare(x.Name, y.Name, StringComparison.Ordinal);
                                  }
                                  return result;
                              });
                    // Each row added later docks above the earlier ones, so after this reverse the
                    // strongest row ends up on top. For example, A at 3, B at 7 and C at 7 sort to
                    // B, C, A, reverse to A, C, B, and show B, C, A from top to bottom.
                    list.Reverse();
                    panelWifi.SuspendLayout();
                    while (panelWifi.Controls.Count > 0)
                    {
                        // Disposing removes the control from the panel, so index 0 is taken until
                        // none are left.
                        panelWifi.Controls[0].Dispose();
                    }
                    foreach (WifiInfo info in list)
                    {
                        // The right side shows the Rssi caption followed by the strength.
                        ValtaNo.CLabelTextText label = CreateLabel(info.Name, $@"{info.Strength}");
                        panelWifi.Controls.Add(label);
                    }
                    panelWifi.ResumeLayout();
                    panelWifi.Focus();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and shown; the page stays open.
                PCLogger.warn(ex.StackTrace, null);
                PCLogger.warn(ex.Source, null);
                YMessageBox.ShowWarn(ex.Message);
            }
            

        }

        private ValtaNo.CLabelTextText CreateLabel(string wifiName, string strength)
        {
            // Each row is 64 pixels high, and the name takes 60 percent of its width.
            ValtaNo.CLabelTextText label = new ValtaNo.CLabelTextText
            {
                Dock = DockStyle.Top,
                LeftText = wifiName,
                LeftWidthPercent = 0.6f,
                Location = new System.Drawing.Point(0, 0),
                Name = "cLabelTextText" + _tabIndex,
                RightText =YTextMap.Get(YStrings.Bluetooth.Rssi) + strength,
                Size = new System.Drawing.Size(400, 64),
                TabIndex = _tabIndex++
            };
            label.OnItemClick += OnItemClick;
            return label;
        }

        private void OnItemClick(object item, bool left)
        {
            ValtaNo.CLabelTextText l = item as ValtaNo.CLabelTextText;
            if (l != null)
            {
                // The name is recorded first, then the clicked row takes the selection colors and
                // the previous row gets the normal colors back.
                _mWifiName                 = l.LeftText;
                l.ItemBackgroundColor      = YColor.ItemColor.SelectedColor;
                l.ItemHoverColor           = YColor.ItemColor.SelectedColor;
                l.RefreshItemColor();
                if (_mCurrentLabel != null)
                {
                    _mCurrentLabel.ItemBackgroundColor = YColor.ItemColor.BackgroundColor;
                    _mCurrentLabel.ItemHoverColor      = YColor.ItemColor.HoverColor;
                    _mCurrentLabel.RefreshItemColor();
                }
                _mCurrentLabel = l;
            }
        }
    }
}
