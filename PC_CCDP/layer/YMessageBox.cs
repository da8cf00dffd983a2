/*
 * Static helpers that show a message box through MessageBoxEx, each titled with the localized
 * global caption and returning the DialogResult. They differ only in button set and icon, and each
 * one uses the owner overload only when an owner window is given.
 */
using System.Windows.Forms;
using CCDPRefDll.PC_CCDP.CCDPCommon;

namespace PC_CCDP.layer
{
    public class YMessageBox
    {
        /// <summary>
        /// A single OK button with the information icon.
        /// </summary>
        public static DialogResult ShowInformation(string information, IWin32Window owner = null)
        {
            if (owner != null)
            {
                return MessageBoxEx.Show(owner, information, YTextMap.Get(YStrings.Global.Caption), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return MessageBoxEx.Show(information, YTextMap.Get(YStrings.Global.Caption), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// A single OK button with the warning icon; DeviceAntiSteel shows it before it ends a
        /// session.
        /// </summary>
        public static DialogResult ShowWarn(string warn, IWin32Window owner = null)
        {
            if (owner != null)
            {
                return MessageBoxEx.Show(owner, warn, YTextMap.Get(YStrings.Global.Caption), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return MessageBoxEx.Show(warn, YTextMap.Get(YStrings.Global.Caption), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// OK and Cancel buttons with the question icon.
        /// </summary>
        public static DialogResult ShowChoose(string choose, IWin32Window owner = null)
        {
            if (owner != null)
            {
                return MessageBoxEx.Show(owner, choose, YTextMap.Get(YStrings.Global.Caption), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            }
            return MessageBoxEx.Show(choose, YTextMap.Get(YStrings.Global.Caption), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Yes and No buttons with the question icon.
        /// </summary>
        public static DialogResult ShowChooseYesNo(string choose, IWin32Window owner = null)
        {
            if (owner != null)
            {
                return MessageBoxEx.Show(owner, choose, YTextMap.Get(YStrings.Global.Caption), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            return MessageBoxEx.Show(choose, YTextMap.Get(YStrings.Global.Caption), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Yes, No and Cancel buttons with the question icon, so the result can be any of those
        /// three.
        /// </summary>
        public static DialogResult ShowChooseYesNoCancel(string choose, IWin32Window owner = null)
        {
            if (owner != null)
            {
                return MessageBoxEx.Show(owner, choose, YTextMap.Get(YStrings.Global.Caption), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            }
            return MessageBoxEx.Show(choose, YTextMap.Get(YStrings.Global.Caption), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }
    }
}
