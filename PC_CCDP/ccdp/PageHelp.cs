/*
 * Shows a sequence of help items, read from a delimited text file, one at a time in the embedded
 * web browser, with previous and next buttons and an "(n/total)" counter in the title bar. Display
 * stores the paths and caller panel, parses the file into a list of Res entries classed as
 * picture, media or text by the extension in their value, resets the index to 0 and calls
 * ShowView. ShowView builds HTML through HtmlBuilder, pointing pictures and videos at a local file
 * when it exists under the web server folder and otherwise at the diagnosis server while queuing a
 * download. Loaded pictures are cached by full path, and the current one can be opened in a viewer
 * from the title bar. The back icon hides the form, clears the list and returns to the caller's
 * panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ValtaNo;
using CCDPRefDll.CCDPFileReader.ECU;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using CCDPRefDll.PC_CCDP.log;
using CCDPRefDll.PC_CCDP.net.http;
using CCDPRefDll.PC_CCDP.tools;
using CCDPRefDll.PC_CCDP.tools.YTool;
using CCDPRefDll.tools;
using static CCDPRefDll.tools.HtmlBuilder;
using PC_CCDP.layer;
using PC_CCDP.thread;

namespace PC_CCDP.ccdp
{
    public partial class PageHelp : BoxedForm
    {
        private readonly MainFrame _mMainForm;
        /// <summary>
        /// Entries in file order; _mCurIndex selects the one shown.
        /// </summary>
        private readonly List<Res> _mResList;
        /// <summary>
        /// Loaded pictures keyed by full path, kept for the form's lifetime.
        /// </summary>
        private readonly Dictionary<string, Image> _mPicDic;
        private int _mCurIndex;
        /// <summary>
        /// Folder that picture names resolve against; starts at Resource.Root and is replaced by
        /// the imagePath passed to Display.
        /// </summary>
        private string _mBaseDirectory;
        /// <summary>
        /// Codes stored in Res.Type and compared in ShowView.
        /// </summary>
        private static readonly int TypePicture = 0;
        private static readonly int TypeMedia = 1;
        private static readonly int TypeText = 2;
        private string _mHelpPath;
        /// <summary>
        /// Panel id handed back to the main form when leaving or when parsing fails.
        /// </summary>
        private int _mForm;
        private bool _mIsUserGuide;
        /// <summary>
        /// Loaded image of the current picture entry, or null; it enables the title bar's
        /// view-picture action.
        /// </summary>
        private Image _mCurrentImage;

        public PageHelp(MainFrame mainForm)
        {
            _mMainForm = mainForm;
            _mResList = new List<Res>();
            _mCurIndex = 0;
            _mPicDic = new Dictionary<string, Image>();
            _mBaseDirectory = Resource.Root;
            // InitializeComponent must run first, since the two setup calls below use the controls
            // it creates.
            InitializeComponent();
            InitializeTitleBar();
            InitializeBtnBar();
        }

        /// <summary>
        /// An empty helpPath returns after the title update and before anything is parsed or shown;
        /// a file that yields no rows sends the user straight back to the caller's panel.
        /// </summary>
        public void Display(string helpPath, string imagePath, int form, bool isUserGuide)
        {
            _mHelpPath = helpPath;
            _mBaseDirectory = imagePath;
            _mForm = form;
            _mIsUserGuide = isUserGuide;
            if (_mIsUserGuide)
            {
                ccdpTitleBar.Xbuilder.ModifyMiddleText(YTextMap.Get(YStrings.Business.Detail));
                ccdpTitleBar.Refresh();
            }
            if (string.IsNullOrEmpty(_mHelpPath))
            {
                return;
            }
            if (!ParseHelpFile(_mHelpPath))
            {
                _mMainForm.ShowPanel(_mForm, null);
                return;
            }
            _mCurIndex = 0;
            ShowView();
        }

        private void InitializeTitleBar()
        {
            ccdpTitleBar.Xbuilder
                .SetTitle(YTextMap.Get(YStrings.Title.Help), 128, 128)
                .SetLeftImage(Properties.Resources.backward, 20, (item, left) =>
                {
                    OnTitleLeftClick();
                    return true;
                })
                .SetRightText(YTextMap.Get(YStrings.Business.ViewPicture), 12, (item, left) =>
                {
                    OnTitleRightClick();
                    return true;
                })
                .Build();
            MouseWheel += panelShow_MouseWheel;
        }

        /// <summary>
        /// Opens a modal viewer only while the current entry is a picture that loaded, and disposes
        /// it once the dialog closes.
        /// </summary>
        private void OnTitleRightClick()
        {
            if (_mCurrentImage != null)
            {
                PictureViewer pv = new PictureViewer();
                pv.SetPicture(_mCurrentImage);
                pv.ShowDialog(this);
                pv.Dispose();
            }
        }

        private void InitializeBtnBar()
        {
            preBtn.Height = 58;
            preBtn.BackColor = Color.FromArgb(40, 88, 138);
            preBtn.ForeColor = Color.White;
            preBtn.Click += OnPreBtn_Click;
            
            nextBtn.Height = 58;
            nextBtn.BackColor = Color.FromArgb(40, 88, 138);
            nextBtn.ForeColor = Color.White;
            nextBtn.Click += OnNextBtn_Click;
        }

        public override void OnEnter(Dictionary<string, object> param)
        {
        }

        /// <summary>
        /// Each row supplies the caption from column 4, with literal "\n" sequences turned into
        /// real line breaks, and the resource from column 12. Returns false only when the file
        /// gives no rows.
        /// </summary>
        private bool ParseHelpFile(string helpPath)
        {
            List<string[]> items = QueryHelpItemsFromFile(helpPath);
            if (items == null || items.Count == 0)
            {
                return false;
            }
            foreach (string[] item in items)
            {
                string name = item.AtItem(4);
                name = name.Replace("\\n","\n");
                string value = item.AtItem(12);
                AddResource(name, value);
            }
            return true;
        }

        private List<string[]> QueryHelpItemsFromFile(string helpPath)
        {
            List<string[]> results = new List<string[]>();
            if (string.IsNullOrEmpty(helpPath))
            {
                return results;
            }
            // A missing file is fetched only when online; offline, or after a failed download, the
            // empty list makes ParseHelpFile report failure.
            if (!File.Exists(helpPath))
            {
                if (YCache.Cache.Online)
                {
                    if (!ResourceDownloader.DownloadResource(helpPath))
                    {
                        return results;
                    }
                }
                else
                {
                    return results;
                }
            }
            // Each row the reader reports is appended in the order read.
            ECUReader.ReadTxt(helpPath, (lineNumber, items) => { results.Add(items); });
            return results;
        }

        private void AddResource(string name, string value)
        {
            // Rows without a resource value are dropped, so the counter counts only kept entries.
            if (value == null)
            {
                return;
            }
            // The image test runs before the media test, so a value matching both is treated as a
            // picture.
            if (IsImage(value))
            {
                _mResList.Add(new Res {Type = TypePicture,Name = name,Resource = value});
            }
            else if (IsMedia(value))
            {
                // Media entries keep only the file name, so "clips\a.mp4" is stored as "a.mp4" and
                // later resolved under the video folder.
                FileInfo fileInfo = new FileInfo(value);
                _mResList.Add(new Res { Type = TypeMedia, Name = name, Resource = fileInfo.Name });
            }
            else
            {
                _mResList.Add(new Res { Type = TypeText, Name = name, Resource = value });
            }
            
        }

        /// <summary>
        /// Clearing here keeps the next Display from appending to the old entries.
        /// </summary>
        private void OnTitleLeftClick()
        {
            Hide();
            _mResList.Clear();
            _mMainForm.ShowPanel(_mForm, null);
        }

        private void OnPreBtn_Click(object sender, EventArgs e)
        {
            // Stops at the first entry instead of wrapping.
            if (_mCurIndex == 0)
            {
                return;
            }
            _mCurIndex--;
            if (_mCurIndex < 0)
            {
                _mCurIndex = 0;
            }
            ShowView();
        }

        private void OnNextBtn_Click(object sender, EventArgs e)
        {
            // Stops at the last entry. On an empty list the index becomes 1 and is clamped to -1,
            // which ShowView ignores.
            if (_mCurIndex == _mResList.Count - 1)
            {
                return;
            }
            _mCurIndex++;
            if (_mCurIndex > _mResList.Count - 1)
            {
                _mCurIndex = _mResList.Count - 1;
            }
            ShowView();
        }

        private void panelShow_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        private void ShowView()
        {
            // Out-of-range indexes leave the page unchanged.
            if (_mCurIndex < 0 || _mCurIndex >= _mResList.Count)
            {
                return;
            }
            Res res = _mResList[_mCurIndex];
            if (res == null)
            {
                return;
            }
            // Reset first so text and media entries never keep a previous picture.
            _mCurrentImage = null;
            if (res.Type == TypeText)
            {
                string html = HtmlBuilder.ToHtml(res);
                webBrowser1.DocumentText = html;
            }
            else if (res.Type == TypePicture)
            {
                _mCurrentImage = GetImage(res.Resource);
                string uri = ImageUrl(res.Resource);
                string html = HtmlBuilder.ToHtml(res,uri);
                webBrowser1.DocumentText = html;
            }
            else if (res.Type == TypeMedia)
            {
                string uri= GetMedia(res.Resource);
                string html = HtmlBuilder.ToHtml(res,uri);
                webBrowser1.DocumentText = html;
            }
            
            // For example, index 2 of 5 entries gives " (3/5)".
            string tail = string.Format(" ({0}/{1})", _mCurIndex + 1, _mResList.Count);
            ccdpTitleBar.Xbuilder.ModifyMiddleText(YTextMap.Get(_mIsUserGuide ? YStrings.Business.Detail : YStrings.Title.Help) + tail);
            // The right-hand text is blanked when there is no loaded picture, so the view action
            // is only offered when it can work.
            if (_mCurrentImage != null)
            {
                ccdpTitleBar.Xbuilder.ModifyRightText(YTextMap.Get(YStrings.Business.ViewPicture));
            }
            else
            {
                ccdpTitleBar.Xbuilder.ModifyRightText("");
            }
            ccdpTitleBar.Refresh();
        }

        /// <summary>
        /// A case-insensitive match counts only when the extension text appears after position 0,
        /// so "a.PNG" and "x.jpg.bak" match but ".png" alone does not.
        /// </summary>
        private bool IsImage(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            if (name.IndexOf(".jpg", StringComparison.CurrentCultureIgnoreCase) > 0
               || name.IndexOf(".png", StringComparison.CurrentCultureIgnoreCase) > 0
               || name.IndexOf(".gif", StringComparison.CurrentCultureIgnoreCase) > 0
               || name.IndexOf(".jpeg", StringComparison.CurrentCultureIgnoreCase) > 0
               || name.IndexOf(".bmp", StringComparison.CurrentCultureIgnoreCase) > 0)
            {
                return true;
            }
            return false;
        }

        private Image GetImage(string name)
        {
            // Cached by its path in the current image folder for the life of the form. A failed
            // load is not cached, so it is retried on the next visit.
            string key = Path.Combine(_mBaseDirectory, name);
            if (_mPicDic.ContainsKey(key))
            {
                return _mPicDic[key];
            }
            Image img = LoadImage(name);
            if (img != null)
            {
                _mPicDic.Add(key, img);
            }
            return img;
        }

        private Image LoadImage(string name)
        {
            // Returns null when the file is absent; GetImage then skips caching.
            string path = Path.Combine(_mBaseDirectory, name);
            if (File.Exists(path))
            {
                return YImage.FromFile(path);
            }
            return null;
        }


        /// <summary>
        /// The web server prefix is cut from the image folder to get the server-relative path. For
        /// example, server folder W and image folder W/help/img give "help/img/a.png", served at
        /// the diagnosis server's "/CCDPWebServer/help/img/a.png".
        /// </summary>
        private string ImageUrl(string name)
        {
            try
            {
                string root = _mBaseDirectory.Replace("\\", "/");
                string webServerPath = Resource.GetWebServerPath().Replace("\\","/");
                string service = root.Replace(webServerPath, "");
                string url = $@"http://{YCache.Cache.DiagnosisServer.Host}:{YCache.Cache.DiagnosisServer.Port}/CCDPWebServer/";
                string rc = Path.Combine(service, name);
                rc = rc.Replace("\\", "/");
                // Path.Combine keeps the leading slash left by the prefix removal; trimming it
                // keeps the URL and the local Path.Combine relative.
                rc = rc.TrimStart("/".ToCharArray());
                string value = url + rc;

                string localFullPath = Path.Combine(Resource.GetWebServerPath(), rc);
                // A local copy is preferred; otherwise the HTTP URL is returned and the file is
                // queued for download so a later visit can use it.
                if (File.Exists(localFullPath))
                {
                    value = "file://" + localFullPath.Replace("\\","/");
                }
                else
                {
                    DownloadTasks.Queue.AddJob(localFullPath);
                }
                return value.Replace("\\","/");
            }
            catch (Exception ex)
            {
                // Any failure is logged and yields an empty string, which is still passed to
                // HtmlBuilder.
                PCLogger.warn(ex.StackTrace);
                PCLogger.warn(ex.Source);
            }
            return string.Empty;
        }

        private bool IsMedia(string name)
        {
            // The value is non-null here because AddResource returns on null first; as with
            // images, the match must start after position 0.
            return name.IndexOf(".mp4", StringComparison.CurrentCultureIgnoreCase) > 0;
        }

        private string GetMedia(string name)
        {
            return LoadMedia(name);
        }

        private string LoadMedia(string name)
        {
            try
            {
                // Local layout is web server folder, then video folder, then file name; the HTTP
                // fallback below uses the same video-folder-relative path after the server's
                // "/CCDPWebServer/" prefix.
                string path = Path.Combine(Resource.GetWebVideo(), name);
                path = Path.Combine(Resource.GetWebServerPath(), path);
                if (File.Exists(path))
                {
                    return $@"File://{path.Replace("\\","/")}";
                }
                else
                {
                    // When the local video is missing, a download is queued and the server URL is
                    // returned for this view.
                    DownloadTasks.Queue.AddJob(path);
                }
                return Path.Combine($@"http://{YCache.Cache.DiagnosisServer.Host}:{YCache.Cache.DiagnosisServer.Port}/CCDPWebServer/", Path.Combine(Resource.GetWebVideo(), name)).Replace("\\", "/");
            }
            catch (Exception ex)
            {
                PCLogger.warn(ex.StackTrace);
                PCLogger.warn(ex.Source);
            }
            return string.Empty;
        }
    }
}
