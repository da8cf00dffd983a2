using System;
using System.Runtime.InteropServices;

namespace CCDPRefDll.popup
{
    /// <summary>
    /// The notices a frame parser raises through ListenerManager.NoticeNotify for its popup window
    /// (high byte: the window number).
    /// </summary>
    public static class NotifyCmd
    {
        /// <summary>File transfer: show or move the progress.</summary>
        public const int POP05Notify = 0x0501;
        /// <summary>File transfer: close the progress.</summary>
        public const int POP05Notify2 = 0x0502;
        /// <summary>File transfer: the data are wrong.</summary>
        public const int POP05Notify3 = 0x0503;
        /// <summary>File transfer: show the error message.</summary>
        public const int POP05Notify4 = 0x0504;
        /// <summary>File transfer: show the information message.</summary>
        public const int POP05Notify5 = 0x0505;
        /// <summary>File transfer: ask the user for a file.</summary>
        public const int POP05Notify6 = 0x0506;
        /// <summary>Group list: the texts are resolved.</summary>
        public const int POP06Notify = 0x0601;
        /// <summary>Group list: the rows are ready.</summary>
        public const int POP06Notify2 = 0x0602;
        /// <summary>Progress: close.</summary>
        public const int POP09Notify = 0x0901;
        /// <summary>Progress: show title and percent.</summary>
        public const int POP09Notify2 = 0x0902;
        /// <summary>Data read/write: show or move the progress.</summary>
        public const int POP0BNotify = 0x0B01;
        /// <summary>Data read/write: finished, the read data are complete.</summary>
        public const int POP0BNotify2 = 0x0B02;
        /// <summary>Pin check: give the pin count.</summary>
        public const int POP0BNotify3 = 0x0B03;
        /// <summary>Pin check: show the pins and set the answer.</summary>
        public const int POP0BNotify4 = 0x0B04;

        /// <summary>
        /// Raises the notice with an empty message.
        /// </summary>
        public static unsafe void Raise(int cmd)
        {
            IntPtr msgPtr = Marshal.StringToHGlobalAnsi("");
            try
            {
                CCDPDeviceRefDll.ListenerManager.manager().NoticeNotify(cmd, true, (sbyte*)msgPtr);
            }
            finally
            {
                Marshal.FreeHGlobal(msgPtr);
            }
        }
    }
}
