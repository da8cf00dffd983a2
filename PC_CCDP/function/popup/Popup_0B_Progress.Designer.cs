namespace PC_CCDP.function.popup {
    partial class Popup_0B_Progress {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Popup_0B_Progress));
            this.panelProgress = new System.Windows.Forms.Panel();
            this.labelFileIndex = new System.Windows.Forms.Label();
            this.labelProgress = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panelText = new System.Windows.Forms.Panel();
            this.labelTitle = new ValtaNo.CLabelAutoScrollEx();
            this.panelProgress.SuspendLayout();
            this.panelText.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelProgress
            // 
            this.panelProgress.Controls.Add(this.labelFileIndex);
            this.panelProgress.Controls.Add(this.labelProgress);
            this.panelProgress.Controls.Add(this.progressBar1);
            this.panelProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelProgress.Location = new System.Drawing.Point(0, 59);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(414, 55);
            this.panelProgress.TabIndex = 6;
            // 
            // labelFileIndex
            // 
            this.labelFileIndex.AutoSize = true;
            this.labelFileIndex.Font = new System.Drawing.Font("Consolas", 9F);
            this.labelFileIndex.Location = new System.Drawing.Point(348, 12);
            this.labelFileIndex.Name = "labelFileIndex";
            this.labelFileIndex.Size = new System.Drawing.Size(56, 14);
            this.labelFileIndex.TabIndex = 7;
            this.labelFileIndex.Text = "（1/5）";
            this.labelFileIndex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Font = new System.Drawing.Font("Consolas", 9F);
            this.labelProgress.Location = new System.Drawing.Point(304, 12);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(28, 14);
            this.labelProgress.TabIndex = 6;
            this.labelProgress.Text = "50%";
            this.labelProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(10, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(288, 14);
            this.progressBar1.TabIndex = 5;
            // 
            // panelText
            // 
            this.panelText.Controls.Add(this.labelTitle);
            this.panelText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelText.Location = new System.Drawing.Point(0, 0);
            this.panelText.Name = "panelText";
            this.panelText.Size = new System.Drawing.Size(414, 59);
            this.panelText.TabIndex = 7;
            // 
            // labelTitle
            // 
            this.labelTitle.BackgroundColor = System.Drawing.SystemColors.Control;
            this.labelTitle.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTitle.LineColor = System.Drawing.Color.Silver;
            this.labelTitle.LineSpace = 4;
            this.labelTitle.LineWidth = 1;
            this.labelTitle.Location = new System.Drawing.Point(12, 14);
            this.labelTitle.MainText = "label";
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.PaddingBottom = 3;
            this.labelTitle.PaddingLeft = 3;
            this.labelTitle.PaddingRight = 3;
            this.labelTitle.PaddingTop = 3;
            this.labelTitle.SelectedBackground = System.Drawing.Color.Blue;
            this.labelTitle.ShowBottomLine = true;
            this.labelTitle.ShowLeftLine = false;
            this.labelTitle.ShowRightLine = false;
            this.labelTitle.ShowTopLine = false;
            this.labelTitle.Size = new System.Drawing.Size(390, 29);
            this.labelTitle.TabIndex = 1;
            this.labelTitle.TextColor = System.Drawing.SystemColors.ControlText;
            this.labelTitle.TextFont = new System.Drawing.Font("Consolas", 12F);
            // 
            // Popup_0B_Progress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 114);
            this.Controls.Add(this.panelText);
            this.Controls.Add(this.panelProgress);
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Popup_0B_Progress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mini ACDP";
            this.panelProgress.ResumeLayout(false);
            this.panelProgress.PerformLayout();
            this.panelText.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.Label labelFileIndex;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panelText;
        private ValtaNo.CLabelAutoScrollEx labelTitle;
    }
}
