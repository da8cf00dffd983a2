/*
 * Drives Bluetooth-based Wi-Fi setup for a device. The user opens a serial port, scans for nearby
 * Bluetooth modules, picks one, and sends it a network name, password and encryption code. Serial
 * output reaches HandleReceiver through the static delegate handed to StartSerialPort, then
 * CallbackReceiver, HandleMessage and OnInvokeMessage. HandleReceiver appends each fragment to the
 * shared _mBuffer and acts once a list, a join or a send result can be parsed from it. After the
 * settings are accepted, device-manager announcements come in through DeviceListener, and a
 * matching name makes the page store and bind that device and move to the next panel. Button Tag
 * values record which toggle state each button is in, and the port must be open before scanning or
 * configuring.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CCDPDeviceRefDll;
using CCDPRefDll.tools;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.log;
using PC_CCDP.layer;
using YArray = CCDPRefDll.PC_CCDP.tools.YTool.YArray;
using YString = CCDPRefDll.PC_CCDP.tools.YTool.YString;
using YStrings = CCDPRefDll.PC_CCDP.CCDPCommon.YStrings;
using YTextMap = CCDPRefDll.PC_CCDP.CCDPCommon.YTextMap;

namespace PC_CCDP.ccdp
{
    /// <summary>
    /// Every Timer here resolves to System.Windows.Forms.Timer, since that is the only imported
    /// namespace that defines one, so all ticks run on the UI thread alongside the click handlers.
    /// </summary>
    public class PageChooseBlueTooth : ValtaNo.BoxedForm
    {
        /// <summary>
        /// These strings are both the combo items and the keys GetWifiEncryptType compares against,
        /// so changing one changes the code sent.
        /// </summary>
        private const string WifiEncryptWpa = "WPA_WPA2";
        private const string WifiEncryptWep = "WEP";
        private const string WifiEncryptOpen = "OPEN";
        /// <summary>
        /// Used only to switch panels. The page never closes or disposes the frame.
        /// </summary>
        private readonly MainFrame _mMainFrame;
        /// <summary>
        /// Maps display text to port name and is rebuilt by InitializeSerialPort. The prompt item
        /// is never a key, so choosing it fails the ContainsKey check in buttonOpen_Click.
        /// </summary>
        private readonly Dictionary<string, string> _mSerialPorts;
        /// <summary>
        /// One tooltip shared by the serial combo's draw and mouse handlers.
        /// </summary>
        private ToolTip _mToolTip;
        /// <summary>
        /// True only between a successful StartSerialPort and CloseSerialPort. Scan and Configure
        /// both refuse to start while it is false.
        /// </summary>
        private bool _mHasOpenedSerialPort;
        /// <summary>
        /// Ticks once per second while a Configure attempt runs, and is null otherwise.
        /// </summary>
        private Timer _mTimerConfigure;
        /// <summary>
        /// Static, so every new page overwrites it with its own handler. StartSerialPort receives
        /// whatever it holds when Open is clicked.
        /// </summary>
        private static DelegateReceiver _mDelegateReceiver;


        /// <summary>
        /// Each line from EnumSerialPort is one port. Within a line, field 0 is the port name
        /// passed to StartSerialPort and field 1 is the text shown in the combo box.
        /// </summary>
        private readonly string[] _seperateN = new[] {"\r\n"};

        /// <summary>
        /// Split is called with RemoveEmptyEntries, so an empty field is dropped and the fields
        /// after it move down one position.
        /// </summary>
        private readonly string[] _seperateL = new[] {"-!=!-"};
        /// <summary>
        /// MAC to device name for every device still counted as present.
        /// </summary>
        private readonly Dictionary<string, string> _mBluetoothDevices = new Dictionary<string, string>();
        /// <summary>
        /// MAC to the number of further counted lists it may be missing from before removal.
        /// </summary>
        private readonly Dictionary<string, int> _mBluetoothCountdown = new Dictionary<string, int>();
        /// <summary>
        /// Holds serial text across callbacks until a complete reply can be parsed. The list, join
        /// and send states all append to this one buffer, so StopScan empties it to keep one
        /// command's leftovers out of the next.
        /// </summary>
        private string _mBuffer;
        /// <summary>
        /// Holds the pending one-shot rescan, or null when none is queued.
        /// </summary>
        private Timer _mTimerTaskScan;
        /// <summary>
        /// Holds the three-second delay that follows stopping a scan, or null when none is pending.
        /// </summary>
        private Timer _mTimerTaskScanWait;
        /// <summary>
        /// Set once the Bluetooth link reports connected, and cleared when a different device is
        /// clicked. It also lets InnerResponseImportant accept announcements.
        /// </summary>
        private bool _mHasConnectDevice;
        /// <summary>
        /// Gates HandleReceiver. Serial callbacks that arrive while it is false are dropped without
        /// touching _mBuffer.
        /// </summary>
        private bool _mProcessReceive;
        /// <summary>
        /// Added at most once per page in buttonConfigure_Click, and removed and nulled in
        /// BeforeCloseForm.
        /// </summary>
        private DeviceListener _mListener;
        /// <summary>
        /// Reset at the start of each Configure attempt and set when the device reports send status
        /// 0.
        /// </summary>
        private bool _mAlreadySendWifiSetting;
        /// <summary>
        /// Limits the success box to once per attempt even if several matching announcements
        /// arrive.
        /// </summary>
        private bool _mHasShowSuccessMessageBox;
        /// <summary>
        /// Recorded when a row is clicked, and used by buttonConfigure_Click when the name is no
        /// longer in _mBluetoothDevices.
        /// </summary>
        private string _mSelectedBluetoothMac;
        /// <summary>
        /// Set to the target MAC when Configure starts and cleared by StopConfigure.
        /// </summary>
        private string mMac;
        /// <summary>
        /// Compared against each announced device name. It is empty outside a Configure attempt, so
        /// nothing matches then.
        /// </summary>
        private string mBluetoothName;
        private bool _mInQE;
        /// <summary>
        /// Becomes true on a mouse click on the serial combo and false when the list closes or the
        /// mouse leaves. comboBoxSerial_DrawItem shows the tooltip only while it is true.
        /// </summary>
        private bool _mShowToolTip;

        /// <summary>
        /// InitializeComponent must run first, because the later initializers set text and items on
        /// the controls it creates.
        /// </summary>
        public PageChooseBlueTooth(MainFrame mainFrame)
        {
            _mMainFrame = mainFrame;
            _mSerialPorts = new Dictionary<string, string>();
            InitializeComponent();
            InitializeTitleBar();
            InitializeControls();
            InitializeSerialPort();
            // The handler is stored before any port can be opened, because StartSerialPort is
            // called only from the Open button.
            _mDelegateReceiver = CallbackReceiver;
            _mHasConnectDevice = false;
            // Starts true, so callbacks after the port opens are processed even before a scan
            // starts.
            _mProcessReceive = true;
            _mSelectedBluetoothMac = "";
            mMac = "";
            mBluetoothName = "";
        }

        /// <summary>
        /// Fills in the Wi-Fi name from outside the page. Nothing else on the page changes.
        /// </summary>
        public void SetWifiName(string wifiName)
        {
            textBoxWifiName.Text = wifiName;
        }

        /// <summary>
        /// Each way of closing the form passes through here, so listener, port and timers are
        /// released even when the form closes without the back button.
        /// </summary>
        private void PageChooseBlueTooth_FormClosing(object sender, FormClosingEventArgs e)
        {
            BeforeCloseForm();
        }

        /// <summary>
        /// Parameters are ignored. All setup happens in the constructor.
        /// </summary>
        public override void OnEnter(Dictionary<string, object> param)
        {
        }

        /// <summary>
        /// Every released field is set to null, so a second call does nothing for those.
        /// </summary>
        private void BeforeCloseForm()
        {
            // The listener is removed from the manager before the reference is dropped, so it
            // stops forwarding announcements to a closing page.
            if (_mListener != null)
            {
                DeviceManager.Manager.RemoveListener(_mListener);
                _mListener = null;
            }
            // Called whether or not a port was ever opened.
            DeviceManager.Manager.BlueTooth.StopSerialPort();
            if (_mTimerTaskScan != null)
            {
                _mTimerTaskScan.Stop();
                _mTimerTaskScan.Dispose();
                _mTimerTaskScan = null;
            }
            if (_mTimerConfigure != null)
            {
                _mTimerConfigure.Stop();
                _mTimerConfigure.Dispose();
                _mTimerConfigure = null;
            }
            if (_mTimerTaskScanWait != null)
            {
                _mTimerTaskScanWait.Stop();
                _mTimerTaskScanWait.Dispose();
                _mTimerTaskScanWait = null;
            }
        }

        /// <summary>
        /// Builds the title bar with a localized title and a back arrow that runs OnTitleLeftClick.
        /// </summary>
        private void InitializeTitleBar()
        {
            ccdpTitleBar.Xbuilder
                        .SetTitle(YTextMap.Get(YStrings.Title.BluetoothWifi), 128, 128)
                        .SetLeftImage(Properties.Resources.backward, 20, (it, lf) =>
                                                                         {
                                                                             OnTitleLeftClick();
                                                                             return true;
                                                                         })
                        .Build();
        }

        /// <summary>
        /// The port is closed before switching panels, then the form is closed and disposed.
        /// </summary>
        private void OnTitleLeftClick()
        {
            CloseSerialPort();
            _mMainFrame.ShowPanel(MainFrame.PageBlueTooth, null);
            // Close raises FormClosing, which runs BeforeCloseForm and calls StopSerialPort a
            // second time after CloseSerialPort.
            Close();
            Dispose();
        }

        /// <summary>
        /// Fills the encryption choices and localized labels, and hides the status, progress and
        /// busy indicators. Scan stays disabled until a port opens and Configure until a device is
        /// picked.
        /// </summary>
        private void InitializeControls()
        {
            _mToolTip = new ToolTip();
            comboBoxEncrypt.Items.Add(WifiEncryptWpa);
            comboBoxEncrypt.Items.Add(WifiEncryptWep);
            comboBoxEncrypt.Items.Add(WifiEncryptOpen);
            // The combo starts on WPA_WPA2, so GetWifiEncryptType returns 2 unless the user
            // changes it.
            comboBoxEncrypt.Text = WifiEncryptWpa;
            labelStatus.Visible = false;
            progressBar.Visible = false;
            // StartConfigureProgress later sets the maximum to 30 before the bar is ever shown.
            progressBar.Maximum = 15;
            progressBar.Minimum = 0;
            pictureBoxBusy.Visible = false;
            groupBoxSerial.Text = YTextMap.Get(YStrings.Bluetooth.Serialport);
            buttonOpen.Text = YTextMap.Get(YStrings.Bluetooth.OpenPort);
            labelSerial.Text = YTextMap.Get(YStrings.Bluetooth.SelectPort);
            groupBoxBlueTooth.Text = YTextMap.Get(YStrings.Bluetooth.SelectDevice);
            buttonScan.Text = YTextMap.Get(YStrings.Bluetooth.Scan);
            groupBoxOpe.Text = YTextMap.Get(YStrings.Bluetooth.Config);
            buttonConfigure.Text = YTextMap.Get(YStrings.Bluetooth.Start);
            labelEncrypt.Text = YTextMap.Get(YStrings.Bluetooth.WifiType);
            labelPassword.Text = YTextMap.Get(YStrings.Bluetooth.Password);
            labelWIFI.Text = YTextMap.Get(YStrings.Bluetooth.WifiName);
            labelBlueToothName.Text = YTextMap.Get(YStrings.Bluetooth.Device);
            buttonScan.Enabled = false;
            buttonConfigure.Enabled = false;
            // Cleared on entry; GotoConnectToDev sets it again only after a device is found.
            YCache.Cache.AutoConnectDevId = YCache.Cache.AutoConnectDevName = null;
        }

        /// <summary>
        /// Rebuilds the port list from EnumSerialPort. For a line such as "COM3-!=!-USB Serial
        /// (COM3)", the combo shows "USB Serial (COM3)" and _mSerialPorts maps that text to "COM3".
        /// The pictureBoxRefresh click runs this again.
        /// </summary>
        private void InitializeSerialPort()
        {
            // The selection is reset before the items are cleared, so no stale index points into
            // the new list.
            comboBoxSerial.SelectedIndex = -1;
            comboBoxSerial.Items.Clear();
            var ports = DeviceManager.Manager.BlueTooth.EnumSerialPort();
            // With no ports, the only item is a message. The method returns without selecting it
            // or touching _mSerialPorts.
            if (string.IsNullOrEmpty(ports))
            {
                comboBoxSerial.Items.Add(YTextMap.Get(YStrings.Bluetooth.NoSerialport));
                return;
            }
            _mSerialPorts.Clear();
            comboBoxSerial.Items.Add(YTextMap.Get(YStrings.Bluetooth.SelectPort2));
            // "\r\n" splits ports, and RemoveEmptyEntries drops blank lines, including one after a
            // trailing newline.
            var items = ports.Split(_seperateN, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in items)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                var data = item.Split(_seperateL, StringSplitOptions.RemoveEmptyEntries);
                comboBoxSerial.Items.Add(YArray.AtItem(data, 1));
                // Keyed by display text. A repeated display text shows twice but maps to the last
                // port name.
                _mSerialPorts[YArray.AtItem(data, 1)] = YArray.AtItem(data, 0);
            }
            // Index 0 is the prompt item, which is not in _mSerialPorts, so opening without
            // choosing a port hits the warning in buttonOpen_Click.
            comboBoxSerial.SelectedIndex = 0;
        }

        /// <summary>
        /// The tooltip repeats the highlighted entry's full text beside the list, but only after a
        /// mouse click on the combo. Closing the list, leaving the control, or drawing with no
        /// valid index hides it again.
        /// </summary>
        private void comboBoxSerial_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index outside the items happens when the closed combo draws with nothing
            // selected. The tooltip is hidden and its flag reset.
            if (e.Index < 0 || e.Index >= comboBoxSerial.Items.Count)
            {
                _mToolTip.Hide(comboBoxSerial);
                _mShowToolTip = false;
                return;
            }
            // DrawMode is OwnerDrawFixed, so this handler paints both the background and the text
            // of every row.
            e.DrawBackground();
            e.Graphics.DrawString(comboBoxSerial.Items[e.Index].ToString(), e.Font, System.Drawing.Brushes.Black, e.Bounds);
            if (!_mShowToolTip)
            {
                _mToolTip.Hide(comboBoxSerial);
            } else if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // The tooltip is placed at the bottom-right corner of the highlighted row, so it
                // does not cover the list.
                _mToolTip.Show(comboBoxSerial.Items[e.Index].ToString(), comboBoxSerial, e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Closing the drop-down ends tooltip display until the next mouse click.
        /// </summary>
        private void comboBoxSerial_DropDownClosed(object sender, EventArgs e)
        {
            _mToolTip.Hide(comboBoxSerial);
            _mShowToolTip = false;
        }

        /// <summary>
        /// Only a mouse click turns on the tooltip, so opening the list from the keyboard shows no
        /// tooltip.
        /// </summary>
        private void comboBoxSerial_MouseClick(object sender, MouseEventArgs e)
        {
            _mShowToolTip = true;
        }

        /// <summary>
        /// Leaving the control hides the tooltip and clears the flag, the same as closing the list.
        /// </summary>
        private void comboBoxSerial_MouseLeave(object sender, EventArgs e)
        {
            _mToolTip.Hide(comboBoxSerial);
            _mShowToolTip = false;
        }

        /// <summary>
        /// Tag null means the port is closed and 1 means open, so the same button toggles. Refresh
        /// paints the busy icon before the blocking open.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // Tag is boxed, and any non-null value counts as open.
            var v = buttonOpen.Tag;
            if (v == null)
            {
                buttonOpen.Enabled = false;
                pictureBoxBusy.Visible = true;
                // Refresh paints the busy icon synchronously, because the UI thread is busy until
                // StartSerialPort returns.
                pictureBoxBusy.Refresh();
                var text = comboBoxSerial.Text;
                // Each failure path re-enables the button and hides the busy icon before
                // returning, so the page never stays locked.
                if (string.IsNullOrEmpty(text))
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Bluetooth.SelectPort3));
                    buttonOpen.Enabled = true;
                    pictureBoxBusy.Visible = false;
                    return;
                }
                // The prompt item and the no-ports message are not keys, so either one lands here.
                if (!_mSerialPorts.ContainsKey(text))
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Bluetooth.SelectPort3));
                    buttonOpen.Enabled = true;
                    pictureBoxBusy.Visible = false;
                    return;
                }
                var port = _mSerialPorts[text];
                // The static _mDelegateReceiver is passed, so whichever page was built most
                // recently gets the callbacks.
                if (!DeviceManager.Manager.BlueTooth.StartSerialPort(port, _mDelegateReceiver))
                {
                    // A false return is reported to the user as the port being occupied.
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Bluetooth.Occupied));
                    buttonOpen.Enabled = true;
                    pictureBoxBusy.Visible = false;
                    return;
                }
                _mHasOpenedSerialPort = true;
                buttonOpen.Text = YTextMap.Get(YStrings.Bluetooth.ClosePort);
                buttonOpen.Tag = 1;
                buttonOpen.Enabled = true;
                // Scanning becomes possible only after a successful open.
                buttonScan.Enabled = true;
                pictureBoxBusy.Visible = false;
            }
            else
            {
                // A second click on the same button closes the port.
                CloseSerialPort();
            }
        }

        /// <summary>
        /// Configuration and scanning are stopped before the port, so their timers cannot fire
        /// against a closed port.
        /// </summary>
        private void CloseSerialPort()
        {
            // A non-null Tag means that operation is running, so only active work is stopped.
            if (buttonConfigure.Tag != null)
            {
                StopConfigure();
            }
            if (buttonScan.Tag != null)
            {
                StopScan();
            }
            DeviceManager.Manager.BlueTooth.StopSerialPort();
            _mHasOpenedSerialPort = false;
            buttonOpen.Text = YTextMap.Get(YStrings.Bluetooth.OpenPort);
            buttonOpen.Tag = null;
            // Scan stays enabled after closing, but buttonScan_Click checks _mHasOpenedSerialPort
            // and warns instead of scanning.
            _mProcessReceive = false;
        }

        /// <summary>
        /// Tag null means no scan is running. Stopping disables both buttons for 3 seconds, and
        /// StopScanWait restores them afterwards.
        /// </summary>
        private void buttonScan_Click(object sender, EventArgs e)
        {
            // This check runs before the Tag check, so even stopping a scan needs an open port.
            if (!_mHasOpenedSerialPort)
            {
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Bluetooth.OpenPortFirst));
                return;
            }
            if (buttonScan.Tag == null)
            {
                // Only the visible list is cleared. _mBluetoothDevices and the counters keep their
                // entries.
                listBoxBlueTooth.Items.Clear();
                buttonScan.Enabled = false;
                buttonConfigure.Enabled = false;
                pictureBoxBusy.Visible = true;
                pictureBoxBusy.Refresh();
                // The busy icon is already painted when this two-second pause starts, and the scan
                // command is sent after it.
                System.Threading.Thread.Sleep(2000);
                DeviceManager.Manager.BlueTooth.ScanBluetooth();
                buttonScan.Text = YTextMap.Get(YStrings.Bluetooth.StopScan);
                buttonScan.Tag = 1;
                // Receiving is turned on so that CMD_AT_LIST replies are processed.
                _mProcessReceive = true;
                buttonScan.Enabled = true;
            }
            else
            {
                buttonScan.Enabled = false;
                buttonConfigure.Enabled = false;
                // The busy icon stays visible and both buttons stay disabled until this timer
                // fires StopScanWait three seconds later.
                _mTimerTaskScanWait = new Timer {Interval = 3000};
                _mTimerTaskScanWait.Tick += StopScanWait;
                _mTimerTaskScanWait.Start();
                // StopScan runs after the wait timer starts. StopScan does not touch
                // _mTimerTaskScanWait, so the wait still fires.
                StopScan();
            }
        }

        /// <summary>
        /// Configure comes back only if a device name is filled in.
        /// </summary>
        private void StopScanWait(object sender, EventArgs e)
        {
            // One-shot: the timer stops itself and the field is cleared on the first tick.
            _mTimerTaskScanWait.Stop();
            _mTimerTaskScanWait = null;
            buttonScan.Enabled = true;
            if (textBoxBlueToothName.Text.Length > 0)
            {
                buttonConfigure.Enabled = true;
            }
            pictureBoxBusy.Visible = false;
        }

        /// <summary>
        /// Only the list box is cleared. The remembered devices and their counters persist, so the
        /// first list of the next scan can still show them.
        /// </summary>
        private void StopScan()
        {
            buttonScan.Text = YTextMap.Get(YStrings.Bluetooth.Scan);
            // A null Tag makes the next Scan click start a new scan.
            buttonScan.Tag = null;
            // Cancels any queued rescan so no scan command goes out after stopping.
            if (_mTimerTaskScan != null)
            {
                _mTimerTaskScan.Stop();
                _mTimerTaskScan = null;
            }
            // Emptying the buffer keeps a half-received list from being joined to the next
            // command's output.
            _mBuffer = "";
            _mProcessReceive = false;
            listBoxBlueTooth.Items.Clear();
        }

        /// <summary>
        /// The list uses OwnerDrawVariable, and every row is given the same 24-pixel height.
        /// </summary>
        private void listBoxBlueTooth_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            e.ItemHeight = 24;
        }

        /// <summary>
        /// Each row is filled with the background color the event supplies, then its text is drawn
        /// vertically centered.
        /// </summary>
        private void listBoxBlueTooth_DrawItem(object sender, DrawItemEventArgs e)
        {
            using (var back = new System.Drawing.SolidBrush(e.BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            // A negative index happens when the list draws with no items. Only the background and
            // the focus rectangle are drawn then.
            if (e.Index >= 0)
            {
                using (var sf = new System.Drawing.StringFormat {LineAlignment = System.Drawing.StringAlignment.Center})
                using (var fore = new System.Drawing.SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(((ListBox) sender).Items[e.Index].ToString(), e.Font, fore, e.Bounds, sf);
                }
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Clicking the already chosen name changes nothing. A different name clears
        /// _mHasConnectDevice so the next Configure connects to it first.
        /// </summary>
        private void listBoxBlueTooth_MouseClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 for a click below the last row, and the range check drops
            // that case.
            var index = listBoxBlueTooth.IndexFromPoint(e.X, e.Y);
            if (index < 0 || index >= listBoxBlueTooth.Items.Count)
            {
                return;
            }
            listBoxBlueTooth.SelectedIndex = index;
            if (listBoxBlueTooth.SelectedIndex != -1)
            {
                var name = listBoxBlueTooth.Items[index].ToString();
                if (YString.Compare(name, textBoxBlueToothName.Text))
                {
                    return;
                }
                textBoxBlueToothName.Text = name;
                // The MAC comes from the first dictionary entry whose name matches. If none
                // matches, the previous _mSelectedBluetoothMac is kept.
                foreach (var item in _mBluetoothDevices)
                {
                    if (item.Value == name)
                    {
                        _mSelectedBluetoothMac = item.Key;
                        break;
                    }
                }
                _mHasConnectDevice = false;
                // Picking a device is enough to enable Configure. The port and Wi-Fi checks run in
                // buttonConfigure_Click.
                buttonConfigure.Enabled = true;
            }
        }

        /// <summary>
        /// "error" and "nothing" ask for manual entry. "ok" fills in the connected network name, or
        /// opens the Wi-Fi page with this page as "parent" if there is none. Other results do
        /// nothing, and exceptions are only logged.
        /// </summary>
        private void buttonWifi_Click(object sender, EventArgs e)
        {
            // An empty or null query result is treated the same as a status of "error" or
            // "nothing".
            var wifiList = DeviceManager.Manager.BlueTooth.QueryWifiName();
            if (string.IsNullOrEmpty(wifiList))
            {
                YMessageBox.ShowInformation(YTextMap.Get(YStrings.Bluetooth.ManualWifi));
                return;
            }
            try
            {
                // The status string decides the path, and any unlisted value leaves the text box
                // untouched.
                var status = Wifi.GetWifiStatus(wifiList);
                switch (status)
                {
                    case "error":
                    case "nothing":
                        YMessageBox.ShowInformation(YTextMap.Get(YStrings.Bluetooth.ManualWifi));
                        break;
                    case "ok":
                        var connected = Wifi.GetWifiConnectedInfo(wifiList);
                        if (!string.IsNullOrEmpty(connected))
                        {
                            textBoxWifiName.Text = connected;
                            break;
                        }
                        // The dictionary passes this page as "parent", so the Wi-Fi page can refer
                        // back to it.
                        _mMainFrame.ShowPanel(MainFrame.PageWifi, new Dictionary<string, object> {{"parent", this}});
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace and the source are logged. The message is not shown to the
                // user.
                PCLogger.warn(ex.StackTrace);
                PCLogger.warn(ex.Source);
            }
        }

        /// <summary>
        /// Tag null means idle, and a second click while configuring cancels. A password is
        /// required unless OPEN is chosen. The device MAC comes from the name lookup, falling
        /// back to the MAC recorded when the row was clicked.
        /// </summary>
        private void buttonConfigure_Click(object sender, EventArgs e)
        {
            // Clicking while Tag is 1 runs StopConfigure and cancels the attempt.
            if (buttonConfigure.Tag == null)
            {
                if (!_mHasOpenedSerialPort)
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Bluetooth.OpenPortFirst));
                    return;
                }
                // This box is read-only and is filled only by clicking a row in the device list.
                var blueToothName = textBoxBlueToothName.Text;
                if (string.IsNullOrEmpty(blueToothName))
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Bluetooth.SelectDevice));
                    return;
                }
                var blueTooth = "";
                foreach (var item in _mBluetoothDevices)
                {
                    if (item.Value == blueToothName)
                    {
                        blueTooth = item.Key;
                        break;
                    }
                }
                // If neither lookup finds a MAC, blueTooth stays empty and ConnectBluetooth is
                // called with an empty string.
                if (string.IsNullOrEmpty(blueTooth))
                {
                    blueTooth = _mSelectedBluetoothMac;
                }
                var wifiName = textBoxWifiName.Text;
                if (string.IsNullOrEmpty(wifiName))
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Bluetooth.NoWifi));
                    return;
                }
                var wifiPassword = textBoxPassword.Text;
                // Code 0 is OPEN, the only type that accepts an empty password.
                if (string.IsNullOrEmpty(wifiPassword) && GetWifiEncryptType() != 0)
                {
                    YMessageBox.ShowWarn(YTextMap.Get(YStrings.Bluetooth.NoPassword));
                    return;
                }
                // The current device binding is dropped first so the announcement of the newly
                // configured device can be matched. The listener is added only once per page.
                DeviceManager.Manager.Device.broadcast_unbind();
                YCacheFunction.Device.Disconnect();
                if (_mListener == null)
                {
                    _mListener = new DeviceListener(this);
                    DeviceManager.Manager.AddListener(_mListener);
                }
                // Per-attempt flags are reset so that earlier results cannot count toward this
                // attempt.
                _mAlreadySendWifiSetting = false;
                _mHasShowSuccessMessageBox = false;
                buttonConfigure.Enabled = false;
                // StopScan turns receiving off and clears the list. Receiving is turned back on
                // below, once the connect or send has been issued.
                StopScan();
                // Stored so that InnerResponseImportant can match the announced name against this
                // device.
                mMac = blueTooth;
                mBluetoothName = blueToothName;
                buttonScan.Enabled = false;
                // This sleep and the one in buttonScan_Click block the UI thread, so the busy icon
                // and button states must be set and painted before them.
                System.Threading.Thread.Sleep(3000);
                // Progress starts before the connect or send command, so the 30-tick limit also
                // covers the time spent connecting.
                StartConfigureProgress();
                // Without an existing link, settings are sent later from the CMD_AT_JOIN branch of
                // HandleReceiver. With one, they go out now.
                if (!_mHasConnectDevice)
                {
                    // Settings are sent later from the CMD_AT_JOIN branch once the link reports
                    // connected.
                    DeviceManager.Manager.BlueTooth.ConnectBluetooth(blueTooth);
                }
                else
                {
                    // An existing link sends the settings at once, with no join step.
                    DeviceManager.Manager.BlueTooth.ConfigueBluetooth(wifiName, wifiPassword, GetWifiEncryptType());
                }
                // From here on a click cancels, because the Tag is non-null.
                buttonConfigure.Tag = 1;
                _mProcessReceive = true;
                buttonConfigure.Enabled = true;
            }
            else
            {
                StopConfigure();
            }
        }

        /// <summary>
        /// Maps the combo text to the code sent to the device: WPA_WPA2 is 2, WEP is 1, OPEN is 0.
        /// Any other text falls back to 2.
        /// </summary>
        private int GetWifiEncryptType()
        {
            // The comparison is exact and case-sensitive on the combo text, so the text must equal
            // one of the three constants.
            var item = comboBoxEncrypt.Text;
            if (item == WifiEncryptWpa)
            {
                return 2;
            }
            if (item == WifiEncryptWep)
            {
                return 1;
            }
            if (item == WifiEncryptOpen)
            {
                return 0;
            }
            return 2;
        }

        /// <summary>
        /// Maximum 30 with a 1 second tick gives about a 30 second limit. This replaces the 15 set
        /// in InitializeControls. A restart drops any running timer first so only one tick handler
        /// advances the bar.
        /// </summary>
        private void StartConfigureProgress()
        {
            labelStatus.Visible = true;
            // The status label starts at Configuring, and HandleReceiver changes it as send
            // results arrive.
            labelStatus.Text = YTextMap.Get(YStrings.Bluetooth.Configuring);
            progressBar.Visible = true;
            progressBar.Maximum = 30;
            progressBar.Value = progressBar.Minimum;
            buttonConfigure.Text = YTextMap.Get(YStrings.Bluetooth.Cancel);
            // Clearing the old timer first keeps a restart from leaving two tick handlers running
            // against one bar.
            if (_mTimerConfigure != null)
            {
                _mTimerConfigure.Stop();
                _mTimerConfigure = null;
            }
            // Setting Enabled to true starts the timer, so no Start call is needed.
            _mTimerConfigure = new Timer {Interval = 1000, Enabled = true};
            _mTimerConfigure.Tick += OnConfigureProgress;
        }

        /// <summary>
        /// Resets the button, timer, label and bar to idle. StopConfigure calls it, and it repeats
        /// some of StopConfigure's button changes.
        /// </summary>
        private void StopConfigureProgress()
        {
            buttonConfigure.Tag = null;
            buttonConfigure.Text = YTextMap.Get(YStrings.Bluetooth.Config);
            if (_mTimerConfigure != null)
            {
                _mTimerConfigure.Stop();
                _mTimerConfigure = null;
            }
            labelStatus.Visible = false;
            labelStatus.Text = "";
            progressBar.Visible = false;
            progressBar.Value = progressBar.Minimum;
        }

        /// <summary>
        /// Ticks raise the value from 0 to 30. The tick after that ends the attempt and asks the
        /// user to retry.
        /// </summary>
        private void OnConfigureProgress(object sender, EventArgs e)
        {
            // Example: ticks 1 to 30 raise the value from 0 to 30, and tick 31 finds 30 ≥ 30 and
            // times out after about 31 seconds.
            if (progressBar.Value >= progressBar.Maximum)
            {
                buttonScan.Enabled = true;
                // StopConfigure also stops this timer through StopConfigureProgress, so no further
                // tick follows.
                StopConfigure();
                YMessageBox.ShowWarn(YTextMap.Get(YStrings.Bluetooth.RetryConfig));
                return;
            }
            progressBar.Value++;
        }

        /// <summary>
        /// Clearing mBluetoothName means announcements arriving after a cancel or timeout no longer
        /// match the earlier device.
        /// </summary>
        private void StopConfigure()
        {
            // Scan is re-enabled because buttonConfigure_Click disabled it when the attempt
            // started.
            buttonScan.Enabled = true;
            buttonConfigure.Tag = null;
            buttonConfigure.Text = YTextMap.Get(YStrings.Bluetooth.Config);
            // Turning receive off drops late join or send replies that arrive after a cancel.
            _mProcessReceive = false;
            StopConfigureProgress();
            mMac = "";
            mBluetoothName = "";
        }

        /// <summary>
        /// The state and text are packed in this order, and OnInvokeMessage unpacks them by
        /// position.
        /// </summary>
        private void CallbackReceiver(ESerialState state, string buffer)
        {
            // The serial callback does not update controls itself; it hands the state and text to
            // HandleMessage with the WhatReceiver code.
            HandleMessage(WhatReceiver, new object[] {state, buffer});
        }

        /// <summary>
        /// Message code that OnInvokeMessage compares against. Any other code is ignored by this
        /// page.
        /// </summary>
        protected int WhatReceiver = 1;

        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (what == WhatReceiver)
            {
                // The casts must match the packing order in CallbackReceiver. A swap would throw
                // InvalidCastException.
                HandleReceiver((ESerialState) param[0], (string) param[1]);
            }
        }

        /// <summary>
        /// Callbacks are dropped while _mProcessReceive is false. It is set by scan start and
        /// Configure, and cleared by StopScan, StopConfigure and CloseSerialPort.
        /// </summary>
        protected void HandleReceiver(ESerialState state, string buffer)
        {
            if (!_mProcessReceive)
            {
                return;
            }
            switch (state)
            {
                // Fragments build up in _mBuffer until QueryBluetoothDeviceExist reports a list in
                // it. Each time it does, the whole buffer is parsed again.
                case ESerialState.CMD_AT_LIST:
                    _mBuffer += buffer;
                    if (Device.QueryBluetoothDeviceExist(_mBuffer))
                    {
                        listBoxBlueTooth.Items.Clear();
                        var bluetoothDeviceList = Device.QueryBluetoothDeviceList(_mBuffer);
                        // Each listed device gets a counter of 3.
                        var count = 3;
                        var invisibilities = new List<string>();
                        // Counters are decremented and the buffer emptied only when the query on
                        // the buffer reports true. Otherwise the buffer keeps growing and the same
                        // text is parsed again.
                        if (Device.QueryBluetoothDeviceInQE(_mBuffer))
                        {
                            foreach (var btDevice in _mBluetoothDevices)
                            {
                                var found = false;
                                // A null or empty parsed list counts as a list in which every
                                // remembered device is missing.
                                if (bluetoothDeviceList != null && bluetoothDeviceList.Count > 0)
                                {
                                    foreach (var bt in bluetoothDeviceList)
                                    {
                                        if (btDevice.Key == bt.mac)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                }
                                // Each device seen in a list gets a counter of 3, and each counted
                                // list that lacks it takes one off. A device seen once and then
                                // missing from three lists goes 3, 2, 1, 0 and is dropped. One
                                // more sighting resets it to 3.
                                if (!found && _mBluetoothCountdown.ContainsKey(btDevice.Key))
                                {
                                    _mBluetoothCountdown[btDevice.Key]--;
                                    if (_mBluetoothCountdown[btDevice.Key] <= 0)
                                    {
                                        _mBluetoothCountdown[btDevice.Key] = 0;
                                        _mBluetoothCountdown.Remove(btDevice.Key);
                                        if (_mBluetoothDevices.ContainsKey(btDevice.Key))
                                        {
                                            invisibilities.Add(btDevice.Key);
                                        }
                                    }
                                }
                            }
                            // Emptying the buffer here stops the next fragment from re-parsing a
                            // list that has already been counted.
                            _mBuffer = "";
                        }
                        // Removal is deferred to here because _mBluetoothDevices cannot change
                        // while the loop above enumerates it.
                        foreach (var invisibility in invisibilities)
                        {
                            _mBluetoothDevices.Remove(invisibility);
                        }
                        invisibilities.Clear();
                        // Only devices in this parse are added or refreshed. Devices still
                        // counting down stay listed from _mBluetoothDevices.
                        if (bluetoothDeviceList != null && bluetoothDeviceList.Count > 0)
                        {
                            foreach (var btDevice in bluetoothDeviceList)
                            {
                                // Entries with a MAC shorter than 12 characters or with no name
                                // are ignored, and so is any name that does not start with "ACDP"
                                // or "CCDP".
                                if (btDevice.mac.Length < 12 || string.IsNullOrEmpty(btDevice.name))
                                {
                                    continue;
                                }
                                if (YString.IndexOf(btDevice.name, "ACDP", true) != 0 &&
                                    YString.IndexOf(btDevice.name, "CCDP", true) != 0)
                                {
                                    continue;
                                }
                                // A sighting resets the counter to 3 whether or not the device was
                                // already known.
                                if (!_mBluetoothCountdown.ContainsKey(btDevice.mac))
                                {
                                    _mBluetoothCountdown.Add(btDevice.mac, count);
                                }
                                else
                                {
                                    _mBluetoothCountdown[btDevice.mac] = count;
                                }
                                if (!_mBluetoothDevices.ContainsKey(btDevice.mac))
                                {
                                    _mBluetoothDevices.Add(btDevice.mac, btDevice.name);
                                }
                                else
                                {
                                    // A known MAC that reports a new name replaces the stored
                                    // name, so the list shows the latest one.
                                    _mBluetoothDevices[btDevice.mac] = btDevice.name;
                                }
                            }
                        }
                        // The list box is rebuilt from the MAC-keyed dictionary. Two devices with
                        // the same name show as two equal rows, and the name lookups in
                        // listBoxBlueTooth_MouseClick and buttonConfigure_Click take the first
                        // match.
                        foreach (var item in _mBluetoothDevices)
                        {
                            listBoxBlueTooth.Items.Add(item.Value);
                        }
                        // Rebuilding loses the selection, so the previously chosen name is
                        // selected again if it is still listed.
                        var blueToothName = textBoxBlueToothName.Text;
                        if (!string.IsNullOrEmpty(blueToothName))
                        {
                            // IndexOf matches by string equality, so with two equal names the
                            // first row is selected.
                            var index = listBoxBlueTooth.Items.IndexOf(blueToothName);
                            if (index != -1)
                            {
                                listBoxBlueTooth.SelectedIndex = index;
                            }
                        }
                        // Any queued rescan and any scan-stop wait are stopped and dropped before
                        // the new rescan timer is created.
                        if (_mTimerTaskScan != null)
                        {
                            _mTimerTaskScan.Stop();
                            _mTimerTaskScan = null;
                        }
                        if (_mTimerTaskScanWait != null)
                        {
                            _mTimerTaskScanWait.Stop();
                            _mTimerTaskScanWait = null;
                        }
                        // One-shot rescan 5 seconds after each parsed list. The tick stops and
                        // drops its own timer, and each new list replaces any pending one, so only
                        // one rescan is ever queued.
                        _mTimerTaskScan = new Timer {Interval = 5000};
                        _mTimerTaskScan.Tick += (s, e) =>
                                                {
                                                    // The busy icon is shown again for the rescan. This
                                                    // tick does not check _mProcessReceive.
                                                    pictureBoxBusy.Visible = true;
                                                    pictureBoxBusy.Refresh();
                                                    DeviceManager.Manager.BlueTooth.ScanBluetooth();
                                                    _mTimerTaskScan.Stop();
                                                    _mTimerTaskScan = null;
                                                };
                        _mTimerTaskScan.Start();
                    }
                    break;
                // Once the Bluetooth link reports connected, the Wi-Fi settings are sent over it
                // after a 1 second pause. _mHasConnectDevice lets the next Configure click skip
                // the connect step. Setting _mBuffer to null is harmless, since appending to null
                // in C# gives just the appended text.
                case ESerialState.CMD_AT_JOIN:
                    // Join replies use the same buffer, which collects fragments until
                    // QueryBluetoothDeviceConnected reports a connection.
                    _mBuffer += buffer;
                    if (Device.QueryBluetoothDeviceConnected(_mBuffer))
                    {
                        _mHasConnectDevice = true;
                        _mBuffer = null;
                        // Wi-Fi values are read from the text boxes now, so edits made after the
                        // Configure click are the ones sent.
                        var wifiName = textBoxWifiName.Text;
                        var wifiPassword = textBoxPassword.Text;
                        // This one-second pause runs on the UI thread, inside HandleReceiver.
                        System.Threading.Thread.Sleep(1000);
                        DeviceManager.Manager.BlueTooth.ConfigueBluetooth(wifiName, wifiPassword, GetWifiEncryptType());
                    }
                    break;
                case ESerialState.CMD_AT_SEND:
                    // Send replies are parsed from the same buffer. A partial reply leaves isFound
                    // false and the buffer untouched.
                    _mBuffer += buffer;
                    // Status 0 means the settings were accepted. This sets
                    // _mAlreadySendWifiSetting, which InnerResponseImportant needs before it
                    // accepts an announcement. Status 1 returns before the trim below, leaving the
                    // returned remainder in _mBuffer for the next piece. Any other status ends the
                    // attempt.
                    var configured = Device.QueryBluetoothDeviceConfiguredInfo(_mBuffer);
                    if (configured.isFound)
                    {
                        // The parser's remainder replaces the buffer before the status is
                        // examined.
                        _mBuffer = configured.retstring;
                        switch (configured.status)
                        {
                            case 0:
                                labelStatus.Text = YTextMap.Get(YStrings.Bluetooth.Connecting);
                                _mAlreadySendWifiSetting = true;
                                break;
                            case 1:
                                // This return also skips the break of the outer switch. Nothing
                                // more runs for this callback.
                                return;
                            default:
                                labelStatus.Text = YTextMap.Get(YStrings.Bluetooth.RetryConnect);
                                YMessageBox.ShowInformation(YTextMap.Get(YStrings.Bluetooth.RetryConnect));
                                StopConfigure();
                                break;
                        }
                        // After status 0 or another non-1 status, the first 22 characters of the
                        // remainder are dropped.
                        _mBuffer = YString.Substring(_mBuffer, 22);
                    }
                    break;
            }
        }

        /// <summary>
        /// Clicking the refresh icon rebuilds the port list. An open port stays open.
        /// </summary>
        private void pictureBoxRefresh_Click(object sender, EventArgs e)
        {
            InitializeSerialPort();
        }

        /// <summary>
        /// The listener may call from outside the UI thread. Control.Invoke runs the handler on the
        /// form's thread and blocks the caller until it finishes.
        /// </summary>
        public void ResponseImportant(EBusinessLevel level, EBusinessStep step, string msg)
        {
            // The delegate lets Invoke run InnerResponseImportant on the form's thread with the
            // same three arguments.
            DelegateResponseImportant dri = InnerResponseImportant;
            Invoke(dri, level, step, msg);
        }


        /// <summary>
        /// Signature matches ResponseImportant so the call can be marshalled through Invoke.
        /// </summary>
        private delegate void DelegateResponseImportant(EBusinessLevel level, EBusinessStep step, string msg);

        /// <summary>
        /// Only Step1 messages are used, and only after settings were sent or the Bluetooth link
        /// came up. Any announced name containing "ACDP2" is ignored. Otherwise the network name
        /// must match the chosen Bluetooth name before the page connects.
        /// </summary>
        private void InnerResponseImportant(EBusinessLevel level, EBusinessStep step, string msg)
        {
            if (step == EBusinessStep.Step1)
            {
                if (_mAlreadySendWifiSetting || _mHasConnectDevice)
                {
                    // The announcement text is parsed into a DeviceInfo, and its ASCII name is
                    // used for both checks below.
                    var di = Device.GetDeviceInfo(msg);
                    var devName = di.deviceNameAscii;
                    if (devName.Contains("ACDP2"))
                    {
                        return;
                    }
                    if (YString.Compare(devName, mBluetoothName, true))
                    {
                        GotoConnectToDev(di);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters. The old broadcast binding, the cached device, the serial port, the
        /// listener and the timers are released before the new device is stored and bound. The
        /// success box is shown at most once per Configure attempt.
        /// </summary>
        private void GotoConnectToDev(DeviceInfo di)
        {
            // Teardown first: the old broadcast binding and cached device are dropped before the
            // new device is stored.
            DeviceManager.Manager.Device.broadcast_unbind();
            YCacheFunction.Device.Disconnect();
            CloseSerialPort();
            // BeforeCloseForm runs here and again when Close raises FormClosing. It nulls what it
            // releases, so the second run only repeats StopSerialPort.
            BeforeCloseForm();
            if (!_mHasShowSuccessMessageBox)
            {
                _mHasShowSuccessMessageBox = true;
                labelStatus.Text = YTextMap.Get(YStrings.Bluetooth.Ok);
                YMessageBox.ShowInformation(YTextMap.Get(YStrings.Bluetooth.Ok));
            }
            // Convert.ToInt16 throws if the announced port is not a number or is above 32767.
            YCacheFunction.Device.SetDevice(di.deviceNameAscii, di.deviceId, di.ip, Convert.ToInt16(di.port), di.fpga);
            // The device is marked valid and the configuration flushed before binding to its
            // announced id and address.
            YCacheFunction.Device.SetValidDevice(true);
            YCacheFunction.Configure.Flush();
            // The binding uses the announced id and IP with the default broadcast port.
            Device.broadcast_bind(di.deviceId, di.ip, YCache.DefaultBroadcastPort);
            Close();
            Dispose();
            // The auto-connect cache is filled after Close and Dispose. Only plain fields and
            // static caches are touched from here on. It stores the default TCP port, not the
            // announced one.
            YCache.Cache.AutoConnectDevName = di.deviceNameAscii;
            YCache.Cache.AutoConnectDevId = di.deviceId;
            YCache.Cache.AutoConnectDevIp = di.ip;
            YCache.Cache.AutoConnectDevPort = YCache.DefaultTcpPort;
            // The frame switches to the box panel last, after the cache holds the new device.
            _mMainFrame.ShowPanel(MainFrame.PageBox, null);
        }

        /// <summary>
        /// Runs the same teardown and success box as GotoConnectToDev, but stores no device and
        /// switches no panel.
        /// </summary>
        private void GotoConnectTo()
        {
            DeviceManager.Manager.Device.broadcast_unbind();
            YCacheFunction.Device.Disconnect();
            CloseSerialPort();
            BeforeCloseForm();
            if (!_mHasShowSuccessMessageBox)
            {
                _mHasShowSuccessMessageBox = true;
                labelStatus.Text = YTextMap.Get(YStrings.Bluetooth.Ok);
                YMessageBox.ShowInformation(YTextMap.Get(YStrings.Bluetooth.Ok));
            }
            Close();
            Dispose();
        }

        /// <summary>
        /// Forwards device-manager events to the page; it is added in buttonConfigure_Click and
        /// removed in BeforeCloseForm.
        /// </summary>
        private class DeviceListener : IListener
        {
            /// <summary>
            /// Reference back to the owning page, so announcements can be routed to
            /// ResponseImportant.
            /// </summary>
            private readonly PageChooseBlueTooth _mFrame;

            public DeviceListener(PageChooseBlueTooth frame)
            {
                _mFrame = frame;
            }

            /// <summary>
            /// Forwards every important message unchanged; ResponseImportant then marshals it to
            /// the UI thread.
            /// </summary>
            public override void process_important(EBusinessLevel level, EBusinessStep step, string msg)
            {
                _mFrame.ResponseImportant(level, step, msg);
            }
        }

        /// <summary>
        /// components is never assigned in InitializeComponent, so here base.Dispose does all the
        /// work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree and wires every event handler this page uses. Most texts set
        /// here are replaced by localized ones in InitializeControls, and the progress maximum of
        /// 20 is replaced later.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageChooseBlueTooth));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.ccdpTitleBar = new ValtaNo.CTitle();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.panelOpe = new System.Windows.Forms.Panel();
            this.groupBoxOpe = new System.Windows.Forms.GroupBox();
            this.textBoxWifiName = new System.Windows.Forms.TextBox();
            this.buttonWifi = new System.Windows.Forms.Button();
            this.buttonConfigure = new System.Windows.Forms.Button();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.comboBoxEncrypt = new System.Windows.Forms.ComboBox();
            this.textBoxBlueToothName = new System.Windows.Forms.TextBox();
            this.labelEncrypt = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelWIFI = new System.Windows.Forms.Label();
            this.labelBlueToothName = new System.Windows.Forms.Label();
            this.panelResults = new System.Windows.Forms.Panel();
            this.groupBoxBlueTooth = new System.Windows.Forms.GroupBox();
            this.listBoxBlueTooth = new System.Windows.Forms.ListBox();
            this.panelScan = new System.Windows.Forms.Panel();
            this.pictureBoxBusy = new System.Windows.Forms.PictureBox();
            this.buttonScan = new System.Windows.Forms.Button();
            this.panelSerial = new System.Windows.Forms.Panel();
            this.groupBoxSerial = new System.Windows.Forms.GroupBox();
            this.pictureBoxRefresh = new System.Windows.Forms.PictureBox();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.comboBoxSerial = new System.Windows.Forms.ComboBox();
            this.labelSerial = new System.Windows.Forms.Label();
            this.panelContainer.SuspendLayout();
            this.panelOpe.SuspendLayout();
            this.groupBoxOpe.SuspendLayout();
            this.panelResults.SuspendLayout();
            this.groupBoxBlueTooth.SuspendLayout();
            this.panelScan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBusy)).BeginInit();
            this.panelSerial.SuspendLayout();
            this.groupBoxSerial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRefresh)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Location = new System.Drawing.Point(0, 687);
            this.progressBar.Maximum = 20;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(482, 7);
            this.progressBar.TabIndex = 10;
            // 
            // ccdpTitleBar
            // 
            this.ccdpTitleBar.AutoInvalidate = false;
            this.ccdpTitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ccdpTitleBar.Font = new System.Drawing.Font("Consolas", 9F);
            this.ccdpTitleBar.Id = 0;
            this.ccdpTitleBar.KeyValues = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("ccdpTitleBar.KeyValues")));
            this.ccdpTitleBar.Location = new System.Drawing.Point(0, 0);
            this.ccdpTitleBar.Margin = new System.Windows.Forms.Padding(0);
            this.ccdpTitleBar.Name = "ccdpTitleBar";
            this.ccdpTitleBar.Size = new System.Drawing.Size(482, 48);
            this.ccdpTitleBar.TabIndex = 0;
            // 
            // panelContainer
            // 
            this.panelContainer.AutoScroll = true;
            this.panelContainer.Controls.Add(this.labelStatus);
            this.panelContainer.Controls.Add(this.panelOpe);
            this.panelContainer.Controls.Add(this.panelResults);
            this.panelContainer.Controls.Add(this.panelSerial);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 48);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(482, 639);
            this.panelContainer.TabIndex = 11;
            // 
            // labelStatus
            // 
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelStatus.Location = new System.Drawing.Point(0, 616);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.labelStatus.Size = new System.Drawing.Size(482, 23);
            this.labelStatus.TabIndex = 10;
            this.labelStatus.Text = "status-bar";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelOpe
            // 
            this.panelOpe.Controls.Add(this.groupBoxOpe);
            this.panelOpe.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOpe.Location = new System.Drawing.Point(0, 255);
            this.panelOpe.Name = "panelOpe";
            this.panelOpe.Size = new System.Drawing.Size(482, 207);
            this.panelOpe.TabIndex = 9;
            // 
            // groupBoxOpe
            // 
            this.groupBoxOpe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxOpe.Controls.Add(this.textBoxWifiName);
            this.groupBoxOpe.Controls.Add(this.buttonWifi);
            this.groupBoxOpe.Controls.Add(this.buttonConfigure);
            this.groupBoxOpe.Controls.Add(this.textBoxPassword);
            this.groupBoxOpe.Controls.Add(this.comboBoxEncrypt);
            this.groupBoxOpe.Controls.Add(this.textBoxBlueToothName);
            this.groupBoxOpe.Controls.Add(this.labelEncrypt);
            this.groupBoxOpe.Controls.Add(this.labelPassword);
            this.groupBoxOpe.Controls.Add(this.labelWIFI);
            this.groupBoxOpe.Controls.Add(this.labelBlueToothName);
            this.groupBoxOpe.Location = new System.Drawing.Point(0, 6);
            this.groupBoxOpe.Name = "groupBoxOpe";
            this.groupBoxOpe.Size = new System.Drawing.Size(482, 198);
            this.groupBoxOpe.TabIndex = 0;
            this.groupBoxOpe.TabStop = false;
            this.groupBoxOpe.Text = "配置WIFI";
            // 
            // textBoxWifiName
            // 
            this.textBoxWifiName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWifiName.Font = new System.Drawing.Font("Consolas", 12F);
            this.textBoxWifiName.Location = new System.Drawing.Point(186, 48);
            this.textBoxWifiName.Name = "textBoxWifiName";
            this.textBoxWifiName.Size = new System.Drawing.Size(250, 26);
            this.textBoxWifiName.TabIndex = 5;
            // 
            // buttonWifi
            // 
            this.buttonWifi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonWifi.FlatAppearance.BorderSize = 0;
            this.buttonWifi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonWifi.Location = new System.Drawing.Point(442, 48);
            this.buttonWifi.Name = "buttonWifi";
            this.buttonWifi.Size = new System.Drawing.Size(33, 23);
            this.buttonWifi.TabIndex = 16;
            this.buttonWifi.Text = "☜";
            this.buttonWifi.UseVisualStyleBackColor = true;
            this.buttonWifi.Click += new System.EventHandler(this.buttonWifi_Click);
            // 
            // buttonConfigure
            // 
            this.buttonConfigure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConfigure.Font = new System.Drawing.Font("Consolas", 12F);
            this.buttonConfigure.Location = new System.Drawing.Point(44, 151);
            this.buttonConfigure.Name = "buttonConfigure";
            this.buttonConfigure.Size = new System.Drawing.Size(395, 41);
            this.buttonConfigure.TabIndex = 8;
            this.buttonConfigure.Text = "开始配置";
            this.buttonConfigure.UseVisualStyleBackColor = true;
            this.buttonConfigure.Click += new System.EventHandler(this.buttonConfigure_Click);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Font = new System.Drawing.Font("Consolas", 12F);
            this.textBoxPassword.Location = new System.Drawing.Point(186, 83);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(250, 26);
            this.textBoxPassword.TabIndex = 6;
            // 
            // comboBoxEncrypt
            // 
            this.comboBoxEncrypt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEncrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncrypt.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBoxEncrypt.FormattingEnabled = true;
            this.comboBoxEncrypt.Location = new System.Drawing.Point(186, 118);
            this.comboBoxEncrypt.Name = "comboBoxEncrypt";
            this.comboBoxEncrypt.Size = new System.Drawing.Size(250, 24);
            this.comboBoxEncrypt.TabIndex = 7;
            // 
            // textBoxBlueToothName
            // 
            this.textBoxBlueToothName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBlueToothName.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxBlueToothName.Font = new System.Drawing.Font("Consolas", 12F);
            this.textBoxBlueToothName.Location = new System.Drawing.Point(186, 13);
            this.textBoxBlueToothName.Name = "textBoxBlueToothName";
            this.textBoxBlueToothName.ReadOnly = true;
            this.textBoxBlueToothName.Size = new System.Drawing.Size(250, 26);
            this.textBoxBlueToothName.TabIndex = 11;
            // 
            // labelEncrypt
            // 
            this.labelEncrypt.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelEncrypt.Location = new System.Drawing.Point(6, 119);
            this.labelEncrypt.Name = "labelEncrypt";
            this.labelEncrypt.Size = new System.Drawing.Size(173, 19);
            this.labelEncrypt.TabIndex = 8;
            this.labelEncrypt.Text = "WIFI Encrypt type：";
            this.labelEncrypt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPassword
            // 
            this.labelPassword.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelPassword.Location = new System.Drawing.Point(16, 85);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(163, 19);
            this.labelPassword.TabIndex = 9;
            this.labelPassword.Text = "WIFI Password：";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelWIFI
            // 
            this.labelWIFI.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelWIFI.Location = new System.Drawing.Point(16, 49);
            this.labelWIFI.Name = "labelWIFI";
            this.labelWIFI.Size = new System.Drawing.Size(163, 19);
            this.labelWIFI.TabIndex = 10;
            this.labelWIFI.Text = "WIFI名称：";
            this.labelWIFI.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelBlueToothName
            // 
            this.labelBlueToothName.Font = new System.Drawing.Font("Consolas", 12F);
            this.labelBlueToothName.Location = new System.Drawing.Point(16, 17);
            this.labelBlueToothName.Name = "labelBlueToothName";
            this.labelBlueToothName.Size = new System.Drawing.Size(163, 19);
            this.labelBlueToothName.TabIndex = 7;
            this.labelBlueToothName.Text = "蓝牙模块：";
            this.labelBlueToothName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelResults
            // 
            this.panelResults.Controls.Add(this.groupBoxBlueTooth);
            this.panelResults.Controls.Add(this.panelScan);
            this.panelResults.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelResults.Location = new System.Drawing.Point(0, 73);
            this.panelResults.Name = "panelResults";
            this.panelResults.Size = new System.Drawing.Size(482, 182);
            this.panelResults.TabIndex = 6;
            // 
            // groupBoxBlueTooth
            // 
            this.groupBoxBlueTooth.Controls.Add(this.listBoxBlueTooth);
            this.groupBoxBlueTooth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBlueTooth.Location = new System.Drawing.Point(0, 32);
            this.groupBoxBlueTooth.Name = "groupBoxBlueTooth";
            this.groupBoxBlueTooth.Size = new System.Drawing.Size(482, 150);
            this.groupBoxBlueTooth.TabIndex = 11;
            this.groupBoxBlueTooth.TabStop = false;
            this.groupBoxBlueTooth.Text = "请选择蓝牙设备";
            // 
            // listBoxBlueTooth
            // 
            this.listBoxBlueTooth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxBlueTooth.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxBlueTooth.FormattingEnabled = true;
            this.listBoxBlueTooth.ItemHeight = 24;
            this.listBoxBlueTooth.Location = new System.Drawing.Point(3, 18);
            this.listBoxBlueTooth.Name = "listBoxBlueTooth";
            this.listBoxBlueTooth.Size = new System.Drawing.Size(476, 129);
            this.listBoxBlueTooth.TabIndex = 4;
            this.listBoxBlueTooth.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listBoxBlueTooth_MouseClick);
            this.listBoxBlueTooth.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxBlueTooth_DrawItem);
            this.listBoxBlueTooth.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listBoxBlueTooth_MeasureItem);
            // 
            // panelScan
            // 
            this.panelScan.Controls.Add(this.pictureBoxBusy);
            this.panelScan.Controls.Add(this.buttonScan);
            this.panelScan.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelScan.Location = new System.Drawing.Point(0, 0);
            this.panelScan.Name = "panelScan";
            this.panelScan.Size = new System.Drawing.Size(482, 32);
            this.panelScan.TabIndex = 1;
            // 
            // pictureBoxBusy
            // 
            this.pictureBoxBusy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxBusy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxBusy.Image = global::PC_CCDP.Properties.Resources.loading;
            this.pictureBoxBusy.Location = new System.Drawing.Point(439, 4);
            this.pictureBoxBusy.Name = "pictureBoxBusy";
            this.pictureBoxBusy.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxBusy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxBusy.TabIndex = 11;
            this.pictureBoxBusy.TabStop = false;
            // 
            // buttonScan
            // 
            this.buttonScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonScan.Location = new System.Drawing.Point(335, 2);
            this.buttonScan.Name = "buttonScan";
            this.buttonScan.Size = new System.Drawing.Size(95, 27);
            this.buttonScan.TabIndex = 3;
            this.buttonScan.Text = "开始扫描";
            this.buttonScan.UseVisualStyleBackColor = true;
            this.buttonScan.Click += new System.EventHandler(this.buttonScan_Click);
            // 
            // panelSerial
            // 
            this.panelSerial.Controls.Add(this.groupBoxSerial);
            this.panelSerial.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSerial.Location = new System.Drawing.Point(0, 0);
            this.panelSerial.Name = "panelSerial";
            this.panelSerial.Size = new System.Drawing.Size(482, 73);
            this.panelSerial.TabIndex = 5;
            // 
            // groupBoxSerial
            // 
            this.groupBoxSerial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSerial.Controls.Add(this.pictureBoxRefresh);
            this.groupBoxSerial.Controls.Add(this.buttonOpen);
            this.groupBoxSerial.Controls.Add(this.comboBoxSerial);
            this.groupBoxSerial.Controls.Add(this.labelSerial);
            this.groupBoxSerial.Location = new System.Drawing.Point(0, 8);
            this.groupBoxSerial.Name = "groupBoxSerial";
            this.groupBoxSerial.Size = new System.Drawing.Size(482, 65);
            this.groupBoxSerial.TabIndex = 0;
            this.groupBoxSerial.TabStop = false;
            this.groupBoxSerial.Text = "蓝牙串口";
            // 
            // pictureBoxRefresh
            // 
            this.pictureBoxRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxRefresh.Image = global::PC_CCDP.Properties.Resources.refresh2;
            this.pictureBoxRefresh.Location = new System.Drawing.Point(439, 21);
            this.pictureBoxRefresh.Name = "pictureBoxRefresh";
            this.pictureBoxRefresh.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxRefresh.TabIndex = 10;
            this.pictureBoxRefresh.TabStop = false;
            this.pictureBoxRefresh.Click += new System.EventHandler(this.pictureBoxRefresh_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpen.Font = new System.Drawing.Font("Consolas", 12F);
            this.buttonOpen.Location = new System.Drawing.Point(337, 18);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(95, 27);
            this.buttonOpen.TabIndex = 2;
            this.buttonOpen.Text = "打开串口";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // comboBoxSerial
            // 
            this.comboBoxSerial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSerial.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxSerial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSerial.Font = new System.Drawing.Font("Consolas", 10F);
            this.comboBoxSerial.FormattingEnabled = true;
            this.comboBoxSerial.Location = new System.Drawing.Point(115, 20);
            this.comboBoxSerial.Name = "comboBoxSerial";
            this.comboBoxSerial.Size = new System.Drawing.Size(212, 24);
            this.comboBoxSerial.TabIndex = 1;
            this.comboBoxSerial.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxSerial_DrawItem);
            this.comboBoxSerial.DropDownClosed += new System.EventHandler(this.comboBoxSerial_DropDownClosed);
            this.comboBoxSerial.MouseClick += new System.Windows.Forms.MouseEventHandler(this.comboBoxSerial_MouseClick);
            this.comboBoxSerial.MouseLeave += new System.EventHandler(this.comboBoxSerial_MouseLeave);
            // 
            // labelSerial
            // 
            this.labelSerial.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelSerial.Location = new System.Drawing.Point(8, 23);
            this.labelSerial.Name = "labelSerial";
            this.labelSerial.Size = new System.Drawing.Size(104, 16);
            this.labelSerial.TabIndex = 7;
            this.labelSerial.Text = "请选择串口：";
            this.labelSerial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PageChooseBlueTooth
            // 
            this.AcceptButton = this.buttonConfigure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(482, 694);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.ccdpTitleBar);
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "PageChooseBlueTooth";
            this.Text = "PageChooseBlueTooth";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageChooseBlueTooth_FormClosing);
            this.panelContainer.ResumeLayout(false);
            this.panelOpe.ResumeLayout(false);
            this.groupBoxOpe.ResumeLayout(false);
            this.groupBoxOpe.PerformLayout();
            this.panelResults.ResumeLayout(false);
            this.groupBoxBlueTooth.ResumeLayout(false);
            this.panelScan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBusy)).EndInit();
            this.panelSerial.ResumeLayout(false);
            this.groupBoxSerial.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRefresh)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stays null because no component in this form is added to a container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ValtaNo.CTitle ccdpTitleBar;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Panel panelContainer;
        private System.Windows.Forms.Panel panelOpe;
        private System.Windows.Forms.GroupBox groupBoxOpe;
        private System.Windows.Forms.TextBox textBoxWifiName;
        private System.Windows.Forms.Button buttonWifi;
        private System.Windows.Forms.Button buttonConfigure;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.ComboBox comboBoxEncrypt;
        /// <summary>
        /// Read-only, so its text changes only when a list row is clicked.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxBlueToothName;
        private System.Windows.Forms.Label labelEncrypt;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelWIFI;
        private System.Windows.Forms.Label labelBlueToothName;
        private System.Windows.Forms.Panel panelResults;
        private System.Windows.Forms.GroupBox groupBoxBlueTooth;
        /// <summary>
        /// Its rows are rebuilt from _mBluetoothDevices on every parsed list, so any order or
        /// selection is temporary.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxBlueTooth;
        private System.Windows.Forms.Panel panelScan;
        private System.Windows.Forms.PictureBox pictureBoxBusy;
        private System.Windows.Forms.Button buttonScan;
        private System.Windows.Forms.Panel panelSerial;
        private System.Windows.Forms.GroupBox groupBoxSerial;
        private System.Windows.Forms.PictureBox pictureBoxRefresh;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.ComboBox comboBoxSerial;
        private System.Windows.Forms.Label labelSerial;
        /// <summary>
        /// Hidden until StartConfigureProgress shows it, and hidden again when the progress stops.
        /// </summary>
        private System.Windows.Forms.Label labelStatus;
    }
}
