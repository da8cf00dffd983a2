using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CCDPBaseControl;
using ValtaNo;
using ValtaNo.ex;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.thread;

namespace PC_CCDP.ccdp
{
    public class PageSetup : BoxedForm
    {
        private readonly MainFrame _mMainForm;
        private int _mFromForm;
        private CImageText _fnClear;

        private IContainer components;
        private CTitle titleBar;
        private Panel panelContainer;
        private Panel panelSet;

        public YServer Server { get; set; }

        public PageSetup(MainFrame mainForm)
        {
            _mMainForm = mainForm;
            Server = new YServer();

            InitializeComponent();
            InitializeTitleBar();
            InitializeButtons();
        }

        public void SetFromForm(int fromForm)
        {
            _mFromForm = fromForm;
        }

        private void InitializeTitleBar()
        {
            titleBar.Xbuilder
                .SetMiddle(YStrings.Title.Setting)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lfbtn) =>
                {
                    _mMainForm.ShowPanel(_mFromForm);
                    return true;
                }).Build();
        }

        private void InitializeButtons()
        {
            CImageTextBuilder builder = new CImageTextBuilder();
            CImageText fn_bind = builder
                .SetLeftImage(Properties.Resources.wlan)
                .SetLeftText(YStrings.Setup.BindToDevice)
                .Build(100, Width, 54, (it, lf) =>
                {
                    _mMainForm.ShowPanel(MainFrame.PageConnectToDev);
                }, DockStyle.Top);

            CImageText fn_server = builder
                .SetLeftImage(Properties.Resources.service)
                .SetLeftText(YTextMap.Get(YStrings.Setup.SwitchSrv) + "(" +
                             YCache.Cache.DiagnosisServer.Name + ")")
                .Build(101, Width, 54, (it, lf) =>
                {
                    _mMainForm.ShowPanel(MainFrame.PageSwitchSrv);
                }, DockStyle.Top);

            CImageText fn_bluetooth = builder
                .SetLeftImage(Properties.Resources.bluetooth)
                .SetLeftText(YStrings.Setup.Init)
                .Build(102, Width, 54, (it, lf) =>
                {
                    _mMainForm.ShowPanel(MainFrame.PageBlueTooth);
                }, DockStyle.Top);

            CImageText fn_update = null;
            if (!YCache.Cache.Online)
            {
                fn_update = builder
                    .SetLeftImage(Properties.Resources.download)
                    .SetLeftText(YStrings.Setup.Update)
                    .Build(103, Width, 54, (it, lf) =>
                    {
                        _mMainForm.ShowPanel(MainFrame.PageUpdate);
                    }, DockStyle.Top);
            }

            CImageText fn_lang = builder
                .SetLeftImage(Properties.Resources.language, 36, false)
                .SetLeftText(YTextMap.Get(YStrings.Setup.SwitchLang) + "(" +
                             YTextMap.LanguageName + ")")
                .Build(104, Width, 54, (it, lf) =>
                {
                    _mMainForm.ShowPanel(MainFrame.PageLang);
                }, DockStyle.Top);

            CImageText fn_net = builder
                .SetLeftImage(Properties.Resources.CHNET, 36, false)
                .SetLeftText(YTextMap.Get(YStrings.Setup.Net))
                .Build(104, Width, 54, (it, lf) =>
                {
                    _mMainForm.ShowPanel(MainFrame.PageNet);
                }, DockStyle.Top);

            CImageText fn_hst = builder
                .SetLeftImage(Properties.Resources.hotspot, 36, false)
                .SetLeftText(YTextMap.Get(YStrings.Setup.Hotspot))
                .Build(106, Width, 54, (it, lf) =>
                {
                    _mMainForm.ShowPanel(MainFrame.PageHotspot);
                }, DockStyle.Top);

            if (YCache.Cache.Online)
            {
                _fnClear = builder
                    .SetLeftImage(Properties.Resources.clear, 36, false)
                    .SetLeftText(YTextMap.Get(YStrings.Setup.Clear))
                    .Build(105, Width, 54, (it, lf) =>
                    {
                        ShowWorkingCircle(_fnClear, 5000, _fnClear.Width - 24);
                        Tasks.StartTask(null, p =>
                        {
                            Thread.Sleep(1000);
                            foreach (var file in Directory.GetFiles(Resource.GetWebPath(), "*.*", SearchOption.AllDirectories))
                            {
                                if (!YImage.IsImageFile(file))
                                    YFile.Delete(file);
                            }
                            if (ResourceDownloader.DownloadIndexHtml())
                                YCache.Cache.RefreshIndex = true;
                            return null;
                        }, r =>
                        {
                            HideWorkingCircle(_fnClear);
                        }, null);
                    }, DockStyle.Top);
            }

            panelContainer.Controls.Add(fn_hst);
            panelContainer.Controls.Add(fn_net);
            if (YCache.Cache.Online && _fnClear != null)
                panelContainer.Controls.Add(_fnClear);
            panelContainer.Controls.Add(fn_bluetooth);
            panelContainer.Controls.Add(fn_lang);
            if (!YCache.Cache.Online && fn_update != null)
                panelContainer.Controls.Add(fn_update);
            panelContainer.Controls.Add(fn_server);
            panelContainer.Controls.Add(fn_bind);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageSetup));
            titleBar = new CTitle();
            panelContainer = new Panel();
            panelSet = new Panel();
            panelSet.SuspendLayout();
            SuspendLayout();
            // 
            // titleBar
            // 
            titleBar.AutoInvalidate = false;
            titleBar.Dock = DockStyle.Top;
            titleBar.Font = new Font("Consolas", 9F);
            titleBar.Id = 0;
            titleBar.KeyValues = (Dictionary<string, object>)resources.GetObject("titleBar.KeyValues");
            titleBar.Location = new Point(0, 0);
            titleBar.Margin = new Padding(0);
            titleBar.Name = "titleBar";
            titleBar.Size = new Size(412, 48);
            titleBar.TabIndex = 0;
            // 
            // panelContainer
            // 
            panelContainer.AutoScroll = true;
            panelContainer.Dock = DockStyle.Fill;
            panelContainer.Location = new Point(0, 0);
            panelContainer.Name = "panelContainer";
            panelContainer.Size = new Size(412, 472);
            panelContainer.TabIndex = 6;
            // 
            // panelSet
            // 
            panelSet.AutoScroll = true;
            panelSet.Controls.Add(panelContainer);
            panelSet.Dock = DockStyle.Fill;
            panelSet.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            panelSet.Location = new Point(0, 48);
            panelSet.Name = "panelSet";
            panelSet.Size = new Size(412, 472);
            panelSet.TabIndex = 1;
            // 
            // PageSetup
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(485, 520);
            Controls.Add(panelSet);
            Controls.Add(titleBar);
            Name = "PageSetup";
            Text = "CSetup";
            panelSet.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
