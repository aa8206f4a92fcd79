namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.Text;

    /// <summary>
    /// Reports each switch of the input desktop, telling whether the new one is a secure desktop
    /// (the lock screen, a UAC prompt) rather than the user's default desktop. The hook is called on
    /// the thread that started it, which needs a message loop.
    /// </summary>
    public class DesktopSwitchDetector
    {
        private const uint EVENT_SYSTEM_DESKTOPSWITCH = 0x0020;
        private const uint WINEVENT_OUTOFCONTEXT = 0;
        private const int UOI_NAME = 2;
        private const uint DESKTOP_READOBJECTS = 0x0001;

        private WindowNativeMethods.WinEventProc callback;
        private IntPtr hook;

        public void Start(Action<bool> onDesktopSwitch)
        {
            if (onDesktopSwitch == null)
            {
                throw new ArgumentNullException(nameof(onDesktopSwitch));
            }

            Stop();
            // The delegate is kept in a field so that it lives as long as the native hook.
            callback = (h, eventType, hwnd, idObject, idChild, thread, time) => onDesktopSwitch(IsSecureDesktop());
            hook = WindowNativeMethods.SetWinEventHook(EVENT_SYSTEM_DESKTOPSWITCH, EVENT_SYSTEM_DESKTOPSWITCH, IntPtr.Zero, callback, 0, 0, WINEVENT_OUTOFCONTEXT);
        }

        public void Stop()
        {
            if (hook != IntPtr.Zero)
            {
                WindowNativeMethods.UnhookWinEvent(hook);
                hook = IntPtr.Zero;
            }

            callback = null;
        }

        /// <summary>
        /// A desktop that can't be opened, or that is not named "Default", is a secure one.
        /// </summary>
        private static bool IsSecureDesktop()
        {
            var desktop = WindowNativeMethods.OpenInputDesktop(0, false, DESKTOP_READOBJECTS);
            if (desktop == IntPtr.Zero)
            {
                return true;
            }

            try
            {
                var name = new StringBuilder(256);
                return !WindowNativeMethods.GetUserObjectInformation(desktop, UOI_NAME, name, name.Capacity * 2, out _) ||
                       !string.Equals(name.ToString(), "Default", StringComparison.OrdinalIgnoreCase);
            }
            finally
            {
                WindowNativeMethods.CloseDesktop(desktop);
            }
        }
    }
}
