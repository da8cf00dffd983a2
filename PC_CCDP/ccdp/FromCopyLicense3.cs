namespace PC_CCDP.ccdp
{
    /// <summary>
    /// Copy from an old box: with the exchange code the licence server gives the bound box the
    /// licences of the old box, by its SN, too.
    /// </summary>
    public class FromCopyLicense3 : FromCopyLicense2
    {
        public FromCopyLicense3(MainFrame mainForm) : base(mainForm, false)
        {
        }
    }
}
