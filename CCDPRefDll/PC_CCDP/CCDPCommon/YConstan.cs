namespace CCDPRefDll.PC_CCDP.CCDPCommon
{
    /// <summary>
    /// Constant values shared with the technician server.
    /// </summary>
    public static class YConstan
    {
        public static class Role
        {
            // The role of an administrator (0 is no role, 1 a technician as in YSelf.RoleIds).
            public const int RoleAdmin = 2;
        }
    }
}
