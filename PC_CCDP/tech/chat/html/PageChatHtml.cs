using System;
using System.Collections.Generic;
using System.IO;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools.YTool;
using PC_CCDP.layer;
using PC_CCDP.web;

namespace PC_CCDP.tech.chat.html
{
    /// <summary>
    /// The chat: the technician server's chat page. MainFrame keeps one, shown minimised in the
    /// background after a login, so that its script stays logged in to the chat service and
    /// reports the unread count.
    /// Script to program (Fn.FromJs): logined, unread (count), newMessage, showFriend (user id),
    /// showGroup (the group's details, "id\nname" as the group list's sendGroup), shareFile, and
    /// the friend list page's executeFunc. Program to script: FnFromApp(mark, content), content
    /// mostly ChatCommand.H5Command.JavascriptParameter(...): openChat (a conversation, see
    /// OnEnter), shareStep (RongShareFile's step), quit, and the ChatCommand.H5Command.ToJs
    /// commands.
    /// </summary>
    public class PageChatHtml : HtmlPage
    {
        private Dictionary<string, object> mOpenChat;
        private bool mLoaded;

        public PageChatHtml(MainFrame mainFrame) : base(mainFrame)
        {
            // The title MainFrame keeps for the logged-in role; RefreshTitle follows changes
            string title = mainFrame?._mTechTitle;
            titleBar.Xbuilder.SetTitle(string.IsNullOrEmpty(title) ? YTextMap.Get(YStrings.Bottom.MainFrameTech1) : title, 128, 128).Build();
        }

        /// <summary>
        /// True once the script has logged in to the chat service, false again after quit.
        /// </summary>
        public bool HasLogined { get; private set; }

        protected override string PageUrl()
        {
            return TechnicianClient.Web.GetChatUrl();
        }

        /// <summary>
        /// A param with "userId" (the friend or group, with "userName", "conversationType", ...)
        /// opens that conversation, once the page has loaded.
        /// </summary>
        public override void OnEnter(Dictionary<string, object> param)
        {
            if (YMap.Contain(param, "userId"))
            {
                mOpenChat = param;
                OpenChat();
            }
        }

        /// <summary>
        /// The title follows the logged-in role. Any thread.
        /// </summary>
        public void RefreshTitle(string title)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(RefreshTitle), title);
                return;
            }
            titleBar.Xbuilder.ModifyMiddleText(title);
            titleBar.Refresh();
        }

        /// <summary>
        /// Hands a command to the script. Any thread.
        /// </summary>
        public void SendToJs(string mark, string content)
        {
            RunJs("FnFromApp", mark, content);
        }

        /// <summary>
        /// Before the chat goes (logout, quit): the script leaves the chat service.
        /// </summary>
        public void SendQutiToH5()
        {
            SendToJs("quit", "");
            HasLogined = false;
        }

        protected override void OnLoadFinish()
        {
            base.OnLoadFinish();
            mLoaded = true;
            OpenChat();
        }

        private void OpenChat()
        {
            if (mLoaded && mOpenChat != null)
            {
                SendToJs("openChat", ChatCommand.H5Command.JavascriptParameter(mOpenChat));
                mOpenChat = null;
            }
        }

        protected override void OnCommand(string mark, string content)
        {
            if (YString.Compare(mark, "logined", true))
            {
                HasLogined = true;
            }
            else if (YString.Compare(mark, "unread", true))
            {
                mMainFrame.TipMessageCount(YParser.ParseToInt(content));
            }
            else if (YString.Compare(mark, "newMessage", true))
            {
                // Muted: no sound, no flashing
                if (!YCache.Cache.Silence)
                {
                    mMainFrame.NoticeReceiveRongCloud();
                }
            }
            else if (YString.Compare(mark, "showFriend", true))
            {
                mMainFrame.ShowPanel(MainFrame.PageTechnicianDetail, new Dictionary<string, object>
                {
                    {"userId", YParser.ParseToInt(content)}
                });
            }
            else if (YString.Compare(mark, "showGroup", true))
            {
                string[] group = YString.Split(content, "\n".ToCharArray());
                mMainFrame.ShowPanel(MainFrame.PageGroupView, new Dictionary<string, object>
                {
                    {"groupId", YArray.AtItem(group, 0, "")},
                    {"groupName", YArray.AtItem(group, 1, "")}
                });
            }
            else if (YString.Compare(mark, "shareFile", true))
            {
                ShareFile();
            }
            else
            {
                // The friend list's commands (executeFunc: search, new friends, groups, FAQ groups)
                mMainFrame.SendToTechnician(mark, content);
            }
        }

        /// <summary>
        /// A file of the box's (UserData) goes to a friend or group picked by RongShareFile; the
        /// script hears each step.
        /// </summary>
        private void ShareFile()
        {
            string file = YOpenFileDialog.GetOpenFileDialog(new YOpenFileDialog.FileDialogInfo
            {
                InitialDirectory = Path.Combine(Resource.Root, "UserData")
            });
            if (file != "")
            {
                RongShareFile.Sharer.ShareFile(file, mMainFrame, step => SendToJs("shareStep", step.ToString()));
            }
        }
    }
}
