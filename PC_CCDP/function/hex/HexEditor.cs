using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PC_CCDP.function.hex
{
    /// <summary>
    /// 点击位置
    /// </summary>
    public enum HitTestType
    {
        None,
        Address,
        Hex,
        Text
    }

    /// <summary>
    /// Hex编辑器: the bytes as rows of sixteen, each row its address (six hex digits), the bytes
    /// in hex (two groups of eight, laid out like HexTitle's columns) and as text in Encoding.
    /// The caret is a byte position (0 to Length); typed hex digits edit the byte at the caret in
    /// the hex area, typed characters are written in Encoding in the text area.
    /// </summary>
    public class HexEditor : Control
    {
        private const int BytesPerRow = 16;

        private List<byte> mData = new List<byte>();
        private readonly VScrollBar mScroll;
        private readonly int mItemHeight;
        private readonly int mItemWidth;
        private Encoding mEncoding = Encoding.ASCII;

        private int mCaret;
        private int mAnchor;
        private bool mLowNibble;
        private bool mInText;
        private int mSelStart;
        private int mSelLength;
        private int mTopRow;

        public HexEditor()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.White;
            // Measured like HexTitle, so the byte columns sit under the title's digits.
            Font = new Font("Courier New", 14.0f);
            Size size = TextRenderer.MeasureText("0123456789", Font);
            mItemHeight = size.Height;
            mItemWidth = size.Width / 10;

            mScroll = new VScrollBar();
            mScroll.Dock = DockStyle.Right;
            mScroll.ValueChanged += (sender, e) =>
            {
                mTopRow = mScroll.Value;
                Invalidate();
            };
            Controls.Add(mScroll);
        }

        public event EventHandler SelectionChanged;

        public event EventHandler DataChanged;

        /// <summary>
        /// Typed bytes are inserted at the caret instead of replacing the byte there.
        /// </summary>
        public bool InsertMode { get; set; }

        /// <summary>
        /// Every change is refused.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Changes that would alter the length (insert, delete, writing past the end) are refused.
        /// </summary>
        public bool FixedSize { get; set; }

        /// <summary>
        /// The encoding of the text column and of typed characters.
        /// </summary>
        public Encoding Encoding
        {
            get { return mEncoding; }
            set
            {
                mEncoding = value;
                Invalidate();
            }
        }

        public int Length
        {
            get { return mData.Count; }
        }

        /// <summary>
        /// A copy of the bytes.
        /// </summary>
        public byte[] Data
        {
            get { return mData.ToArray(); }
        }

        public int SelectionStart
        {
            get { return mSelStart; }
        }

        public int SelectionLength
        {
            get { return mSelLength; }
        }

        /// <summary>
        /// Replaces the bytes and puts the caret at the start.
        /// </summary>
        public void SetData(byte[] data)
        {
            mData = new List<byte>(data);
            mTopRow = 0;
            MoveCaret(0, false);
            UpdateScroll();
            OnDataChanged();
        }

        /// <summary>
        /// Shows the file's bytes. hasLoadDev: the box holds a chip program; when the editor then
        /// holds data of a fixed size (the chip's memory), the file is fitted to that size: cut,
        /// or padded with 0xFF like a blank chip.
        /// </summary>
        public void LoadFromFile(string path, bool hasLoadDev)
        {
            byte[] bytes = File.ReadAllBytes(path);
            if (hasLoadDev && FixedSize && mData.Count > 0 && bytes.Length != mData.Count)
            {
                byte[] fitted = new byte[mData.Count];
                for (int i = 0; i < fitted.Length; i++)
                {
                    fitted[i] = i < bytes.Length ? bytes[i] : (byte)0xFF;
                }
                bytes = fitted;
            }
            SetData(bytes);
        }

        /// <summary>
        /// Puts the bytes at position (0 to Length): inserted in insert mode, otherwise over the
        /// bytes there, growing the data past its end. False when refused: read-only, a position
        /// outside the data, or a length change in a fixed-size editor.
        /// </summary>
        public bool Write(int position, byte[] bytes)
        {
            if (ReadOnly || position < 0 || position > mData.Count)
            {
                return false;
            }
            if (InsertMode)
            {
                if (FixedSize)
                {
                    return false;
                }
                mData.InsertRange(position, bytes);
            }
            else
            {
                if (FixedSize && position + bytes.Length > mData.Count)
                {
                    return false;
                }
                for (int i = 0; i < bytes.Length; i++)
                {
                    if (position + i < mData.Count)
                    {
                        mData[position + i] = bytes[i];
                    }
                    else
                    {
                        mData.Add(bytes[i]);
                    }
                }
            }
            UpdateScroll();
            OnDataChanged();
            return true;
        }

        /// <summary>
        /// Selects length bytes from start (both cut to the data) and shows them.
        /// </summary>
        public void Select(int start, int length)
        {
            MoveCaret(start, false);
            SetSelection(mCaret, length);
        }

        /// <summary>
        /// What lies at a point of the control; row and col name the byte (row * 16 + col) for
        /// the hex and the text area.
        /// </summary>
        public HitTestInfo HitTest(int x, int y)
        {
            HitTestInfo info = new HitTestInfo { x = x, y = y, row = mTopRow + y / mItemHeight, col = -1, type = HitTestType.None };
            if (x < HexX(0))
            {
                info.type = HitTestType.Address;
            }
            else if (x < HexX(BytesPerRow - 1) + 3 * mItemWidth)
            {
                info.type = HitTestType.Hex;
                for (int c = BytesPerRow - 1; c >= 0 && info.col < 0; c--)
                {
                    if (x >= HexX(c))
                    {
                        info.col = c;
                    }
                }
            }
            else if (x >= TextX(0) && x < TextX(BytesPerRow))
            {
                info.type = HitTestType.Text;
                info.col = (x - TextX(0)) / mItemWidth;
            }
            return info;
        }

        private int VisibleRows
        {
            get { return Math.Max(1, ClientSize.Height / mItemHeight); }
        }

        // Column c of the hex area: ten widths of address, three per byte, and the group gap of
        // half a row height after the eighth byte (as HexTitle draws its digits).
        private int HexX(int c)
        {
            return mItemWidth * (10 + c * 3) + (c >= 8 ? mItemHeight / 2 : 0) + mItemWidth / 2;
        }

        private int TextX(int c)
        {
            return HexX(BytesPerRow - 1) + mItemWidth * (4 + c);
        }

        // A byte that is no character of its own in the encoding (it does not come back as
        // itself) shows as a dot, as do control characters.
        private char CharOf(byte b)
        {
            string s = mEncoding.GetString(new[] { b });
            byte[] back = mEncoding.GetBytes(s);
            return s.Length == 1 && back.Length == 1 && back[0] == b && !char.IsControl(s[0]) ? s[0] : '.';
        }

        private void SetSelection(int start, int length)
        {
            start = Math.Max(0, Math.Min(start, mData.Count));
            length = Math.Max(0, Math.Min(length, mData.Count - start));
            if (start == mSelStart && length == mSelLength)
            {
                return;
            }
            mSelStart = start;
            mSelLength = length;
            Invalidate();
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        // Without extend the selection collapses to the caret; with it (Shift) it reaches from
        // the anchor to the caret.
        private void MoveCaret(int position, bool extend)
        {
            mCaret = Math.Max(0, Math.Min(position, mData.Count));
            mLowNibble = false;
            if (!extend)
            {
                mAnchor = mCaret;
            }
            SetSelection(Math.Min(mAnchor, mCaret), Math.Abs(mCaret - mAnchor));
            int row = mCaret / BytesPerRow;
            if (row < mTopRow)
            {
                mTopRow = row;
            }
            else if (row >= mTopRow + VisibleRows)
            {
                mTopRow = row - VisibleRows + 1;
            }
            UpdateScroll();
        }

        private void UpdateScroll()
        {
            int rows = mData.Count / BytesPerRow + 1;
            mScroll.LargeChange = VisibleRows;
            mScroll.Maximum = Math.Max(0, rows - 1);
            mTopRow = Math.Max(0, Math.Min(mTopRow, rows - VisibleRows));
            mScroll.Value = mTopRow;
            Invalidate();
        }

        private void OnDataChanged()
        {
            Invalidate();
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        // Deletes the selection, or the byte before (Backspace) or at the caret (Delete).
        private void Remove(bool before)
        {
            int start = mSelLength > 0 ? mSelStart : (before ? mCaret - 1 : mCaret);
            if (ReadOnly || FixedSize || start < 0 || start >= mData.Count)
            {
                return;
            }
            mData.RemoveRange(start, Math.Min(Math.Max(1, mSelLength), mData.Count - start));
            MoveCaret(start, false);
            OnDataChanged();
        }

        // The first digit sets the high half of the byte at the caret (a new byte in insert mode
        // or at the end), the second the low half, and the caret moves on.
        private void TypeHex(int digit)
        {
            if (!mLowNibble)
            {
                byte value = (byte)(digit << 4);
                if (!InsertMode && mCaret < mData.Count)
                {
                    value |= (byte)(mData[mCaret] & 0x0F);
                }
                mLowNibble = Write(mCaret, new[] { value });
                return;
            }
            mData[mCaret] = (byte)((mData[mCaret] & 0xF0) | digit);
            OnDataChanged();
            MoveCaret(mCaret + 1, false);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            int step;
            switch (e.KeyCode)
            {
                case Keys.Left: step = -1; break;
                case Keys.Right: step = 1; break;
                case Keys.Up: step = -BytesPerRow; break;
                case Keys.Down: step = BytesPerRow; break;
                case Keys.PageUp: step = -BytesPerRow * VisibleRows; break;
                case Keys.PageDown: step = BytesPerRow * VisibleRows; break;
                case Keys.Insert:
                    InsertMode = !InsertMode;
                    Invalidate();
                    return;
                case Keys.Delete:
                    Remove(false);
                    return;
                case Keys.Back:
                    Remove(true);
                    return;
                default:
                    return;
            }
            MoveCaret(mCaret + step, e.Shift);
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (char.IsControl(e.KeyChar))
            {
                return;
            }
            if (mInText)
            {
                byte[] bytes = mEncoding.GetBytes(new[] { e.KeyChar });
                if (Write(mCaret, bytes))
                {
                    MoveCaret(mCaret + bytes.Length, false);
                }
            }
            else if (Uri.IsHexDigit(e.KeyChar))
            {
                TypeHex(Uri.FromHex(e.KeyChar));
            }
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            HitTestInfo hit = HitTest(e.X, e.Y);
            if (hit.type == HitTestType.Hex || hit.type == HitTestType.Text)
            {
                mInText = hit.type == HitTestType.Text;
                MoveCaret(hit.RowIndex * BytesPerRow + hit.ColumnIndex, (ModifierKeys & Keys.Shift) != 0);
            }
        }

        // Dragging selects from the anchor to the byte under the mouse, both included.
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HitTestInfo hit = HitTest(e.X, e.Y);
            if (e.Button != MouseButtons.Left || (hit.type != HitTestType.Hex && hit.type != HitTestType.Text))
            {
                return;
            }
            int index = Math.Min(hit.RowIndex * BytesPerRow + hit.ColumnIndex, mData.Count - 1);
            SetSelection(Math.Min(mAnchor, index), Math.Abs(index - mAnchor) + 1);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            mTopRow -= e.Delta / 120 * 3;
            UpdateScroll();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScroll();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.HorizontalCenter;
            for (int r = 0; r <= VisibleRows; r++)
            {
                int first = (mTopRow + r) * BytesPerRow;
                if (first > mData.Count)
                {
                    break;
                }
                int y = r * mItemHeight;
                TextRenderer.DrawText(g, first.ToString("X6"), Font, new Point(mItemWidth, y), Color.Blue);
                for (int c = 0; c < BytesPerRow && first + c < mData.Count; c++)
                {
                    int index = first + c;
                    bool selected = index >= mSelStart && index < mSelStart + mSelLength;
                    Color fore = selected ? SystemColors.HighlightText : ForeColor;
                    Rectangle hex = new Rectangle(HexX(c), y, 2 * mItemWidth, mItemHeight);
                    Rectangle text = new Rectangle(TextX(c), y, mItemWidth, mItemHeight);
                    if (selected)
                    {
                        g.FillRectangle(SystemBrushes.Highlight, hex);
                        g.FillRectangle(SystemBrushes.Highlight, text);
                    }
                    TextRenderer.DrawText(g, mData[index].ToString("X2"), Font, hex, fore, flags);
                    TextRenderer.DrawText(g, CharOf(mData[index]).ToString(), Font, text, fore, flags);
                }
            }

            // The caret: a bar before the byte in insert mode, a line under it otherwise.
            int caretRow = mCaret / BytesPerRow - mTopRow;
            if (Focused && caretRow >= 0 && caretRow <= VisibleRows)
            {
                int col = mCaret % BytesPerRow;
                int x = mInText ? TextX(col) : HexX(col) + (mLowNibble ? mItemWidth : 0);
                int y = caretRow * mItemHeight;
                if (InsertMode)
                {
                    g.FillRectangle(Brushes.Black, x, y, 2, mItemHeight);
                }
                else
                {
                    g.FillRectangle(Brushes.Black, x, y + mItemHeight - 2, mItemWidth, 2);
                }
            }
        }
    }
}
