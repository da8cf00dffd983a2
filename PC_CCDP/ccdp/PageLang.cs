/*
 * Lets the user switch the program between Chinese and English. Each row is a clickable
 * CLabelTextText, the row for the current language gets an orange check mark, and the French row
 * is hidden. Choosing the other language and confirming saves it, flushes the configuration, and
 * shuts the program down so it reopens in the new language.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using CCDPBaseControl;
using ValtaNo;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using PC_CCDP.Properties;
using CCDPRefDll.PC_CCDP.common;
using System.Diagnostics;
using System.Threading;
using CCDPRefDll.PC_CCDP.device;
using PC_CCDP.layer;

namespace PC_CCDP.ccdp
{
    public partial class PageLang : BoxedForm
    {
        private readonly MainFrame _mMainForm;
        public PageLang(MainFrame mainForm)
        {
            _mMainForm = mainForm;
            InitializeComponent();
            InitializeTitleBar();
            labelChn.LeftText = YTextMap.Get(YStrings.Lang.LangChn);
            labelEng.LeftText = YTextMap.Get(YStrings.Lang.LangEng);
            // Hidden, so only Chinese and English can be chosen.
            labelFra.Visible = false;
            // If neither language is current, no row gets the check mark.
            if (YTextMap.IsChn)
            {
                labelChn.RightTextColor = Color.Orange;
                labelChn.RightText = "√";
            }
            else if (YTextMap.IsEng)
            {
                labelEng.RightTextColor = Color.Orange;
                labelEng.RightText = "√";
            }
        }
        private void InitializeTitleBar()
        {
            titleBar.Xbuilder.SetTitle(YStrings.Title.SwitchLang, 128, 128).SetLeftImage(Resources.backward, 20, (Item it, bool lf) => {
                _mMainForm.ShowPanel(MainFrame.PageSetup, null);
                this.Close();
                this.Dispose(true);
                return true;
            }).Build();
        }
        private void labelChn_OnItemClick(Object item, bool left)
        {
            // Clicking the language already in use does nothing.
            if (!YTextMap.IsChn)
            {
                if (YMessageBox.ShowChooseYesNo(YTextMap.Get(YStrings.Lang.LangSwicth), null) == DialogResult.Yes)
                {
                    YTextMap.CurrentLang = Lang.LanguageChn;
                    YCache.Cache.Language = Lang.LanguageChn;
                    // The flush runs before any shutdown step begins, so it finishes before the
                    // process can be killed.
                    YCacheFunction.Configure.Flush();
                    // A foreground thread that keeps the process alive: after 3 seconds it stops
                    // the device process and closes and kills this process, ending it even if the
                    // main frame's own shutdown has not.
                    new Thread(() => {
                            Thread.Sleep(3000);
                            DeviceManager.Manager.Device.ExitProcess();
                            System.Diagnostics.Process.GetCurrentProcess().CloseMainWindow();
                            System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }).Start();
                    // Runs at once on the UI thread, while the helper thread is still in its
                    // 3-second sleep.
                    _mMainForm.ShutDownApplication();
                }
            }
        }
        private void labelEng_OnItemClick(Object item, bool left)
        {
            // Same steps as the Chinese row, with English as the target language.
            if (!YTextMap.IsEng)
            {
                if (YMessageBox.ShowChooseYesNo(YTextMap.Get(YStrings.Lang.LangSwicth), null) == DialogResult.Yes)
                {
                    YTextMap.CurrentLang = Lang.LanguageEng;
                    YCache.Cache.Language = Lang.LanguageEng;
                    YCacheFunction.Configure.Flush();
                    new Thread(() => {
                            Thread.Sleep(3000);
                            DeviceManager.Manager.Device.ExitProcess();
                            System.Diagnostics.Process.GetCurrentProcess().CloseMainWindow();
                            System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }).Start();
                    _mMainForm.ShutDownApplication();
                }
            }
        }
    }
}
