using System.Windows.Forms;

namespace CCDPRefDll.popup
{
    /// <summary>
    /// A device popup window: it shows one frame of the box and gives back the user's answer.
    /// </summary>
    public interface IPopup
    {
        void Initialize();

        /// <summary>
        /// Shows the frame given as hex text.
        /// </summary>
        void ShowThisHex(string hexData, Control parent);

        void ShowThisBinary(byte[] data, Control parent);

        /// <summary>
        /// The answer for the box (hex text), null or empty when there is none.
        /// </summary>
        string DoneThis();
    }
}
