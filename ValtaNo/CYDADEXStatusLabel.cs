/*
 * Draws a row of small dots, horizontally centred on a label that fills the control. Setting
 * MarkCount works out where the row starts, and setting either property repaints the label. The
 * paint handler draws the CurrentMark dot red and every other dot blue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValtaNo
{
    public class CYDADEXStatusLabel : UserControl
    {
        int mMarkCount;
        int mCurrentMark;
        int mSpace = 10;
        int mDotSize = 5;
        int mStartX;
        Brush mBrushRed;
        Brush mBrushBlue;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelStatus;

        public CYDADEXStatusLabel()
        {
            mMarkCount = 0;
            mCurrentMark = 0;
            mStartX = 0;
            mBrushBlue = new SolidBrush(Color.Blue);
            mBrushRed = new SolidBrush(Color.Red);
            InitializeComponent();
        }

        public Int32 MarkCount
        {
            set {
                mMarkCount = value;
                // Centring uses Width at the moment of setting. For Width 480 and 3 dots the row
                // is 3*5 + 2*10 = 35 wide, so mStartX = 445/2 = 222 by integer division.
                mStartX = (this.Width - (mMarkCount * mDotSize + (mMarkCount > 1 ? (mMarkCount - 1) * mSpace : 0)))/2;
                labelStatus.Invalidate(); }
            get { return mMarkCount; }
        }

        public Int32 CurrentMark
        {
            set { mCurrentMark = value; labelStatus.Invalidate(); }
            get { return mCurrentMark; }
        }
        private void labelStatus_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g;
            g = e.Graphics;

            for(Int32 i = 0; i < MarkCount; i ++)
            {
                // Each dot after the first moves right by mDotSize + mSpace, giving x = 222, 237,
                // 252 in the three-dot example.
                Int32 x = mStartX + i * mDotSize + (i >= 1 ? i * mSpace : 0);
               
                // A CurrentMark outside 0 to MarkCount-1 matches no dot, so all dots are drawn
                // blue.
                if(i == CurrentMark)
                {
                    g.FillEllipse(mBrushRed, x, this.Height / 2, mDotSize, mDotSize);
                }
                else
                {
                    g.FillEllipse(mBrushBlue, x, this.Height / 2, mDotSize, mDotSize);
                }
            }
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                mBrushRed.Dispose();
                mBrushBlue.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.Location = new System.Drawing.Point(0, 0);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(480, 42);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelStatus.Paint += new System.Windows.Forms.PaintEventHandler(this.labelStatus_Paint);
            // 
            // CStatusLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelStatus);
            this.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "CStatusLabel";
            this.Size = new System.Drawing.Size(480, 42);
            this.ResumeLayout(false);

        }
    }
}
