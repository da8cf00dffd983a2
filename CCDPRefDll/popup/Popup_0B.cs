using System;
using System.IO;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.popup
{
    /// <summary>
    /// Handles the data exchange of the IC editor. Byte 2 selects the frame:
    /// 0x00 start: title id (4), size (4); the read data are cleared.
    /// 0x01 read data: offset (4), count (4), data; answered "01" + bytes received.
    /// 0x02 write request: offset (4), count (4); answered "02" + offset + count + that part of the
    /// stream set with SetStream.
    /// 0x03 pin check: one status byte per pin; the answer is set by the pin window (SetReply).
    /// Reaching the size of a transfer raises POP0BNotify2.
    /// </summary>
    public class Popup_0B
    {
        public struct ProgressInfo
        {
            public int current;
            public int max;
            public Control parent;
            public string sTitle;
        }

        private readonly MemoryStream mReadStream = new MemoryStream();
        private MemoryStream mWriteStream;
        private ProgressInfo mProgressInfo;
        private string mReply;
        private int mPinTotal;
        private byte[] mStatus = new byte[0];

        public MemoryStream ReadStream
        {
            get
            {
                return mReadStream;
            }
        }

        public void ReadHexContent(byte[] data, bool asIc, Control parent)
        {
            int offset = 2;
            byte type = YArray.AtItem(data, offset);
            offset++;
            mProgressInfo.parent = parent;
            if (type == 0x00)
            {
                mProgressInfo.sTitle = PopupHelper.GetTip_(PopupHelper.ReadId(data, ref offset), asIc);
                mProgressInfo.max = YParser.ByteToInt32(YArray.AtItem(data, offset, 4));
                mProgressInfo.current = 0;
                mReadStream.SetLength(0);
                NotifyCmd.Raise(NotifyCmd.POP0BNotify);
                mReply = "00";
            }
            else if (type == 0x01)
            {
                int start = YParser.ByteToInt32(YArray.AtItem(data, offset, 4));
                byte[] part = YArray.AtItem(data, offset + 8, YParser.ByteToInt32(YArray.AtItem(data, offset + 4, 4)));
                mReadStream.Position = start;
                mReadStream.Write(part, 0, part.Length);
                Progress(start + part.Length);
                mReply = "01" + YHex.IntToHex((int)mReadStream.Length);
            }
            else if (type == 0x02)
            {
                int start = YParser.ByteToInt32(YArray.AtItem(data, offset, 4));
                int count = YParser.ByteToInt32(YArray.AtItem(data, offset + 4, 4));
                byte[] part = new byte[0];
                if (mWriteStream != null && start < mWriteStream.Length)
                {
                    part = new byte[Math.Min(count, (int)mWriteStream.Length - start)];
                    mWriteStream.Position = start;
                    mWriteStream.Read(part, 0, part.Length);
                }
                Progress(start + part.Length);
                mReply = "02" + YHex.IntToHex(start) + YHex.IntToHex(part.Length) + YHex.BytesToHex(part);
            }
            else if (type == 0x03)
            {
                mReply = null;
                NotifyCmd.Raise(NotifyCmd.POP0BNotify3);
                mStatus = YArray.AtItem(data, offset, mPinTotal);
                NotifyCmd.Raise(NotifyCmd.POP0BNotify4);
            }
        }

        public ProgressInfo GetProgressInfo()
        {
            return mProgressInfo;
        }

        public string GetReply()
        {
            return mReply;
        }

        public void SetReply(string reply)
        {
            mReply = reply;
        }

        /// <summary>
        /// The data the box asks for with write requests.
        /// </summary>
        public void SetStream(MemoryStream stream)
        {
            mWriteStream = stream;
        }

        /// <summary>
        /// The number of pins, i.e. of status bytes a pin check frame carries.
        /// </summary>
        public void SetPinTotal(int total)
        {
            mPinTotal = total;
        }

        /// <summary>
        /// The status bytes of the last pin check.
        /// </summary>
        public byte[] GetvStatus()
        {
            return mStatus;
        }

        private void Progress(int current)
        {
            mProgressInfo.current = current;
            NotifyCmd.Raise(NotifyCmd.POP0BNotify);
            if (current >= mProgressInfo.max)
            {
                NotifyCmd.Raise(NotifyCmd.POP0BNotify2);
            }
        }
    }
}
