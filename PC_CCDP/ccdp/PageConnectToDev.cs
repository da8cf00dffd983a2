/*
 * Lists the devices that answer broadcast detection and lets the user bind one of them. The
 * constructor registers a ConnectToDevListener and sends one broadcast. The listener turns Detect,
 * Bind, Unbind and LostBind reports into HandleMessage calls carrying WhatAddDeviceItem or
 * WhatLostBind, which OnInvokeMessage dispatches. _mDeviceItem, guarded by _mLocker, holds one
 * entry per DeviceId and mirrors the rows in panelContainers, so refresh and unbind clear both
 * before detecting again. Clicking a row caches that device and broadcasts a bind, and the
 * listener is removed when the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ValtaNo;
using ValtaNo.ex;
using CCDPDeviceRefDll;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.device;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPRefDll.tools;
using PC_CCDP.layer;
using PC_CCDP.thread;

namespace PC_CCDP.ccdp
{
    public class PageConnectToDev : BoxedForm
    {
        /// <summary>
        /// Used only to switch back to the setup page when the title bar's left image is clicked.
        /// </summary>
        private readonly MainFrame _mMainForm;
        private IListener _mListener;
        /// <summary>
        /// Holds the devices already shown, one per DeviceId. Refresh and unbind clear it together
        /// with the rows in panelContainers, so a device reported again afterwards gets a new row.
        /// </summary>
        private readonly System.Collections.Generic.List<YDevice> _mDeviceItem;

        private IContainer components;
        private CTitle titleBar;
        private Label labelDevice;
        private Panel panel1;
        private Panel panelContainers;
        private Label label1;
        private Panel panelButton;
        private PictureBox pictureBoxRefresh;

        /// <summary>
        /// One builder is reused for every row, and CreateItem sets the left text again on each
        /// call.
        /// </summary>
        private readonly CImageTextBuilder _builder = new CImageTextBuilder();
        /// <summary>
        /// The overlay shown over panelContainers after an unbind; HandleAddDeviceItem hides it on
        /// any report.
        /// </summary>
        private readonly OpaqueCommand _mLayer = new OpaqueCommand();
        private readonly object _mLocker = new object();

        /// <summary>
        /// Message codes shared with ConnectToDevListener to route calls into OnInvokeMessage.
        /// </summary>
        public int WhatAddDeviceItem = 3;
        public int WhatLostBind = 4;

        public PageConnectToDev(MainFrame mainForm)
        {
            _mMainForm = mainForm;

            InitializeComponent();
            InitializeTitleBar();

            // Registering here, before the broadcast below, gives replies to that broadcast a
            // listener that can reach this page.
            _mListener = new ConnectToDevListener(this);
            ListenerManager.manager().AddListener(_mListener);

            // When the cached state is bound, a bind broadcast is sent once; otherwise a single
            // detect broadcast asks devices to announce themselves.
            if (CCDPRefDll.PC_CCDP.device.DeviceManager.Manager.IsBindStatusBios)
                CCDPRefDll.tools.Device.broadcast_bind_once();
            else CCDPRefDll.PC_CCDP.device.DeviceManager.Manager.Device.broadcast_detect_once();

            _mDeviceItem = new System.Collections.Generic.List<YDevice>();
        }

        private void PageConnectToDev_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unregisters once; clearing the field keeps a second close from removing it again.
            if (_mListener != null)
            {
                ListenerManager.manager().RemoveListener(_mListener);
                _mListener = null;
            }
        }

        private void InitializeTitleBar()
        {
            titleBar.Xbuilder
                .SetTitle(YTextMap.Get(YStrings.Title.DeviceList), 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (it, lf) =>
                {
                    OnTitleLeftClick();
                    return true;
                })
                .SetRightText(YTextMap.Get(YStrings.DeviceBind.Untie), 12, (it, lf) =>
                {
                    OnTitleRightClick();
                    return true;
                })
                .Build();
            // Shows unbound until a reported device matches the cached device name.
            labelDevice.Text = YTextMap.Get(YStrings.DeviceBind.Unbound);
            label1.Text = YTextMap.Get(YStrings.DeviceBind.BindDeviceList);
        }

        private void OnTitleLeftClick()
        {
            // The form is closed and disposed after switching, so this instance is not used again.
            _mMainForm.ShowPanel(MainFrame.PageSetup);
            Close();
            Dispose(true);
        }

        private void OnTitleRightClick()
        {
            // The unbind goes out first; the local list, rows and cache are reset after it.
            DeviceManager.Manager.Device.broadcast_unbind();

            // _mDeviceItem is only read or changed while holding _mLocker.
            lock (_mLocker)
            {
                _mDeviceItem.Clear();
            }
            // Disposing a control removes it from its parent's Controls, so index 0 is always the
            // next remaining row and the loop ends at zero.
            while (panelContainers.Controls.Count > 0)
            {
                panelContainers.Controls[0].Dispose();
            }
            // This covers the emptied list until the first device report arrives;
            // HandleAddDeviceItem hides it.
            _mLayer.ShowOpaqueLayer(panelContainers, 125);
            labelDevice.Text = YTextMap.Get(YStrings.DeviceBind.Unbound);
            // Disconnecting the cached device and flushing the configuration keeps the unbound
            // state after the page closes.
            YCacheFunction.Device.Disconnect();
            YCacheFunction.Configure.Flush();
            // Repeats detection 15 times, 200 ms apart (about 3 s), off the UI thread so the page
            // stays responsive while devices reply.
            Task.Factory.StartNew(() =>
            {
                for (var i = 0; i < 15; i++)
                {
                    DeviceManager.Manager.Device.broadcast_detect_once();
                    Thread.Sleep(200);
                }
            });
        }

        private CImageText CreateItem(YDevice dev)
        {
            // Each row fills the panel's width and is 54 high. Id 0 is shared by all rows, so
            // clicks are told apart only by the YDevice in Tag.
            return _builder
                .SetLeftText(dev.DeviceName, 24)
                .Build(0, panelContainers.Width, 54, (it, lf) =>
                {
                    // Tag holds the YDevice passed as the last argument of Build.
                    OnItemClick((YDevice) ((CImageText) it).Tag);
                }, DockStyle.Top, dev);
        }

        /// <summary>
        /// Codes other than WhatAddDeviceItem and WhatLostBind are ignored; for WhatAddDeviceItem,
        /// param[0] must be a YDevice.
        /// </summary>
        public override void OnInvokeMessage(int what, params object[] param)
        {
            if (what == WhatAddDeviceItem)
            {
                var device = (YDevice) param[0];
                HandleAddDeviceItem(device);
            }
            else if (what == WhatLostBind)
                HandleLostBind();
        }

        /// <summary>
        /// Unlike unbind, refresh shows no overlay and sends a single detect broadcast; rows
        /// reappear as devices answer.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            lock (_mLocker)
            {
                _mDeviceItem.Clear();
            }
            while (panelContainers.Controls.Count > 0)
            {
                panelContainers.Controls[0].Dispose();
            }
            DeviceManager.Manager.Device.broadcast_detect_once();
        }

        private void OnItemClick(YDevice device)
        {
            // A row whose Tag was not a YDevice gives null here, and the click does nothing.
            if (device == null)
                return;

            var name = device.DeviceName;

            // English UI with this name prefix asks for confirmation; No cancels the bind, Yes
            // binds as usual.
            if (name.StartsWith("VALBEREL-C", StringComparison.CurrentCultureIgnoreCase) &&
                YTextMap.IsEng)
            {
                var result = YMessageBox.ShowChooseYesNo(YTextMap.Get(YStrings.Tips.Question.SwitchToChineseApp));
                if (result == DialogResult.No)
                    return;
            }

            labelDevice.Text = name;

            // The clicked device becomes the cached device and is marked valid before Flush writes
            // the configuration. Port is stored as a short.
            YCacheFunction.Device.SetDevice(device.DeviceName, device.DeviceId, device.Ip, (short) device.Port, device.Fpga);
            YCacheFunction.Device.SetValidDevice(true);
            YCacheFunction.Configure.Flush();
            // Binding targets the default broadcast port, not device.Port.
            CCDPRefDll.tools.Device.broadcast_bind(device.DeviceId, device.Ip, YCache.DefaultBroadcastPort);
        }

        private void HandleAddDeviceItem(YDevice device)
        {
            // The overlay is hidden for every report, including one for a device already listed.
            _mLayer.HideOpaqueLayer();

            // This stays true for a DeviceId already in the list, so repeated reports of one
            // device never add a second row.
            var known = true;
            lock (_mLocker)
            {
                // Find returns null when no entry matches. Matching uses DeviceId only, so a later
                // report with a new name or IP keeps the first row as it was.
                var old = _mDeviceItem.Find((it) => { return it.DeviceId == device.DeviceId; });
                if (old == null)
                {
                    _mDeviceItem.Add(device);
                    known = false;
                }
            }

            if (!known)
            {
                // The row is built and added after the lock is released; the lock covers only the
                // list.
                var item = CreateItem(device);
                // With DockStyle.Top, each newly added item docks above the earlier ones, so the
                // newest device shows first.
                panelContainers.SuspendLayout();
                panelContainers.Controls.Add(item);
                panelContainers.ResumeLayout();
            }

            // This runs for known devices too, so a bind report for an existing row still updates
            // the label when the name matches the cached device.
            if (YString.Compare(device.DeviceName, YCacheFunction.Device.GetDeviceName(), true))
            {
                labelDevice.Text = device.DeviceName;
            }
        }

        private void HandleLostBind()
        {
            // Only the label changes; the list and rows stay as they are.
            labelDevice.Text = YTextMap.Get(YStrings.DeviceBind.Unbound);
        }

        private void panelButton_MouseEnter(object sender, System.EventArgs e)
        {
            // Both panelButton and pictureBoxRefresh hook these handlers, so the highlight also
            // shows while the pointer is over the icon.
            panelButton.BackColor = System.Drawing.SystemColors.ActiveBorder;
        }

        private void panelButton_MouseLeave(object sender, System.EventArgs e)
        {
            panelButton.BackColor = System.Drawing.SystemColors.Control;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components are released only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls docked to the same edge stack in reverse order of adding. Because titleBar is
        /// added last, it sits at the top, followed by labelDevice and panel1, and panelContainers
        /// fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageConnectToDev));
            titleBar = new CTitle();
            labelDevice = new Label();
            panel1 = new Panel();
            label1 = new Label();
            panelButton = new Panel();
            pictureBoxRefresh = new PictureBox();
            panelContainers = new Panel();
            panel1.SuspendLayout();
            panelButton.SuspendLayout();
            ((ISupportInitialize)pictureBoxRefresh).BeginInit();
            SuspendLayout();
            // 
            // titleBar
            // 
            titleBar.AutoInvalidate = false;
            titleBar.Dock = DockStyle.Top;
            titleBar.Font = new Font("Consolas", 9F);
            titleBar.Id = 0;
            titleBar.KeyValues = (System.Collections.Generic.Dictionary<string, object>)resources.GetObject("titleBar.KeyValues");
            titleBar.Location = new Point(0, 0);
            titleBar.Margin = new Padding(0);
            titleBar.Name = "titleBar";
            titleBar.Size = new Size(460, 48);
            titleBar.TabIndex = 0;
            // 
            // labelDevice
            // 
            labelDevice.BackColor = Color.White;
            labelDevice.Dock = DockStyle.Top;
            labelDevice.Font = new Font("Consolas", 9F);
            labelDevice.ForeColor = Color.Red;
            labelDevice.Location = new Point(0, 48);
            labelDevice.Name = "labelDevice";
            labelDevice.Padding = new Padding(24, 0, 0, 0);
            labelDevice.Size = new Size(460, 48);
            labelDevice.TabIndex = 2;
            labelDevice.Text = "请选择设备";
            labelDevice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            panel1.Controls.Add(label1);
            panel1.Controls.Add(panelButton);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 96);
            panel1.Name = "panel1";
            panel1.Size = new Size(460, 42);
            panel1.TabIndex = 3;
            // 
            // label1
            // 
            label1.Dock = DockStyle.Fill;
            label1.Font = new Font("Consolas", 9F);
            label1.Location = new Point(0, 0);
            label1.Name = "label1";
            label1.Padding = new Padding(24, 0, 0, 0);
            label1.Size = new Size(400, 42);
            label1.TabIndex = 7;
            label1.Text = "点击连接设备";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelButton
            // 
            panelButton.BackColor = System.Drawing.SystemColors.Control;
            panelButton.Controls.Add(pictureBoxRefresh);
            panelButton.Dock = DockStyle.Right;
            panelButton.Location = new Point(400, 0);
            panelButton.Name = "panelButton";
            panelButton.Size = new Size(60, 42);
            panelButton.TabIndex = 6;
            panelButton.MouseEnter += new System.EventHandler(this.panelButton_MouseEnter);
            panelButton.MouseLeave += new System.EventHandler(this.panelButton_MouseLeave);
            // 
            // pictureBoxRefresh
            // 
            pictureBoxRefresh.Image = Properties.Resources.search;
            pictureBoxRefresh.Location = new Point(17, 8);
            pictureBoxRefresh.Name = "pictureBoxRefresh";
            pictureBoxRefresh.Size = new Size(27, 27);
            pictureBoxRefresh.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBoxRefresh.TabIndex = 1;
            pictureBoxRefresh.TabStop = false;
            pictureBoxRefresh.Click += new System.EventHandler(buttonRefresh_Click);
            pictureBoxRefresh.MouseEnter += new System.EventHandler(this.panelButton_MouseEnter);
            pictureBoxRefresh.MouseLeave += new System.EventHandler(this.panelButton_MouseLeave);
            // 
            // panelContainers
            // 
            panelContainers.BackColor = Color.White;
            panelContainers.Dock = DockStyle.Fill;
            panelContainers.Location = new Point(0, 138);
            panelContainers.Name = "panelContainers";
            panelContainers.Size = new Size(485, 370);
            panelContainers.TabIndex = 4;
            // 
            // PageConnectToDev
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(485, 508);
            Controls.Add(panelContainers);
            Controls.Add(panel1);
            Controls.Add(labelDevice);
            Controls.Add(titleBar);
            Name = "PageConnectToDev";
            Text = "CConnectToDev";
            FormClosing += new FormClosingEventHandler(PageConnectToDev_FormClosing);
            panel1.ResumeLayout(false);
            panelButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBoxRefresh).EndInit();
            ResumeLayout(false);

        }
    }

    /// <summary>
    /// Converts device reports into messages for one PageConnectToDev; any step not handled below
    /// is ignored.
    /// </summary>
    class ConnectToDevListener : IListener
    {
        private readonly PageConnectToDev _mForm;

        public ConnectToDevListener(PageConnectToDev form)
        {
            _mForm = form;
        }

        public override void process_important(EBusinessLevel level, EBusinessStep step, string msg)
        {
            // Only step and msg are used; level plays no part in the routing.
            if (step == CCDPDeviceRefDll.EBusinessStep.Detect)
            {
                // The report text is parsed into device info; its name, id, IP, port and FPGA
                // fields are copied into a YDevice below.
                var di = CCDPRefDll.tools.Device.GetDeviceInfo(msg);
                // Devices whose name contains "VALBEREL2" are never listed.
                if (di.deviceNameAscii.Contains("VALBEREL2"))
                    return;

                // The port arrives as text and is parsed into a short here.
                var device = new YDevice
                {
                    DeviceId = di.deviceId,
                    DeviceName = di.deviceNameAscii,
                    Ip = di.ip,
                    Port = YParser.ParseToShort(di.port),
                    Fpga = di.fpga
                };
                _mForm.HandleMessage(_mForm.WhatAddDeviceItem, device);
            }
            else if (step == CCDPDeviceRefDll.EBusinessStep.Bind ||
                     step == CCDPDeviceRefDll.EBusinessStep.RereadyConnectBind)
            {
                // A bind is reported through the add path with the cached current device, so it is
                // listed once and shown in the label.
                var device = CCDPRefDll.PC_CCDP.common.YCache.Cache.CurrentDevice;
                // CurrentDevice is passed as it is, so a bound device already in the list only
                // updates the label.
                _mForm.HandleMessage(_mForm.WhatAddDeviceItem, device);
            }
            else if (step == CCDPDeviceRefDll.EBusinessStep.Unbind ||
                     step == CCDPDeviceRefDll.EBusinessStep.LostBind)
            {
                // Unbind and lost bind both only reset the label; the list is kept.
                _mForm.HandleMessage(_mForm.WhatLostBind);
            }
        }
    }
}
