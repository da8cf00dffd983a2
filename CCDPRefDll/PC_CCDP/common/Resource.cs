using System;
using System.IO;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace CCDPRefDll.PC_CCDP.common
{
    /// <summary>
    /// Where the program keeps its files, all under Root (the program's folder, or the setting
    /// Resource.Root):
    ///   Log, Temp, Technician, License (deviceId\code.lic, deviceId.list), Ftp (files from the phone)
    ///   WebResource: mirror of the diagnosis server's /CCDPWebServer/ (server path P lands at
    ///   WebResource\P), holding
    ///     CCDP_Web\server.xml                      the server list
    ///     CCDP_Web\lang\index.html, images\index\  home tiles
    ///     CCDP_Web\lang\Version\0.txt, N.txt        resource versions (Version\PC\PC.txt: app version)
    ///     CCDP_Web\lang\Firmware\firmware.bin
    ///     CCDP_Web\lang\Business\xmlPath\menual.xml module menus
    ///     CCDP_Web\lang\DBTable                    car types (ATmatch\...), ATmatch\ICProg, help texts
    ///     CCDP_Web\lang\Image, Dev, Video          help pictures, .dev files, videos
    ///     aliyun\devfile\fromdev, ic, isn           files from the box (moved to UserData at start)
    /// </summary>
    public static class Resource
    {
        public static string Root
        {
            get
            {
                string root = YCache.Cache.GetSetting("Resource.Root", AppDomain.CurrentDomain.BaseDirectory);
                return root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            }
        }

        public static string LogPath
        {
            get { return Path.Combine(Root, "Log"); }
        }

        public static string TechnicianPath
        {
            get { return Path.Combine(Root, "Technician"); }
        }

        public static string FtpPath
        {
            get { return Path.Combine(Root, "Ftp"); }
        }

        public static string WebResourcePath
        {
            get { return Path.Combine(Root, "WebResource"); }
        }

        // Makes the folders the program writes into without creating them itself
        public static void CreatePath()
        {
            foreach (string path in new[] { LogPath, TechnicianPath, FtpPath, GetTempPath(), GetLicensePath(), GetWebPath(), GetUserIsnPath() })
            {
                Directory.CreateDirectory(path);
            }
        }

        public static string GetTempPath()
        {
            return Path.Combine(Root, "Temp");
        }

        public static string GetLicensePath()
        {
            return Path.Combine(Root, "License");
        }

        public static string GetDevFromDevPath()
        {
            return Path.Combine(WebResourcePath, "aliyun", "devfile", "fromdev");
        }

        public static string GetDevIcPath()
        {
            return Path.Combine(WebResourcePath, "aliyun", "devfile", "ic");
        }

        // Where the ISN dialogs start
        public static string GetUserIsnPath()
        {
            return Path.Combine(Root, "UserData", "ISN");
        }

        // The local folder of the server's /CCDPWebServer/
        public static string GetWebServerPath()
        {
            return WebResourcePath;
        }

        public static string GetServerSettingFile()
        {
            return Path.Combine(WebResourcePath, "CCDP_Web", "server.xml");
        }

        // The resources of the current language
        public static string GetWebPath()
        {
            return Path.Combine(WebResourcePath, GetWebLangPath());
        }

        // Present when the whole resource set is installed for offline use
        public static string GetZipAllVersionFile()
        {
            return Path.Combine(GetWebPath(), "AllVersion.zip");
        }

        public static string Get0TxtFile()
        {
            return Path.Combine(GetNTxtFile(), "0.txt");
        }

        // The folder of the N.txt files
        public static string GetNTxtFile()
        {
            return Path.Combine(GetWebPath(), "Version");
        }

        public static string GetWebFirmwareFile()
        {
            return Path.Combine(GetWebPath(), "Firmware", "firmware.bin");
        }

        public static string GetWebIndexHtmlFile()
        {
            return Path.Combine(GetWebPath(), "index.html");
        }

        public static string GetWebImage()
        {
            return Path.Combine(GetWebPath(), "images", "index");
        }

        public static string GetWebBusiness()
        {
            return Path.Combine(GetWebPath(), "Business");
        }

        public static string GetWebIcProg()
        {
            return Path.Combine(GetWebDiagnosisPath(), "ATmatch", "ICProg");
        }

        public static string GetWebDiagnosisPath()
        {
            return Path.Combine(GetWebPath(), "DBTable");
        }

        public static string GetWebBusinessImage()
        {
            return Path.Combine(GetWebPath(), "Image");
        }

        public static string GetWebDevPath()
        {
            return Path.Combine(GetWebPath(), "Dev");
        }

        // Relative to GetWebServerPath (and to the server's /CCDPWebServer/)
        public static string GetWebVideo()
        {
            return Path.Combine(GetWebLangPath(), "Video");
        }

        private static string GetWebLangPath()
        {
            return Path.Combine("CCDP_Web", YCache.Cache.Language ?? Lang.LanguageChn);
        }
    }
}
