using System;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.ccdp
{
    /// <summary>
    /// Licence copy: the bound box's licences also go to a new box (FromCopyLicense2), or an old
    /// box's licences also come to the bound box (FromCopyLicense3).
    /// </summary>
    public class FromCopyLicense : ValtaNo.BoxedForm
    {
        private readonly MainFrame _mMainForm;

        public FromCopyLicense(MainFrame mainForm)
        {
            _mMainForm = mainForm;
            InitializeComponent();
            InitializeTitleBar();
            buttonToNew.Text = YTextMap.IsChn ? "复制本设备的授权到新设备" : "Copy this box's licences to a new box";
            buttonFromOld.Text = YTextMap.IsChn ? "复制旧设备的授权到本设备" : "Copy an old box's licences to this box";
        }

        private void InitializeTitleBar()
        {
            titleBar.Xbuilder.SetTitle(YStrings.AddLicense.TipAddLicense4)
                .SetLeftImage(Properties.Resources.backward, 20, delegate (CCDPBaseControl.Item it, bool lf)
                {
                    Open(MainFrame.PageMine);
                    return true;
                })
                .Build();
        }

        private void Open(int page)
        {
            _mMainForm.ShowPanel(page, null);
            Close();
        }

        private void buttonToNew_Click(object sender, EventArgs e)
        {
            Open(MainFrame.PageCopyLicense2);
        }

        private void buttonFromOld_Click(object sender, EventArgs e)
        {
            Open(MainFrame.PageCopyLicense3);
        }

        private void InitializeComponent()
        {
            this.titleBar = new ValtaNo.CTitle();
            this.buttonToNew = new System.Windows.Forms.Button();
            this.buttonFromOld = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(463, 48);
            this.titleBar.TabIndex = 0;
            // 
            // buttonToNew
            // 
            this.buttonToNew.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonToNew.Location = new System.Drawing.Point(14, 72);
            this.buttonToNew.Name = "buttonToNew";
            this.buttonToNew.Size = new System.Drawing.Size(435, 54);
            this.buttonToNew.TabIndex = 1;
            this.buttonToNew.UseVisualStyleBackColor = true;
            this.buttonToNew.Click += new System.EventHandler(this.buttonToNew_Click);
            // 
            // buttonFromOld
            // 
            this.buttonFromOld.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonFromOld.Location = new System.Drawing.Point(14, 140);
            this.buttonFromOld.Name = "buttonFromOld";
            this.buttonFromOld.Size = new System.Drawing.Size(435, 54);
            this.buttonFromOld.TabIndex = 2;
            this.buttonFromOld.UseVisualStyleBackColor = true;
            this.buttonFromOld.Click += new System.EventHandler(this.buttonFromOld_Click);
            // 
            // FromCopyLicense
            // 
            this.ClientSize = new System.Drawing.Size(463, 582);
            this.Controls.Add(this.buttonFromOld);
            this.Controls.Add(this.buttonToNew);
            this.Controls.Add(this.titleBar);
            this.Name = "FromCopyLicense";
            this.ResumeLayout(false);
        }

        private ValtaNo.CTitle titleBar;
        private System.Windows.Forms.Button buttonToNew;
        private System.Windows.Forms.Button buttonFromOld;
    }
}
