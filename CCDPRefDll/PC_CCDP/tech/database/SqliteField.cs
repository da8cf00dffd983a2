namespace CCDPRefDll.PC_CCDP.tech.database
{
    /// <summary>
    /// Keys of the technician database's key/value table.
    /// </summary>
    public static class SqliteField
    {
        // The telephone zone of the account, e.g. "+086"
        public const string KeyZone = "zone";
    }
}
