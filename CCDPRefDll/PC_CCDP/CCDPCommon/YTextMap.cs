using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CCDPRefDll.PC_CCDP.common;

namespace CCDPRefDll.PC_CCDP.CCDPCommon
{
    /// <summary>
    /// The texts of the YStrings keys in the current language. Each language has one file
    /// Lang/&lt;code&gt;.txt beside the program: "key=text" lines, "#" comment lines, and "\n"
    /// inside a text for a line break.
    /// </summary>
    public static class YTextMap
    {
        private static readonly Dictionary<string, Dictionary<string, string>> mTables =
            new Dictionary<string, Dictionary<string, string>>();

        private static string mCurrentLang;

        /// <summary>
        /// The language in use. Until it is set, it follows the saved setting: English when
        /// the settings say so, otherwise Chinese.
        /// </summary>
        public static string CurrentLang
        {
            get
            {
                if (mCurrentLang != null) return mCurrentLang;
                return YCache.Cache.Language == Lang.LanguageEng ? Lang.LanguageEng : Lang.LanguageChn;
            }
            set { mCurrentLang = value; }
        }

        public static bool IsChn
        {
            get { return CurrentLang == Lang.LanguageChn; }
        }

        public static bool IsEng
        {
            get { return CurrentLang == Lang.LanguageEng; }
        }

        /// <summary>
        /// The name of the language in use, in that language's text.
        /// </summary>
        public static string LanguageName
        {
            get { return Get(IsEng ? YStrings.Lang.LangEng : YStrings.Lang.LangChn); }
        }

        /// <summary>
        /// The text of a key in the current language; the key itself when it has none.
        /// </summary>
        public static string Get(string key)
        {
            string text;
            if (key != null && Table(CurrentLang).TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }

        // Loads a language's file the first time it is asked for; a missing file gives no texts.
        private static Dictionary<string, string> Table(string lang)
        {
            lock (mTables)
            {
                Dictionary<string, string> table;
                if (mTables.TryGetValue(lang, out table)) return table;

                table = new Dictionary<string, string>();
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang", lang + ".txt");
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        int split = line.IndexOf('=');
                        if (line.StartsWith("#") || split <= 0) continue;
                        table[line.Substring(0, split)] = line.Substring(split + 1).Replace("\\n", "\r\n");
                    }
                }
                mTables[lang] = table;
                return table;
            }
        }
    }
}
