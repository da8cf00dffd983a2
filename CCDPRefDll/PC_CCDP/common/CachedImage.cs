namespace CCDPRefDll.PC_CCDP.common
{
    /// <summary>
    /// Names of the pictures the chat pages keep in their image cache.
    /// </summary>
    public static class CachedImage
    {
        /// <summary>
        /// The portrait a new group gets until one is uploaded.
        /// </summary>
        public const string DefaultGroupName = "default_group.png";
    }
}
