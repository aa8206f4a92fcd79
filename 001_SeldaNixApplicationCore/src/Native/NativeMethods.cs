using System;
using System.Runtime.InteropServices;

namespace SeldaNix.ApplicationCore.Native
{
    /// <summary>
    /// Win32 imports: the thread execution state that keeps the display awake, and the keyboard
    /// input that opens the emoji picker.
    /// </summary>
    internal static class NativeMethods
    {
        private const byte VK_LWIN = 0x5B;
        private const byte VK_OEM_PERIOD = 0xBE;
        private const uint KEYEVENTF_KEYUP = 0x0002;

        /// <summary>
        /// Tells the system that the application is in use, so it neither sleeps nor turns the display off.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        /// <summary>
        /// Presses and releases Windows key and period, which opens the emoji picker.
        /// </summary>
        internal static void SendEmojiPickerKeys()
        {
            keybd_event(VK_LWIN, 0, 0, UIntPtr.Zero);
            keybd_event(VK_OEM_PERIOD, 0, 0, UIntPtr.Zero);
            keybd_event(VK_OEM_PERIOD, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
            keybd_event(VK_LWIN, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
        }

        /// <summary>
        /// Used for behaviors of SetThreadExecutionState
        /// </summary>
        [Flags]
        public enum EXECUTION_STATE : uint
        {
            ES_AWAYMODE_REQUIRED = 0x00000040,
            ES_CONTINUOUS = 0x80000000,
            ES_DISPLAY_REQUIRED = 0x00000002,
            ES_SYSTEM_REQUIRED = 0x00000001
        }
    }
}
