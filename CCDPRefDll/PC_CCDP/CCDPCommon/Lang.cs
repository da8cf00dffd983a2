namespace CCDPRefDll.PC_CCDP.CCDPCommon
{
    /// <summary>
    /// The language codes: the names of the text files (Lang/&lt;code&gt;.txt) and of the
    /// per-language resource folders (CCDP_Web/&lt;code&gt;).
    /// </summary>
    public static class Lang
    {
        public const string LanguageChn = "zh-cn";
        public const string LanguageEng = "en";
    }
}
