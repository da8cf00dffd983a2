/*
 * Declares the Win32 AnimateWindow call from user32 along with its flag values. Callers combine
 * the flags with bitwise OR to show or hide a window with a slide, blend or centered effect
 * lasting dwTime milliseconds.
 */
using System;
using System.Runtime.InteropServices;

namespace  PC_CCDP.function.hex
{
    class Animate
    {
        public const int AW_SLIDE = 0x40000;
        public const int AW_ACTIVATE = 0x20000;
        public const int AW_BLEND = 0x80000;
        public const int AW_HIDE = 0x10000;
        public const int AW_CENTER = 0x10;
        public const int AW_HOR_POSITIVE = 0x00000001;
        public const int AW_VER_POSITIVE = 0x00000004;
        public const int AW_HOR_NEGATIVE = 0x00000002;
        public const int AW_VER_NEGATIVE = 0x00000008;

        [DllImport("user32", EntryPoint = "AnimateWindow")]
        public static extern bool AnimateWindow(IntPtr hwnd, int dwTime, int dwFlags);
    }
}
