using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CCDPRefDll.CCDPFileReader.ECU;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;

namespace PC_CCDP.function.hex
{
    /// <summary>
    /// 器件确认: shows the chip chosen in DeviceChoose and asks for its supply voltage. The chip's
    /// ECU file (relative to Resource.GetWebIcProg()) holds one "key TAB value" line per entry:
    ///   address  the node address, dot-separated hex ("01.00.00.50": segments 0 and 1 give the
    ///            buffer size, segment 3 gets the voltage bits)
    ///   ecu, pub the chip's text tables, beside the ECU file
    ///   pin      the pin description file (PinReader), beside the ECU file
    ///   voltage  the preselected voltage: 3V3, 5V0 or ICP (12 V in circuit); 5V0 when missing
    /// CloseSure is 1 after OK and 0 otherwise.
    /// </summary>
    public class DeviceMakesure : Form
    {
        public const int Voltage3V3 = 0;
        public const int Voltage5V0 = 1;
        public const int Voltage12V0 = 2;

        private Label labelName;
        private Label labelAddress;
        private RadioButton radio3V3;
        private RadioButton radio5V0;
        private RadioButton radio12V0;
        private Button buttonOK;
        private Button buttonCancel;

        public DeviceMakesure(string ecuFile)
        {
            InitializeComponent();

            Text = YTextMap.Get(YStrings.Hex.TipDevChoose3);
            buttonOK.Text = YTextMap.Get(YStrings.Global.Ok);
            buttonCancel.Text = YTextMap.Get(YStrings.Global.Cancel);

            // The text tables are found through BaseDirectory, which is relative to the
            // diagnosis folder as a car type is.
            string folder = Path.GetDirectoryName(ecuFile) ?? "";
            BaseDirectory = Path.Combine("ATmatch", "ICProg", folder);
            NodeAddress = "";
            string voltage = "";
            ECUReader.ReadTxt(Path.Combine(Resource.GetWebIcProg(), ecuFile), (number, columns) =>
            {
                string value = columns.Length > 1 ? columns[1].Trim() : "";
                switch (columns[0].Trim().ToLowerInvariant())
                {
                    case "address": NodeAddress = value; break;
                    case "ecu": NodeEcuFile = value; break;
                    case "pub": NodePubFile = value; break;
                    case "pin": NodePinFile = Path.Combine(Resource.GetWebIcProg(), folder, value); break;
                    case "voltage": voltage = value; break;
                }
            });

            labelName.Text = Path.GetFileNameWithoutExtension(ecuFile);
            labelAddress.Text = NodeAddress;
            radio3V3.Checked = voltage == PinManager.VoltageV33;
            radio12V0.Checked = voltage == PinManager.VoltageV120;
            radio5V0.Checked = !radio3V3.Checked && !radio12V0.Checked;
            // DeviceChoose reads four address segments.
            buttonOK.Enabled = NodeAddress.Split('.').Length >= 4;
        }

        public int CloseSure { get; private set; }

        public int Voltage { get; private set; }

        public string NodeAddress { get; private set; }

        public string NodeEcuFile { get; private set; }

        public string NodePubFile { get; private set; }

        public string NodePinFile { get; private set; }

        public string BaseDirectory { get; private set; }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Voltage = radio3V3.Checked ? Voltage3V3 : radio12V0.Checked ? Voltage12V0 : Voltage5V0;
            CloseSure = 1;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CloseSure = 0;
            Close();
        }

        private void InitializeComponent()
        {
            labelName = new Label();
            labelAddress = new Label();
            radio3V3 = new RadioButton();
            radio5V0 = new RadioButton();
            radio12V0 = new RadioButton();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // 
            // labelName
            // 
            labelName.Font = new Font("Consolas", 14F);
            labelName.ForeColor = Color.RoyalBlue;
            labelName.Location = new Point(20, 15);
            labelName.Name = "labelName";
            labelName.Size = new Size(388, 28);
            labelName.TabIndex = 0;
            labelName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelAddress
            // 
            labelAddress.Font = new Font("Consolas", 10F);
            labelAddress.Location = new Point(20, 45);
            labelAddress.Name = "labelAddress";
            labelAddress.Size = new Size(388, 20);
            labelAddress.TabIndex = 1;
            labelAddress.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // radio3V3
            // 
            radio3V3.AutoSize = true;
            radio3V3.Font = new Font("Consolas", 12F);
            radio3V3.Location = new Point(40, 80);
            radio3V3.Name = "radio3V3";
            radio3V3.TabIndex = 2;
            radio3V3.Text = "3.3V";
            // 
            // radio5V0
            // 
            radio5V0.AutoSize = true;
            radio5V0.Font = new Font("Consolas", 12F);
            radio5V0.Location = new Point(160, 80);
            radio5V0.Name = "radio5V0";
            radio5V0.TabIndex = 3;
            radio5V0.Text = "5.0V";
            // 
            // radio12V0
            // 
            radio12V0.AutoSize = true;
            radio12V0.Font = new Font("Consolas", 12F);
            radio12V0.Location = new Point(280, 80);
            radio12V0.Name = "radio12V0";
            radio12V0.TabIndex = 4;
            radio12V0.Text = "12V (ICP)";
            // 
            // buttonOK
            // 
            buttonOK.Font = new Font("Consolas", 12F);
            buttonOK.Location = new Point(66, 125);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(133, 40);
            buttonOK.TabIndex = 5;
            buttonOK.Text = "确定";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.Font = new Font("Consolas", 12F);
            buttonCancel.Location = new Point(232, 125);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(133, 40);
            buttonCancel.TabIndex = 6;
            buttonCancel.Text = "取消";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // DeviceMakesure
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(428, 187);
            ControlBox = false;
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(radio12V0);
            Controls.Add(radio5V0);
            Controls.Add(radio3V3);
            Controls.Add(labelAddress);
            Controls.Add(labelName);
            Font = new Font("Consolas", 9F);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = Properties.Resources.pc;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DeviceMakesure";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "器件确认";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
