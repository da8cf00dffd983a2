namespace CCDPRefDll.PC_CCDP.device
{
    /// <summary>
    /// The text a box's text id stands for, as the popups show it.
    /// </summary>
    public class AntistealTxt
    {
        public string Name { get; set; }
    }
}
