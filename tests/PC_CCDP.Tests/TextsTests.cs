using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CCDPRefDll.PC_CCDP.CCDPCommon;
using CCDPRefDll.PC_CCDP.common;
using Xunit;

namespace PC_CCDP.Tests
{
    public class TextsTests
    {
        [Fact]
        public void TextsFollowTheLanguageAndMissingKeysStayKeys()
        {
            string saved = YCache.Cache.Language;
            try
            {
                // Until a language is chosen, the saved setting decides; anything but English is Chinese.
                YTextMap.CurrentLang = null;
                YCache.Cache.Language = Lang.LanguageEng;
                Assert.True(YTextMap.IsEng);
                YCache.Cache.Language = null;
                Assert.True(YTextMap.IsChn);

                Assert.Equal("取消", YTextMap.Get(YStrings.Global.Cancel));
                Assert.Equal("中文", YTextMap.LanguageName);
                YTextMap.CurrentLang = Lang.LanguageEng;
                Assert.False(YTextMap.IsChn);
                Assert.Equal("Cancel", YStrings.Get(YStrings.Global.Cancel));
                Assert.Equal("English", YTextMap.LanguageName);
                // "\n" in a file is a line break; placeholders are kept for string.Format.
                Assert.Equal("Version 2.0 is available at\r\nhttp://h/\r\nCopy the download address?",
                    string.Format(YTextMap.Get(YStrings.Tips.Question.HasNewVersion2), "2.0", "http://h/"));
                Assert.Equal("No.Such.Key", YTextMap.Get("No.Such.Key"));
            }
            finally
            {
                YTextMap.CurrentLang = null;
                YCache.Cache.Language = saved;
            }
        }

        [Fact]
        public void EveryKeyIsItsOwnPathAndHasATextInBothLanguages()
        {
            var keys = Keys(typeof(YStrings)).ToList();
            foreach (var key in keys)
            {
                Assert.Equal(key.Item1, key.Item2);
            }
            try
            {
                foreach (var lang in new[] { Lang.LanguageChn, Lang.LanguageEng })
                {
                    YTextMap.CurrentLang = lang;
                    var missing = keys.Where(k => YTextMap.Get(k.Item2) == k.Item2).Select(k => k.Item2).ToList();
                    Assert.True(missing.Count == 0, lang + " lacks " + string.Join(", ", missing));
                }
            }
            finally
            {
                YTextMap.CurrentLang = null;
            }
        }

        // (path of the constant below YStrings, its value) for every constant of the nested classes.
        private static IEnumerable<Tuple<string, string>> Keys(Type type)
        {
            string path = type.FullName.Substring(typeof(YStrings).FullName.Length).TrimStart('+').Replace('+', '.');
            return type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral)
                .Select(f => Tuple.Create(path + "." + f.Name, (string)f.GetRawConstantValue()))
                .Concat(type.GetNestedTypes().SelectMany(Keys));
        }
    }
}
