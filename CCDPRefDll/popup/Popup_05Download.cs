/*
 * Serves files to a device one request frame at a time. ReadHexContent parses each frame, updates
 * the transfer state and leaves a hex reply that the caller fetches with GetReply. A header frame
 * (type 0x02, 0x03 or 0x06) picks a local file, opens it as the current stream and answers with
 * its name, length and MD5. Each later 0x00 frame returns the next chunk until the state drops to
 * none, and the 0x00 frame after that closes the stream. Progress and file-dialog data are written
 * to fields before the matching NotifyCmd event is raised.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CCDPDeviceRefDll;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.net.udp;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace CCDPRefDll.popup
{
    public class Popup_05Download
    {
        /// <summary>
        /// Bytes per data chunk: 2.0 * 1024 * 1.5 = 3072. A read shorter than this marks the final
        /// chunk of the file.
        /// </summary>
        public static readonly int PacketSize = (int)(2.0 * 1024 * 1.5);
        /// <summary>
        /// Transfer states kept in _mState. None means no file is being sent, so a 0x00 frame
        /// closes the stream; a header reply sets SendHead, and each full chunk sets SendData.
        /// </summary>
        public static readonly int StateNone = 0;
        public static readonly int StateSendData = 1;
        public static readonly int StateSendHead = 2;


        /// <summary>
        /// Snapshot of transfer progress (bytes sent against file size, and which file of how
        /// many), refreshed just before each POP05Notify raise; being a struct, GetProgressInfo
        /// hands out a copy.
        /// </summary>
        public struct ProgressInfo
        {
            public int current;
            public int max;
            public Control parent;
            public String sTitle;
            public int fileIndex;
            public int fileCount;
        }

        /// <summary>
        /// File-picker settings for a type 0x02 request, filled before POP05Notify6 is raised and
        /// read back through GetFileDialogInfo.
        /// </summary>
        public struct FileDialogInfo
        {
            
            public string InitialDirectory;

            
            public string FileName;

            
            public string Filter;

           
            public Control parent;
        }
        private readonly string _mTitle;
        private readonly string _mRelativePath;
        ///// 下载
        private string _mFileName;
        /// <summary>
        /// Starts as the size stated in the header frame but is replaced by the real length of the
        /// opened file, which the chunk replies report and progress measures against.
        /// </summary>
        private int _mFileSize;
        private string _mMd5;
        private string _mEncrypt;
        private string _mFileType;

        private int _mState; //status : send  status
        private FileStream _mFileStream;
        /// <summary>
        /// Byte offset of the next chunk; set to zero by every header frame and advanced by each
        /// chunk read.
        /// </summary>
        private int _mAlreadSent;
        /// <summary>
        /// Both stay 1 of 1 until a header frame supplies the device's count and index bytes.
        /// </summary>
        private int _mFileIndex;
        private int _mFileCount;

    

        /// <summary>
        /// Hex text of the last reply. It is unchanged when a frame is null or of a type not
        /// handled here, so GetReply then returns the previous answer.
        /// </summary>
        private String _mReply;
        private ProgressInfo m_progressInfo;
        private String mShowInfo = null;
        /// <summary>
        /// Picker outcome stored through SetDiagSel and SetDiagFile and consumed by type 0x02
        /// requests.
        /// </summary>
        private int m_diagSel;
        private String m_diagFile;
        private String m_eMsg;
        private FileDialogInfo m_DialogInfo;
        public Popup_05Download(String title,String relativePath)
        {
            _mTitle = title;
            _mRelativePath = relativePath;
            _mFileStream = null;
            _mFileIndex = 1;
            _mFileCount = 1;
            _mReply = null;

        }
        ///文件下载
        ///读取帧内容,将更改数据内容服务,需要判断回复数据不能立刻返回外部，需要发送数据给对方，下载文件情况处理比较特殊
        //测试文件 = [02b0cb 00 1e 363341463638443744363132303431 00002d70 307064300030633132300001 00 11  03000000000000001741443430303031322e62696e00]
        public void ReadHexContent(byte[] data, Control parent)
        {
            if(data == null)
            {
                return;
            }
            // Frame bytes 0 and 1 are skipped; byte 2 is the request type.
            int offset = 2; //[0:1]
            byte type = YArray.AtItem(data, offset);
            offset++;//[2]

            if(type == 0x00)
            {   //[PC 发送文件数据]
                // A chunk is sent only while a header reply has opened a stream; once the state is
                // none, the next 0x00 frame ends the transfer instead.
                if (_mState == StateSendHead || _mState == StateSendData)
                {
                    int lastpos = _mAlreadSent; //发送之前的偏移
                    byte[] filebuffer = new byte[PacketSize];
                    int readcount = _mFileStream.Read(filebuffer, 0, PacketSize);
                    // A full chunk keeps the transfer going unless it reaches the file size, as
                    // with a file that is an exact multiple of 3072 bytes; a short read is always
                    // the last chunk. Example: a 7000-byte file goes out as 3072, 3072 and 856
                    // bytes, the third reply carrying offset 6144, and the 0x00 frame after it
                    // receives 00.
                    if (readcount >= PacketSize)
                    {
                        _mState = StateSendData;
                        _mAlreadSent += readcount;

                        m_progressInfo.current = _mAlreadSent;
                        m_progressInfo.max = _mFileSize;
                        m_progressInfo.parent = parent;
                        m_progressInfo.sTitle = _mTitle;
                        m_progressInfo.fileIndex = _mFileIndex;
                        m_progressInfo.fileCount = _mFileCount;

                        NotifyCmd.Raise(NotifyCmd.POP05Notify);
                        IsLastDataFrame = false;
                        if (_mAlreadSent >= _mFileSize)
                        {
                            _mState = StateNone;
                        }
                    }
                    else
                    {
                        _mState = StateNone;
                        _mAlreadSent += readcount;

                        m_progressInfo.current = _mAlreadSent;
						m_progressInfo.max = _mFileSize;
                        m_progressInfo.parent = parent;
                        m_progressInfo.sTitle = _mTitle;
                        m_progressInfo.fileIndex = _mFileIndex;
                        m_progressInfo.fileCount = _mFileCount;

                        NotifyCmd.Raise(NotifyCmd.POP05Notify);


                        IsLastDataFrame = false;

                    }
                    // Chunk reply: 01, then the file size, this chunk's start offset, its length
                    // and the chunk bytes, all as hex.
                    _mReply = "01" + YHex.IntToHex(_mFileSize) + YHex.IntToHex(lastpos) + YHex.IntToHex(readcount) + YHex.BytesToHex(filebuffer, 0, readcount);
                }
                else
                {
                    // Nothing is left to send, so the stream is released and the end of the
                    // transfer is signalled.
                    IsLastDataFrame = true;
                    CloseStream();
                    NotifyCmd.Raise(NotifyCmd.POP05Notify2);

                    _mReply = "00";//先不回复直接就发送的关闭
                }
            }

            if (type == 0x02 || type == 0x03 || type == 0x06)
            {
                // Fixed fields after the path: 32 name + 4 size + 16 MD5 + 2 encrypt + 2 file type
                // + 1 count + 1 index = 58. A frame length above 58 means the extra bytes in front
                // are a path; for example, a length byte of 70 gives a 12-byte path.
                int headLength = 58;
                byte frameLength = YArray.AtItem(data, offset);
                offset++;
                String relativePath;
                if (frameLength > headLength)
                {
                    byte[] pathbytes = YArray.AtItem(data, offset, frameLength - headLength);
                    offset += frameLength - headLength;
                    relativePath = Encoding.ASCII.GetString(pathbytes);
                    // NULs at the ends are removed, and any inside become underscores, so the text
                    // can be used as a path.
                    relativePath = relativePath.Trim("\0".ToCharArray());
                    relativePath = relativePath.Replace("\0", "_");
                }
                else
                {
                    relativePath = _mRelativePath;
                }
                // Path before the file-type folder is appended; the remote fetch uses this one.
                String remotePath = relativePath;

                byte[] namebytes = YArray.AtItem(data, offset, 32);
                offset += 32;
                _mFileName = Encoding.ASCII.GetString(namebytes).Trim("\0".ToCharArray());
                relativePath = relativePath.Replace("\0", "_");

                byte[] sizebytes = YArray.AtItem(data, offset, 4);
                offset += 4;
                _mFileSize = YParser.ByteToInt32(sizebytes);

                byte[] md5bytes = YArray.AtItem(data, offset, 16);
                offset += 16;
                _mMd5 = YHex.BytesToHex(md5bytes, 0, -1);

                byte[] encryptbytes = YArray.AtItem(data, offset, 2);
                offset += 2;
                _mEncrypt = YHex.BytesToHex(encryptbytes, 0, -1);

                byte[] filetypebytes = YArray.AtItem(data, offset, 2);
                offset += 2;
                _mFileType = YHex.BytesToHex(filetypebytes, 0, -1);
                // Local copies go in a subfolder named after the file-type value written in
                // decimal.
                relativePath = Path.Combine(relativePath, String.Format("{0}", YParser.ByteToInt16(filetypebytes)));

                _mFileCount = YArray.AtItem(data, offset);
                offset++;
                _mFileIndex = YArray.AtItem(data, offset);
                _mAlreadSent = 0;

                String devRoot = Resource.GetDevFromDevPath();
                String localDir = Path.Combine(devRoot, relativePath);
                String localFile = Path.Combine(localDir, _mFileName);
                // A device-supplied path containing ".." or a root could leave the device root;
                // such requests, of any type, answer FF.
                if (!IsInsideFolder(devRoot, localFile))
                {
                    _mReply = "FF";
                    IsLastDataFrame = true;
                    return;
                }

                if (type == 0x02)
                {
                    // These replacements and slash fixes only affect the folder the picker starts
                    // in; the file opened afterwards is the one held in m_diagFile.
                    localDir = localDir.Replace("\\WebResource\\aliyun\\devfile\\fromdev\\ATmatch", "\\UserData\\");
                    localDir = localDir.Replace("\\WebResource\\aliyun\\devfile\\fromdev\\spfun", "\\spfun\\");
                    localDir = localDir.Replace("\\WebResource\\aliyun\\devfile\\ic", "\\UserData\\IC");
                    localDir = localDir.Replace("\\WebResource\\aliyun\\devfile\\isn", "\\UserData\\ISN");
                    localDir = localDir.Replace("/", "\\");
                    localDir = localDir.Replace("\\\\", "\\");
                    if (!Directory.Exists(localDir))
                    {
                        Directory.CreateDirectory(localDir);
                    }

                    // This dialog is not shown here. It only carries the settings copied into
                    // m_DialogInfo, and its FileName is then replaced by the stored selection.
                    OpenFileDialog dialog = new OpenFileDialog()
                    {
                        InitialDirectory = localDir.Replace("/", "\\"),
                        FileName = _mFileName.Replace(".yh", ".YH"),
                        Filter = "*|*.bin;*.YH|YH(*.YH)|*.YH|bin(*.bin)|*.bin",
                        ShowReadOnly = true
                    };
                    m_DialogInfo.InitialDirectory = dialog.InitialDirectory;
                    m_DialogInfo.FileName = dialog.FileName;
                    m_DialogInfo.Filter = dialog.Filter;
                    m_DialogInfo.parent = parent;

                    NotifyCmd.Raise(NotifyCmd.POP05Notify6);

                    // m_diagSel and m_diagFile are read right after the POP05Notify6 raise; if
                    // nothing updated them by then, an earlier request's choice is used.
                    int sel = m_diagSel;
                    dialog.FileName = m_diagFile;
                    // Only a stored selection of 1 or 6 sends a file; any other value answers FE
                    // and ends the exchange.
                    if (sel == 6 || sel == 1)
                    {
                        String selectedFile = dialog.FileName;
                        String shortName = new FileInfo(selectedFile).Name;
                        // The reply's 32-byte name field holds the chosen file's short name in
                        // UTF-8, cut at 32 bytes or padded with zero bytes.
                        byte[] shortbytes = Encoding.UTF8.GetBytes(shortName);
                        byte[] nameBuffer = new byte[32];
                        Array.Copy(shortbytes, nameBuffer, Math.Min(shortbytes.Length, 32));

                        CloseStream();
                        _mFileStream = new FileStream(selectedFile, FileMode.Open, FileAccess.Read);
                        _mFileSize = (int)_mFileStream.Length;

                        m_progressInfo.current = 0;
                        m_progressInfo.max = _mFileSize;
                        m_progressInfo.parent = parent;
                        m_progressInfo.sTitle = _mTitle;
                        m_progressInfo.fileIndex = _mFileIndex;
                        m_progressInfo.fileCount = _mFileCount;

                        NotifyCmd.Raise(NotifyCmd.POP05Notify);

                        _mState = StateSendHead;
                        // Header reply: 02, the 32 name bytes, the real file length, the file's
                        // MD5, and the encrypt and file-type values echoed from the request, all
                        // as hex.
                        _mReply = "02" + YHex.BytesToHex(nameBuffer, 0, -1) + YHex.IntToHex((int)_mFileStream.Length) + YEncryptor.FileMd5(selectedFile) + _mEncrypt + _mFileType;
                        return;
                    }
                    _mReply = "FE";
                    IsLastDataFrame = true;
                    return;
                }

                // Types 0x03 and 0x06 send the named file, using a local copy when one exists and
                // otherwise fetching it first.
                if (File.Exists(localFile))
                {
                    CloseStream();
                    _mFileStream = new FileStream(localFile, FileMode.Open, FileAccess.Read);
                    _mFileSize = (int)_mFileStream.Length;

                    m_progressInfo.current = 0;
                    m_progressInfo.max = _mFileSize;
                    m_progressInfo.parent = parent;
                    m_progressInfo.sTitle = _mTitle;
                    m_progressInfo.fileIndex = _mFileIndex;
                    m_progressInfo.fileCount = _mFileCount;

                    NotifyCmd.Raise(NotifyCmd.POP05Notify);

                    _mState = StateSendHead;
                    byte[] nameBuffer = new byte[32];
                    // The name field echoes the device's own 32 name bytes rather than the trimmed
                    // name.
                    Array.Copy(namebytes, nameBuffer, Math.Min(namebytes.Length, 32));
                    _mReply = "02" + YHex.BytesToHex(nameBuffer, 0, -1) + YHex.IntToHex((int)_mFileStream.Length) + YEncryptor.FileMd5(localFile) + _mEncrypt + _mFileType;
                    IsLastDataFrame = false;
                    return;
                }

                // The fetch reads from the path without the file-type folder and writes to the
                // typed local path; a failed fetch answers FF.
                if (!DiagnosisClient.DownloadBin(Path.Combine(remotePath, _mFileName), localFile))
                {
                    _mReply = "FF";
                    IsLastDataFrame = true;
                    return;
                }

                CloseStream();
                _mFileStream = new FileStream(localFile, FileMode.Open, FileAccess.Read);
                _mFileSize = (int)_mFileStream.Length;

                m_progressInfo.current = 0;
                m_progressInfo.max = _mFileSize;
                m_progressInfo.parent = parent;
                m_progressInfo.sTitle = _mTitle;
                m_progressInfo.fileIndex = _mFileIndex;
                m_progressInfo.fileCount = _mFileCount;

                NotifyCmd.Raise(NotifyCmd.POP05Notify);

                _mState = StateSendHead;
                byte[] downloadName = new byte[32];
                Array.Copy(namebytes, downloadName, Math.Min(namebytes.Length, 32));
                _mReply = "02" + YHex.BytesToHex(downloadName, 0, -1) + YHex.IntToHex((int)_mFileStream.Length) + YEncryptor.FileMd5(localFile) + _mEncrypt + _mFileType;
                IsLastDataFrame = false;
            }
        }

        public bool IsLastDataFrame
        {
            get;
            private set;
        }

        /// <summary>
        /// Resolves both paths to absolute form and checks that the target starts with the root
        /// plus a trailing separator, so C:\dev\a is inside C:\dev but C:\device\a is not. An empty
        /// base means the current directory, case is ignored, and any error while resolving gives
        /// false.
        /// </summary>
        internal static bool IsInsideFolder(string baseDir, string path)
        {
            try
            {
                string root = Path.GetFullPath(String.IsNullOrEmpty(baseDir) ? "." : baseDir);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                string full = Path.GetFullPath(path);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Closes and forgets the current stream, and does nothing when there is none, so it can
        /// run before every new file is opened.
        /// </summary>
        private void CloseStream()
        {
            if (_mFileStream != null)
            {
                _mFileStream.Close();
                _mFileStream.Dispose();
                _mFileStream = null;
            }
        }

        /// <summary>
        /// Reply for the last frame given to ReadHexContent; null until the first reply is made.
        /// </summary>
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
