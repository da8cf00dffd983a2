/*
 * Runs one file share at a time. The caller picks a chat target in a modal dialog, the file is
 * uploaded on a background task, and on success the main frame's chat page is told to post a file
 * message. Progress is reported as integer step constants through the caller's callback. The
 * shared instance holds the busy flag, callback and frame from the start of a share until the
 * upload completes.
 */
using PC_CCDP;
using PC_CCDP.layer;
using PC_CCDP.tech.technician.html;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.net.http;
using static CCDPRefDll.PC_CCDP.common.ChatCommand;
using CCDPRefDll.PC_CCDP.tools.YTool;

namespace PC_CCDP.tech.chat
{
    public class RongShareFile
    {
        #region 单类模式
        /// <summary>
        /// The single instance is created with the class and reached through Sharer; the private
        /// constructor blocks any other instance.
        /// </summary>
        private static RongShareFile mRongShareFile = new RongShareFile();

        public static RongShareFile Sharer
        {
            get { return mRongShareFile; }
        }
        private RongShareFile()
        {
            _mOnSending = false;
        }
        #endregion

        #region 积木条件
        /// <summary>
        /// Step values passed to the caller's callback; a successful share reports Uploading, then
        /// Uploaded, then SentFileMessage.
        /// </summary>
        public static readonly int ShareStepBusy = 0;
        public static readonly int ShareStepUploading = 1;
        public static readonly int ShareStepUploaded = 2;
        public static readonly int ShareStepSendingFileMessage = 3;
        public static readonly int ShareStepSentFileMessage = 4;
        public static readonly int ShareStepCancel = 5;
        #endregion

        #region 分享文件
        private MainFrame _mMainFrame;
        private bool _mOnSending;
        private Action<int> _mAction;

        public void ShareFile(string file, MainFrame mainFrame, Action<int> proc)
        {
            // A share still running keeps its own callback; this caller only hears it is busy.
            if (_mOnSending)
            {
                proc?.Invoke(ShareStepBusy);
                return;
            }
            _mMainFrame = mainFrame;
            _mAction = proc;
            _mOnSending = true;

            PageRedirectToHtml redirectToHtml = new PageRedirectToHtml();
            // ShowDialog blocks until the target dialog closes; a target id of zero or less counts
            // as cancellation and clears the busy flag at once.
            redirectToHtml.ShowDialog();

            int targetId = redirectToHtml.TargetId;
            int conversationType = redirectToHtml.ConversationType;

            if (targetId <= 0)
            {
                MakeAction(ShareStepCancel);
                _mOnSending = false;
                return;
            }

            MakeAction(ShareStepUploading);

            // The upload runs off the calling thread, so ShareFile returns while the busy flag
            // stays set until the completion callback runs.
            Task.Factory.StartNew(() =>
            {
                FileInfo fi = new FileInfo(file);
                TechnicianClient.FileImage.UploadChatFile(fi.Name, file, targetId.ToString(), conversationType.ToString(), (total, current) =>
                {
                }, (status, rcontent) =>
                {
                    // Uploaded is reported and the flag cleared whether or not the upload
                    // succeeded.
                    MakeAction(ShareStepUploaded);
                    _mOnSending = false;
                    if (status)
                    {
                        // On success rcontent is passed as the file url; fileType drops the
                        // leading dot, so report.pdf gives pdf, and fileSize comes from
                        // YFile.FileSize applied to the byte length.
                        _mMainFrame.SendToChatJs(H5Command.ToJs.CommandShareFile, H5Command.JavascriptParameter(new Dictionary<string, object>
                                        {
                                            { "url", rcontent },
                                            { "targetId", targetId },
                                            { "conversationType", conversationType },
                                            { "fileName", fi.Name },
                                            { "fileType", fi.Extension.TrimStart(".".ToCharArray())},
                                            { "fileSize", YFile.FileSize(fi.Length) }
                                        }));
                        MakeAction(ShareStepSentFileMessage);
                    }
                    else
                    {
                        // On failure rcontent becomes the warning text and no sent step is
                        // reported.
                        YMessageBox.ShowWarn(rcontent, null);
                    }
                });
            });
        }

        /// <summary>
        /// Invokes the callback stored by the most recent ShareFile call that was not rejected as
        /// busy, if one was given.
        /// </summary>
        private void MakeAction(int step)
        {
            if (_mAction != null)
            {
                _mAction.Invoke(step);
            }
        }
        #endregion
    }
}
