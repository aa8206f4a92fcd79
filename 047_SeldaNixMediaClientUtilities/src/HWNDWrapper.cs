namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// Represents a handle to a window (HWND) and the window queries made on it. Two wrappers of the
    /// same handle are equal.
    /// </summary>
    public class HWNDWrapper : IEquatable<HWNDWrapper>
    {
        public HWNDWrapper(IntPtr hwnd)
        {
            HWND = hwnd;
        }

        /// <summary>
        /// Gets the window handle.
        /// </summary>
        public IntPtr HWND { get; }

        /// <summary>
        /// Gets the desktop window, or null when there is none.
        /// </summary>
        public static HWNDWrapper DesktopWindow => FromHandle(WindowNativeMethods.GetDesktopWindow());

        /// <summary>
        /// Gets the window in the foreground, or null when there is none.
        /// </summary>
        public static HWNDWrapper ForegroundWindow => FromHandle(WindowNativeMethods.GetForegroundWindow());

        public bool IsWindow => WindowNativeMethods.IsWindow(HWND);

        public bool IsVisible => WindowNativeMethods.IsWindowVisible(HWND);

        /// <summary>
        /// Gets a flag telling whether the desktop window manager hides (cloaks) the window.
        /// </summary>
        public bool IsCloacked
        {
            get
            {
                return WindowNativeMethods.DwmGetWindowAttribute(HWND, WindowNativeMethods.DWMWA_CLOAKED, out int cloaked, sizeof(int)) == 0 && cloaked != 0;
            }
        }

        /// <summary>
        /// Gets a flag telling whether the window lets mouse input and painting through to the windows below.
        /// </summary>
        public bool IsTransparent => (ExStyle & WindowStylesEx.Transparent) != 0;

        public bool IsForeground => WindowNativeMethods.GetForegroundWindow() == HWND;

        public WindowStyles Style => (WindowStyles)WindowNativeMethods.GetWindowLong(HWND, WindowNativeMethods.GWL_STYLE);

        public WindowStylesEx ExStyle => (WindowStylesEx)WindowNativeMethods.GetWindowLong(HWND, WindowNativeMethods.GWL_EXSTYLE);

        public string ClassName
        {
            get
            {
                var builder = new StringBuilder(256);
                return WindowNativeMethods.GetClassName(HWND, builder, builder.Capacity) > 0 ? builder.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// Gets the window title.
        /// </summary>
        public string Text => WindowUtilities.GetWindowText(HWND);

        public int ProcessID
        {
            get
            {
                WindowNativeMethods.GetWindowThreadProcessId(HWND, out int processId);
                return processId;
            }
        }

        /// <summary>
        /// Gets the process that owns the window, or null when it has exited or can't be opened.
        /// </summary>
        public Process Process
        {
            get
            {
                try
                {
                    return Process.GetProcessById(ProcessID);
                }
                catch (ArgumentException)
                {
                    return null;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the window bounds in screen coordinates.
        /// </summary>
        public RECT WindowRect
        {
            get
            {
                WindowNativeMethods.GetWindowRect(HWND, out RECT rect);
                return rect;
            }
        }

        /// <summary>
        /// Gets the client area in client coordinates (its left and top are 0).
        /// </summary>
        public RECT ClientRect
        {
            get
            {
                WindowNativeMethods.GetClientRect(HWND, out RECT rect);
                return rect;
            }
        }

        /// <summary>
        /// Gets the window's parents, nearest first, up to (not including) the desktop window.
        /// </summary>
        public IEnumerable<HWNDWrapper> GetParentAncestors()
        {
            var desktop = WindowNativeMethods.GetDesktopWindow();
            var parent = WindowNativeMethods.GetAncestor(HWND, WindowNativeMethods.GA_PARENT);
            while (parent != IntPtr.Zero && parent != desktop)
            {
                yield return new HWNDWrapper(parent);
                parent = WindowNativeMethods.GetAncestor(parent, WindowNativeMethods.GA_PARENT);
            }
        }

        /// <summary>
        /// Gets the windows above this one in the z-order, nearest first.
        /// </summary>
        public IEnumerable<HWNDWrapper> GetTopWindows()
        {
            var window = WindowNativeMethods.GetWindow(HWND, WindowNativeMethods.GW_HWNDPREV);
            while (window != IntPtr.Zero)
            {
                yield return new HWNDWrapper(window);
                window = WindowNativeMethods.GetWindow(window, WindowNativeMethods.GW_HWNDPREV);
            }
        }

        /// <summary>
        /// Gets the direct child windows, top of the z-order first.
        /// </summary>
        public IEnumerable<HWNDWrapper> GetChildWindows()
        {
            var window = WindowNativeMethods.GetWindow(HWND, WindowNativeMethods.GW_CHILD);
            while (window != IntPtr.Zero)
            {
                yield return new HWNDWrapper(window);
                window = WindowNativeMethods.GetWindow(window, WindowNativeMethods.GW_HWNDNEXT);
            }
        }

        /// <summary>
        /// Gets the direct child windows of a class and title; a null class or title matches any.
        /// </summary>
        public IEnumerable<HWNDWrapper> FindChildren(string className, string windowName)
        {
            var window = WindowNativeMethods.FindWindowEx(HWND, IntPtr.Zero, className, windowName);
            while (window != IntPtr.Zero)
            {
                yield return new HWNDWrapper(window);
                window = WindowNativeMethods.FindWindowEx(HWND, window, className, windowName);
            }
        }

        /// <summary>
        /// Finds the first child window of a class and title after <paramref name="childAfter"/>
        /// (null: from the first child), or null.
        /// </summary>
        public HWNDWrapper FindWindow(HWNDWrapper childAfter, string className, string windowName)
        {
            return FromHandle(WindowNativeMethods.FindWindowEx(HWND, childAfter ?? IntPtr.Zero, className, windowName));
        }

        /// <summary>
        /// Gets the root of the window's parent and owner chain.
        /// </summary>
        public HWNDWrapper GetRootOwnerAncestor()
        {
            return FromHandle(WindowNativeMethods.GetAncestor(HWND, WindowNativeMethods.GA_ROOTOWNER));
        }

        /// <summary>
        /// Moves and sizes the window (screen coordinates, or the parent's client coordinates for a child).
        /// </summary>
        public bool MoveWindow(int left, int top, int width, int height)
        {
            return WindowNativeMethods.MoveWindow(HWND, left, top, width, height, true);
        }

        /// <summary>
        /// Clips the window to a copy of the region; the caller keeps and frees its own region.
        /// </summary>
        public bool SetClipRegion(IntPtr hrgn)
        {
            // The window takes ownership of the region it is given, so it gets a copy.
            var copy = NativeMethods.CreateRectRgn(0, 0, 0, 0);
            NativeMethods.CombineRgn(copy, hrgn, IntPtr.Zero, CombineRgnMode.RGN_COPY);

            if (WindowNativeMethods.SetWindowRgn(HWND, copy, true) == 0)
            {
                NativeMethods.DeleteObject(copy);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes the window a child of the parent (null: a top level window again).
        /// </summary>
        public void SetParent(HWNDWrapper parent)
        {
            WindowNativeMethods.SetParent(HWND, parent);
        }

        /// <summary>
        /// Lets mouse input pass through the window to the windows below it.
        /// </summary>
        public void SetClickThrough()
        {
            var exStyle = ExStyle | WindowStylesEx.Transparent | WindowStylesEx.Layered;
            WindowNativeMethods.SetWindowLong(HWND, WindowNativeMethods.GWL_EXSTYLE, unchecked((int)exStyle));
        }

        /// <summary>
        /// Keeps the window above all windows that are not topmost, without moving, sizing or activating it.
        /// </summary>
        public bool PlaceWindowTopMost()
        {
            return WindowNativeMethods.SetWindowPos(HWND, WindowNativeMethods.HWND_TOPMOST, 0, 0, 0, 0,
                WindowNativeMethods.SWP_NOMOVE | WindowNativeMethods.SWP_NOSIZE | WindowNativeMethods.SWP_NOACTIVATE);
        }

        public static implicit operator IntPtr(HWNDWrapper window)
        {
            return window?.HWND ?? IntPtr.Zero;
        }

        public bool Equals(HWNDWrapper other)
        {
            return !ReferenceEquals(other, null) && HWND == other.HWND;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as HWNDWrapper);
        }

        public override int GetHashCode()
        {
            return HWND.GetHashCode();
        }

        public override string ToString()
        {
            return $"0x{HWND.ToInt64():X8}";
        }

        private static HWNDWrapper FromHandle(IntPtr hwnd)
        {
            return hwnd == IntPtr.Zero ? null : new HWNDWrapper(hwnd);
        }
    }
}
