using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.popup
{
    /// <summary>
    /// Receives files from the box, the counterpart of Popup_05Download. Byte 2 selects the frame:
    /// 0x04, 0x05, 0x07 head: the download head (frame length, path, 32-byte name, size, MD5,
    /// encrypt, file type, count, index). 0x04 lets the user choose where to save; the others save
    /// to the device files folder under path\type\name. Answered "02" ready, "FE" cancelled, "FF"
    /// refused.
    /// 0x01 data: size (4), offset (4), count (4), data (the download's data reply); answered
    /// "01" + bytes received.
    /// 0x0C end of file: size and MD5 are checked; answered "00", or "FF" for wrong data.
    /// 0x0D cancel: the partial file is removed; answered "00".
    /// </summary>
    public class Popup_05Upload
    {
        public struct ProgressInfo
        {
            public int current;
            public int max;
            public Control parent;
            public String sTitle;
            public int fileIndex;
            public int fileCount;
        }

        public struct FileDialogInfo
        {
            public string InitialDirectory;
            public string FileName;
            public string Filter;
            public Control parent;
        }

        private const int HeadLength = 58;

        private readonly string _mTitle;
        private readonly string _mRelativePath;
        private FileStream _mFileStream;
        private string _mLocalFile;
        private int _mFileSize;
        private int _mReceived;
        private string _mMd5;
        private int _mFileIndex = 1;
        private int _mFileCount = 1;
        private string _mReply;
        private ProgressInfo m_progressInfo;
        private string mShowInfo;
        private int m_diagSel;
        private string m_diagFile;
        private string m_eMsg;
        private FileDialogInfo m_DialogInfo;

        public Popup_05Upload(string title, string relativePath)
        {
            _mTitle = title;
            _mRelativePath = relativePath;
        }

        public void ReadHexContent(byte[] data, Control parent)
        {
            if (data == null)
            {
                return;
            }
            int offset = 2;
            byte type = YArray.AtItem(data, offset);
            offset++;
            if (type == 0x04 || type == 0x05 || type == 0x07)
            {
                ReadHead(data, offset, type == 0x04, parent);
            }
            else if (type == 0x01)
            {
                if (_mFileStream == null)
                {
                    _mReply = "FF";
                    return;
                }
                int start = YParser.ByteToInt32(YArray.AtItem(data, offset + 4, 4));
                byte[] part = YArray.AtItem(data, offset + 12, YParser.ByteToInt32(YArray.AtItem(data, offset + 8, 4)));
                _mFileStream.Position = start;
                _mFileStream.Write(part, 0, part.Length);
                _mReceived = Math.Max(_mReceived, start + part.Length);
                SetProgress(_mReceived, parent);
                _mReply = "01" + YHex.IntToHex(_mReceived);
            }
            else if (type == 0x0C)
            {
                string file = _mLocalFile;
                CloseStream();
                NotifyCmd.Raise(NotifyCmd.POP05Notify2);
                if (file == null || _mReceived != _mFileSize || !YString.Compare(YEncryptor.FileMd5(file), _mMd5, true))
                {
                    // Wrong data are not kept among the device files.
                    if (file != null)
                    {
                        File.Delete(file);
                    }
                    NotifyCmd.Raise(NotifyCmd.POP05Notify3);
                    _mReply = "FF";
                    return;
                }
                if (_mFileIndex >= _mFileCount)
                {
                    mShowInfo = Path.GetDirectoryName(file);
                    NotifyCmd.Raise(NotifyCmd.POP05Notify5);
                }
                _mReply = "00";
            }
            else if (type == 0x0D)
            {
                string file = _mLocalFile;
                CloseStream();
                if (file != null)
                {
                    File.Delete(file);
                }
                NotifyCmd.Raise(NotifyCmd.POP05Notify2);
                _mReply = "00";
            }
        }

        private void ReadHead(byte[] data, int offset, bool choose, Control parent)
        {
            byte frameLength = YArray.AtItem(data, offset);
            offset++;
            string relativePath = _mRelativePath;
            if (frameLength > HeadLength)
            {
                relativePath = Encoding.ASCII.GetString(YArray.AtItem(data, offset, frameLength - HeadLength)).Trim('\0').Replace("\0", "_");
                offset += frameLength - HeadLength;
            }
            string name = Encoding.ASCII.GetString(YArray.AtItem(data, offset, 32)).Trim('\0').Replace("\0", "_");
            _mFileSize = YParser.ByteToInt32(YArray.AtItem(data, offset + 32, 4));
            _mMd5 = YHex.BytesToHex(YArray.AtItem(data, offset + 36, 16));
            byte[] fileType = YArray.AtItem(data, offset + 54, 2);
            _mFileCount = YArray.AtItem(data, offset + 56);
            _mFileIndex = YArray.AtItem(data, offset + 57);

            string devRoot = Resource.GetDevFromDevPath();
            string localDir = Path.Combine(Path.Combine(devRoot, relativePath), YParser.ByteToInt16(fileType).ToString());
            string localFile = Path.Combine(localDir, name);
            if (choose)
            {
                m_DialogInfo.InitialDirectory = localDir.Replace("/", "\\");
                m_DialogInfo.FileName = name;
                m_DialogInfo.Filter = "*|*.*";
                m_DialogInfo.parent = parent;
                m_diagSel = 0;
                m_diagFile = "";
                NotifyCmd.Raise(NotifyCmd.POP05Notify6);
                if ((m_diagSel != 1 && m_diagSel != 6) || string.IsNullOrEmpty(m_diagFile))
                {
                    _mReply = "FE";
                    return;
                }
                localFile = m_diagFile;
            }
            else if (!Popup_05Download.IsInsideFolder(devRoot, localFile))
            {
                _mReply = "FF";
                return;
            }

            CloseStream();
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(localFile)));
                _mFileStream = new FileStream(localFile, FileMode.Create, FileAccess.Write);
            }
            catch (Exception e)
            {
                m_eMsg = e.Message;
                NotifyCmd.Raise(NotifyCmd.POP05Notify4);
                _mReply = "FF";
                return;
            }
            _mLocalFile = localFile;
            _mReceived = 0;
            SetProgress(0, parent);
            _mReply = "02";
        }

        private void SetProgress(int current, Control parent)
        {
            m_progressInfo.current = current;
            m_progressInfo.max = _mFileSize;
            m_progressInfo.parent = parent;
            m_progressInfo.sTitle = _mTitle;
            m_progressInfo.fileIndex = _mFileIndex;
            m_progressInfo.fileCount = _mFileCount;
            NotifyCmd.Raise(NotifyCmd.POP05Notify);
        }

        private void CloseStream()
        {
            if (_mFileStream != null)
            {
                _mFileStream.Dispose();
                _mFileStream = null;
            }
            _mLocalFile = null;
        }

        public String GetReply()
        {
            return _mReply;
        }

        public ProgressInfo GetProgressInfo()
        {
            return m_progressInfo;
        }

        public void SetDiagSel(int iSel)
        {
            m_diagSel = iSel;
        }

        public void SetDiagFile(String filename)
        {
            m_diagFile = filename;
        }

        public String GetErrMsg()
        {
            return m_eMsg;
        }

        public String GetShowInfo()
        {
            return mShowInfo;
        }

        public FileDialogInfo GetFileDialogInfo()
        {
            return m_DialogInfo;
        }
    }
}
