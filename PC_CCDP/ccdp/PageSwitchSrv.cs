/*
 * Shows the list of diagnosis servers, puts a check mark on the one in use, and lets the user
 * switch to another one, after which the application restarts. The constructor starts a background
 * task that downloads the server settings and parses them into _mServers, falling back to the
 * cached defaults. That task then posts WhatShowXml so OnInvokeMessage rebuilds the item panel on
 * the UI thread. Clicking an item whose host differs from the current one may ask for a password
 * and then asks for confirmation. It then stores that server in the cache, flushes the
 * configuration and shuts the application down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CCDPBaseControl;
using ValtaNo;
using ValtaNo.ex;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.parser;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.layer;
using PC_CCDP.Properties;
using YColor = CCDPRefDll.PC_CCDP.CCDPCommon.Common.YColor;

namespace PC_CCDP.ccdp
{
    public partial class PageSwitchSrv : BoxedForm
    {
        #region WHAT命令

        /// <summary>
        /// Owning frame, used to go back to the setup page and to shut the application down.
        /// </summary>
        private readonly MainFrame _mMainForm;
        /// <summary>
        /// Servers shown as items. ParseXml fills it, possibly on the background task, and
        /// HandleShowServers and OnItemClick read it on the UI thread.
        /// </summary>
        private readonly List<YServer> _mServers;
        /// <summary>
        /// Message code posted when the background load finishes; OnInvokeMessage acts on no other
        /// value.
        /// </summary>
        private const int WhatShowXml = 1;
        #endregion

        public PageSwitchSrv(MainFrame mainForm)
        {
            _mMainForm = mainForm;
            _mServers = new List<YServer>();
            InitializeComponent();
            InitializeTitleBar();
            // Must run after InitializeComponent, because showing the servers fills panelItems.
            InitializeServers();
        }

        private void InitializeTitleBar()
        {
            // The back arrow asks the frame to show the setup page, then closes and disposes this
            // form.
            titleBar.Xbuilder.SetMiddle(YStrings.Title.SwitchServer)
                .SetLeftImage(Resources.backward, 20, delegate
                {
                    _mMainForm.ShowPanel(MainFrame.PageSetup, null);
                    Close();
                    Dispose(true);
                    return true;
                }).Build();
        }


        /// <summary>
        /// Any message code other than WhatShowXml is ignored.
        /// </summary>
        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (what == WhatShowXml)
            {
                HandleShowServers();
            }
        }

        /// <summary>
        /// 初始化服务器列表
        /// </summary>
        private void InitializeServers()
        {
            // Called only from the constructor, where _mServers is new and empty, so the
            // background branch is the one taken; the else branch would parse and show
            // synchronously.
            if (_mServers.Count == 0)
            {
                Task.Factory.StartNew(() => //在后台执行该耗时操作
                                      {
                                          // The download runs off the UI thread, and ParseXml then
                                          // reads whatever ServerXmlParser.Parse returns.
                                          DiagnosisClient.DownloadServerSetting();
                                          ParseXml();

                                          //通知主线程刷新UI界面
                                          HandleMessage(WhatShowXml);
                                      });
            }
            else
            {
                ParseXml();
                HandleShowServers();
            }
        }

        /// <summary>
        /// 解析Xml
        /// </summary>
        private void ParseXml()
        {
            // Cleared first so that a reload replaces the list instead of appending to it.
            _mServers.Clear();
            List<YServer> list = ServerXmlParser.Parse();
            // A null or empty parse result falls back to the cached DefaultServers, so the list is
            // empty only when those are.
            if (list == null || list.Count == 0)
            {
                _mServers.AddRange(YCache.Cache.DefaultServers);
            }
            else
            {
                _mServers.AddRange(list);
            }
        }

        /// <summary>
        /// 展示服务器列表
        /// </summary>
        private void HandleShowServers()
        {
            panelItems.Controls.Clear();
            panelItems.SuspendLayout();

            List<Control> list = new List<Control>();
            foreach (YServer serv in _mServers)
            {
                CImageText p = CreateItem(serv);
                list.Add(p);
            }
            // Docked-top controls added later sit higher, so reversing makes _mServers show in its
            // own order: servers A, B, C appear A, B, C from top to bottom.
            list.Reverse();
            panelItems.Controls.AddRange(list.ToArray());
            panelItems.ResumeLayout();
        }

        //单击的条目
        private void OnItemClick(object item, bool left)
        {
            // Only CImageText items made by CreateItem are handled; any other sender is ignored.
            CImageText s = item as CImageText;
            if (s != null)
            {
                // Tag holds the YServer handed to Build in CreateItem.
                YServer serv = (YServer)s.Tag;
                // Clicking the server already in use does nothing; with no current server, any
                // item goes on to the checks below.
                if (YCache.Cache.DiagnosisServer == null || !YString.Compare(serv.Host, YCache.Cache.DiagnosisServer.Host, true))
                {
                    // This host needs the password of the SwitchSrv.Password setting (unset: none
                    // passes), typed exactly. Cancelling or a mismatch returns before anything is
                    // changed.
                    if (YString.Compare(serv.Host, "192.168.1.37", true))
                    {
                        //采用封装过的ACDP输入框
                        Input input = new Input(YTextMap.Get(YStrings.Global.PleaseInput), true, true);
                        if (input.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }

                        if (!YString.Compare(input.Value, YCache.Cache.GetSetting("SwitchSrv.Password", null)))
                        {
                            YMessageBox.ShowWarn(YTextMap.Get(YStrings.Tips.Incorrect.InvalidPassword));
                            return;
                        }
                    }

                    // Choosing No leaves the cached server unchanged.
                    if (YMessageBox.ShowChooseYesNo(YTextMap.Get(YStrings.Tips.Question.RestartAppForServer), null) == DialogResult.Yes)
                    {
                        // Matches by exact Host equality. Since serv came from _mServers, the
                        // stored entry is the first one with that host, which is serv unless an
                        // earlier entry shares it.
                        foreach (YServer sev in _mServers)
                        {
                            if (sev.Host == serv.Host)
                            {
                                YCache.Cache.DiagnosisServer = sev;
                                // The choice is written out before the process ends.
                                YCacheFunction.Configure.Flush();
                                break;
                            }
                        }
                        // ShutDownApplication runs right after this. The thread waits 3000 ms,
                        // then ends the device process and closes and kills this process, so it
                        // ends even if shutdown is still under way.
                        new Thread(() =>
                        {
                            Thread.Sleep(3000);
                            DeviceManager.Manager.Device.ExitProcess();
                            Process.GetCurrentProcess().CloseMainWindow();
                            Process.GetCurrentProcess().Kill();
                        }).Start();

                        _mMainForm.ShutDownApplication();
                    }
                }
            }
        }

        private CImageText CreateItem(YServer srv)
        {
            // The check mark goes only to the item whose host matches the current DiagnosisServer.
            // Each item is 54 pixels high, as wide as the form and docked to the top.
            CImageText control = new CImageTextBuilder()
                .SetLeftText(srv.Name, 24)
                .SetRightText(YCache.Cache.DiagnosisServer != null && YString.Compare(srv.Host, YCache.Cache.DiagnosisServer.Host, true) ? @"√" : "", YColor.ItemColor.SelectedColor, 12)
                .Build(0, Width, 54, OnItemClick, DockStyle.Top, srv, true);
            return control;
        }
    }
}
