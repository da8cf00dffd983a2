using System;
using System.Media;
using System.Runtime.InteropServices;

namespace CCDPRefDll.PC_CCDP.tools.YTool
{
    public static class YMedia
    {
        /// <summary>
        /// Normal stops the flashing; Tray flashes the taskbar button until the window comes to
        /// the front.
        /// </summary>
        public enum FalshType
        {
            Normal,
            Tray
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct FlashInfo
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        private const uint FlashStop = 0;
        private const uint FlashTrayUntilForeground = 0x2 | 0xC;

        [DllImport("user32.dll")]
        private static extern bool FlashWindowEx(ref FlashInfo info);

        /// <summary>
        /// A Win32 call, made only on Windows: Mono's Windows Forms offers no taskbar flash, so
        /// elsewhere nothing happens.
        /// </summary>
        public static void FlashTaskBar(IntPtr handle, FalshType type)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            FlashInfo info = new FlashInfo
            {
                cbSize = (uint)Marshal.SizeOf(typeof(FlashInfo)),
                hwnd = handle,
                dwFlags = type == FalshType.Tray ? FlashTrayUntilForeground : FlashStop
            };
            FlashWindowEx(ref info);
        }

        /// <summary>
        /// The system's notice sound for a new chat message.
        /// </summary>
        public static void PlayMessageSound()
        {
            SystemSounds.Asterisk.Play();
        }
    }
}
