/*
 * Shows the device's wireless hotspot settings and lets the user start or stop the hotspot. On
 * opening, the form reads the current name, password and running state from
 * DeviceManager.Manager.BlueTooth into its text boxes. Start checks the password before handing
 * the name and password to the device, and stop asks the device to stop. After each action the
 * read-only status box is filled again from isHotspotStart().
 */
using System;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using System.Windows.Forms;
using ValtaNo;
using PC_CCDP.layer;
using CCDPRefDll.PC_CCDP.device;
using PC_CCDP.Properties;
using CCDPBaseControl;

namespace PC_CCDP.ccdp
{
    public partial class PageHotspot : Form
    {
        /// <summary>
        /// Used only by the title bar's back arrow, to return to the setup page.
        /// </summary>
        private readonly MainFrame _mMainForm;
        public PageHotspot(MainFrame mainForm)
        {
            _mMainForm = mainForm;
            // InitializeComponent must run first: it creates the controls whose designer texts are
            // then replaced with localized strings, and InitializeOther fills them.
            InitializeComponent();
            InitializeTitleBar();
            groupBoxOpe.Text = YTextMap.Get(YStrings.Hotspot.ConfigWifi);
            labelBlueToothName.Text = YTextMap.Get(YStrings.Hotspot.WifiStatus);
            labelWIFI.Text = YTextMap.Get(YStrings.Hotspot.WifiName);
            labelPassword.Text = YTextMap.Get(YStrings.Hotspot.Password);
            buttonConfigure.Text = YTextMap.Get(YStrings.Hotspot.Set1);
            buttonStop.Text = YTextMap.Get(YStrings.Hotspot.Set2);
            InitializeOther();
        }
        private void InitializeTitleBar()
        {
            this.ccdpTitleBar.Xbuilder.SetTitle(YStrings.Title.Hotspot, 128, 128).SetLeftImage(Resources.backward, 20, (Item it, bool lf) =>
            {
                // Going back shows the setup page on the main frame, then closes and disposes this
                // form, so each visit builds a new PageHotspot.
                _mMainForm.ShowPanel(MainFrame.PageSetup, null);
                this.Close();
                this.Dispose(true);
                return true;
            }).Build();
        }

        private void buttonConfigure_Click(object sender, EventArgs e)
        {
            string wifiName = this.textBoxWifiName.Text;
            string wifiPassword = this.textBoxPassword.Text;

            // A password equal to the literal eight asterisks gets the same tip as a short one,
            // and no start is attempted.
            if (wifiPassword == "********")
            {
                MessageBox.Show(YTextMap.Get(YStrings.Hotspot.PasswordTip));
            }
            else
            {
                // Fewer than 8 characters is rejected: "abc1234" (7) shows the tip, "abc12345" (8)
                // starts the hotspot.
                if (wifiPassword.Length < 8)
                {
                    MessageBox.Show(YTextMap.Get(YStrings.Hotspot.PasswordTip));
                }
                else
                {
                    DeviceManager.Manager.BlueTooth.StartHotspot(wifiName, wifiPassword);
                }
            }
            // Runs even when the password was rejected, so the status shows the device's actual
            // state, not whether this click did anything.
            if (DeviceManager.Manager.BlueTooth.isHotspotStart())
                this.textBoxStatus.Text = YTextMap.Get(YStrings.Hotspot.Set3);
            else
                this.textBoxStatus.Text = YTextMap.Get(YStrings.Hotspot.Set4);
        }

        private void InitializeOther()
        {
            string name = DeviceManager.Manager.BlueTooth.GetHotspotName();
            string password = DeviceManager.Manager.BlueTooth.GetHotspotPassword();
            DeviceManager.Manager.BlueTooth.GetHotspotState();

            this.textBoxWifiName.Text = name;
            this.textBoxPassword.Text = password;
            if (DeviceManager.Manager.BlueTooth.isHotspotStart())
                this.textBoxStatus.Text = YTextMap.Get(YStrings.Hotspot.Set3);
            else
                this.textBoxStatus.Text = YTextMap.Get(YStrings.Hotspot.Set4);
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            // Stop does no checks; the status below is read back from the device, not assumed to
            // be stopped.
            DeviceManager.Manager.BlueTooth.StopHotspot();

            if (DeviceManager.Manager.BlueTooth.isHotspotStart())
                this.textBoxStatus.Text = YTextMap.Get(YStrings.Hotspot.Set3);
            else
                this.textBoxStatus.Text = YTextMap.Get(YStrings.Hotspot.Set4);

        }
    }
}
