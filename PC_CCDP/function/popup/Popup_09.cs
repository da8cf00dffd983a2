using System;
using System.Drawing;
using System.Windows.Forms;
using CCDPDeviceRefDll;
using CCDPRefDll.popup;

namespace PC_CCDP.function.popup
{
    /// <summary>
    /// 码值传输: the progress of a value transfer over CCDPRefDll.popup.Popup_09, whose notices
    /// (through ListenerManager) show the title and percent (POP09Notify2) or close the window
    /// (POP09Notify). Shown modelessly; Cancel ends the device function set with SetMain.
    /// </summary>
    public class Popup_09 : Form
    {
        private readonly bool _mAsIc;
        private CCDPRefDll.popup.Popup_09 m_pop;
        private IListener _mListener;
        private DeviceFunction _mMain;
        private Control _mParent;

        private Label labelTitle;
        private ProgressBar progressBar;
        private Label labelProgress;
        private Button buttonCancel;

        public Popup_09(bool asIc)
        {
            _mAsIc = asIc;
            InitializeComponent();
            ControlBox = false;
            buttonCancel.Text = CCDPRefDll.PC_CCDP.CCDPCommon.YTextMap.Get(CCDPRefDll.PC_CCDP.CCDPCommon.YStrings.Global.Cancel);
            // Closing disposes the window (a window never shown is disposed at once), so the
            // notices stop with it.
            Disposed += (sender, e) =>
            {
                if (_mListener != null)
                {
                    ListenerManager.manager().RemoveListener(_mListener);
                    _mListener = null;
                }
            };
        }

        public void SetMain(DeviceFunction main)
        {
            _mMain = main;
        }

        public void ShowThisBinary(byte[] data, Control parent)
        {
            if (_mListener == null)
            {
                _mListener = new Notify09Listener(this);
                ListenerManager.manager().AddListener(_mListener);
            }
            _mParent = parent;
            // Set before parsing: the parser's notices read it.
            m_pop = new CCDPRefDll.popup.Popup_09();
            m_pop.ReadHexContent(data, _mAsIc);
        }

        private void ResponseNotify(int cmd)
        {
            if (cmd == NotifyCmd.POP09Notify)
            {
                Close();
            }
            else if (cmd == NotifyCmd.POP09Notify2)
            {
                labelTitle.Text = m_pop.GetTitle();
                // The percent is one byte; more than 100 shows as full.
                int percent = Math.Min(m_pop.GetProgress(), 100);
                progressBar.Value = percent;
                labelProgress.Text = percent + "%";
                if (!Visible)
                {
                    Show(_mParent);
                }
                Location = new Point(_mParent.Location.X + (_mParent.Width - Width) / 2, _mParent.Location.Y + (_mParent.Height - Height) / 2);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (_mMain != null)
            {
                _mMain.PlanToClose();
            }
            Close();
        }

        private void InitializeComponent()
        {
            labelTitle = new Label();
            progressBar = new ProgressBar();
            labelProgress = new Label();
            buttonCancel = new Button();
            SuspendLayout();
            // 
            // labelTitle
            // 
            labelTitle.Font = new Font("Consolas", 12F);
            labelTitle.Location = new Point(12, 12);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(390, 48);
            labelTitle.TabIndex = 0;
            labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            progressBar.Location = new Point(12, 68);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(330, 23);
            progressBar.TabIndex = 1;
            // 
            // labelProgress
            // 
            labelProgress.Location = new Point(348, 68);
            labelProgress.Name = "labelProgress";
            labelProgress.Size = new Size(54, 23);
            labelProgress.TabIndex = 2;
            labelProgress.Text = "0%";
            labelProgress.TextAlign = ContentAlignment.MiddleRight;
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new Point(312, 104);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(90, 32);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "取消";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // Popup_09
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(414, 148);
            Controls.Add(buttonCancel);
            Controls.Add(labelProgress);
            Controls.Add(progressBar);
            Controls.Add(labelTitle);
            Font = new Font("Consolas", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = Properties.Resources.pc;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Popup_09";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Mini ACDP";
            ResumeLayout(false);
        }

        /// <summary>
        /// Forwards ListenerManager notices to its window.
        /// </summary>
        private class Notify09Listener : IListener
        {
            private readonly Popup_09 _mFrame;

            public Notify09Listener(Popup_09 frame)
            {
                _mFrame = frame;
            }

            public override void process_notify(int cmd, bool status, string content)
            {
                _mFrame.ResponseNotify(cmd);
            }
        }
    }
}
