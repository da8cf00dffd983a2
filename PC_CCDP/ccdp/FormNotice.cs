/*
 * Shows a small notice telling the user which power adapter to use, in Chinese or English
 * depending on the cached language setting, and reports whether the user acknowledged it through a
 * flag on the main frame. The constructor builds the controls, then Init fills in the texts, sets
 * the title and an icon made from the passed image, centers the form and clears the flag. Only the
 * button click sets the flag to true, so closing the window any other way leaves it false.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using PC_CCDP.Properties;

namespace PC_CCDP.ccdp
{
    public class FormNotice : Form
    {
        private bool bRet;
        private readonly MainFrame _mMainForm;
        private System.ComponentModel.IContainer components;
        private TextBox textBox1;
        private Button button1;

        public FormNotice(MainFrame mainForm, string name, Image image)
        {
            _mMainForm = mainForm;
            InitializeComponent();
            Init(name, image);
        }

        /// <summary>
        /// Wraps the image's PNG bytes in a one-image ICO container: a 6-byte file header plus a
        /// 16-byte directory entry, followed by the PNG data.
        /// </summary>
        public Icon ConvertToIcon(Image image,bool nullTonull=false)
        {
            if (image == null)
                return null;
            using (MemoryStream msImg = new MemoryStream())
            using (MemoryStream msIco = new MemoryStream())
            {
                image.Save(msImg, System.Drawing.Imaging.ImageFormat.Png);
                //Save icon header  
                using (BinaryWriter writer = new BinaryWriter(msIco))
                {
                    writer.Write((Int16)0);           //0-1 保留  
                    writer.Write((Int16)1);           //2-3 文件类型。1=图标, 2=光标  
                    writer.Write((Int16)1);           //4-5 图像数量（图标可以包含多个图像）  
                    // The byte cast turns a width of 256 into 0, which the ICO format reads as
                    // 256.
                    writer.Write((Byte)image.Width);  //6 图标宽度  
                    writer.Write((Byte)image.Height); //7 图标高度  
                    writer.Write((Byte)0);            //8 颜色数（若像素位深>=8，填0.这是显然的，达到8bit以上的色彩数需要一个字节以上的色彩索引数表）  
                    writer.Write((Byte)0);            //9 保留。必须为0  
                    writer.Write((Int16)0);           //10-11 调色板  
                    writer.Write((Int16)32);          //12-13 位深  
                    writer.Write((Int32)msImg.Length);  //14-17 位图数据大小  
                    // The data offset is 22 because 6 header bytes plus 16 entry bytes come before
                    // the PNG data.
                    writer.Write(22);                 //18-21 位图数据起始字节  
                    writer.Write(msImg.ToArray());    //写入图像文件  
                    writer.Flush();
                    // Rewinding is needed because Icon reads from the stream's current position,
                    // which is at the end after writing.
                    writer.Seek(0, SeekOrigin.Begin);
                    return new Icon(msIco);
                }
            }
        }


        private void Init(string name, Image image)
        {
            if (YCache.Cache.Language == Lang.LanguageChn)
            {
                textBox1.Text = "  请使用ACDP标配的电源适配器（电压:+12V;电流：≥2.5A)。";
                button1.Text = "确定";

            }
            else
            {
                Screen.GetWorkingArea(this);
                textBox1.Text = "  Please use the ACDP standard power adapter(voltage + 12V, current ≥ 2.5A).";
                button1.Text = "OK";
            }
            Text = name;
            Icon = ConvertToIcon(image, false);
            ResizeThis();
            // Cleared here so that the main frame sees false until the button is clicked.
            _mMainForm.mbNoticeOK= false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            bRet = true;
            _mMainForm.mbNoticeOK= true;
            Close();
        }

        protected void ResizeThis()
        {
            Screen.GetWorkingArea(this);
            // Centers the form on the full screen bounds rather than the working area; for
            // example, a 1920-pixel screen and a 300-pixel form give x = 810.
            SetBounds(Screen.GetBounds(this).Width / 2 - Width / 2, Screen.GetBounds(this).Height / 2 - Height / 2, 0, 0, BoundsSpecified.Location);
            if (YCache.Cache.Language != Lang.LanguageChn)
            {
                Screen.GetWorkingArea(this);
                // The English text is longer, so the text box is made almost as wide as the form
                // and drawn in a smaller font. The button is centered before the form grows by 20
                // pixels.
                textBox1.Width = Width - 2;
                textBox1.Font = new Font("宋体", 9f, FontStyle.Bold);
                button1.Left = Width / 2 - button1.Width / 2;
                Width += 20;
            }
        }

        private void FormNotice_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Font = new Font("宋体", 11f, FontStyle.Bold);
            this.textBox1.Location = new Point(12, 24);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(241, 57);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            // 
            // button1
            // 
            this.button1.Font = new Font("宋体", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new Point(101, 85);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 31);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // FormNotice
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 124);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNotice";
            this.Text = "FormNotice";
            this.FormClosed += new FormClosedEventHandler(this.FormNotice_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
