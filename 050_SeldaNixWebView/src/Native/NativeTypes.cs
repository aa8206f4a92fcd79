/*
 * Managed mirrors of COM and MSHTML document-hosting types: HRESULT constants, point and rectangle
 * layouts, and the DOCHOSTUIINFO structure with its double-click and UI flag values, for interop
 * with the browser host interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace SeldaNix.WebView.Native;

/// <summary>
/// Defines and exposes native types as managed code.
/// </summary>
public static class NativeTypes
{
    /// <summary>
    /// Standard COM HRESULTs; S_FALSE means success with an alternate outcome, and E_NOTIMPL tells
    /// the caller to use its default behaviour.
    /// </summary>
    public const uint E_NOTIMPL = (uint)0x80004001;
    public const uint S_OK = (uint)0x00000000;
    public const uint S_FALSE = (uint)0x00000001;

    /// <summary>
    /// Declared as a class, so interop passes it by reference, as a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal class POINT
    {
        public int x;
        public int y;
    }
    internal struct COMRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    internal enum DOCHOSTUIDBLCLK
    {
        DOCHOSTUIDBLCLK_DEFAULT = 0,
        DOCHOSTUIDBLCLK_SHOWPROPERTIES = 1,
        DOCHOSTUIDBLCLK_SHOWCODE = 2,
    }

    /// <summary>
    /// Each value is a distinct bit, so flags combine with |; the result is stored in
    /// DOCHOSTUIINFO.dwFlags as an int.
    /// </summary>
    [Flags]
    public enum HostUIFlags
    {
        DIALOG = 1,
        DISABLE_HELP_MENU = 2,
        NO3DBORDER = 4,
        SCROLL_NO = 8,
        DISABLE_SCRIPT_INACTIVE = 16,
        OPENNEWWIN = 32,
        DISABLE_OFFSCREEN = 64,
        FLAT_SCROLLBAR = 128,
        DIV_BLOCKDEFAULT = 256,
        ACTIVATE_CLIENTHIT_ONLY = 512,
        OVERRIDEBEHAVIORFACTORY = 1024,
        CODEPAGELINKEDFONTS = 2048,
        URL_ENCODING_DISABLE_UTF8 = 4096,
        URL_ENCODING_ENABLE_UTF8 = 8192,
        ENABLE_FORMS_AUTOCOMPLETE = 16384,
        ENABLE_INPLACE_NAVIGATION = 65536,
        IME_ENABLE_RECONVERSION = 131072,
        THEME = 262144,
        NOTHEME = 524288,
        NOPICS = 1048576,
        NO3DOUTERBORDER = 2097152,
        DISABLE_EDIT_NS_FIXUP = 4194304,
        LOCAL_MACHINE_ACCESS_CHECK = 8388608,
        DISABLE_UNTRUSTEDPROTOCOL = 16777216,
        HOST_NAVIGATES = 33554432,
        ENABLE_REDIRECT_NOTIFICATION = 67108864,
        USE_WINDOWLESS_SELECTCONTROL = 134217728,
        USE_WINDOWED_SELECTCONTROL = 268435456,
        ENABLE_ACTIVEX_INACTIVATE_MODE = 536870912,
        DPI_AWARE = 1073741824
    }

    internal struct DOCHOSTUIINFO
    {
        /// <summary>
        /// Must hold the structure's size in bytes, for example from
        /// Marshal.SizeOf&lt;DOCHOSTUIINFO&gt;().
        /// </summary>
        public int cbSize;
        public int dwFlags;
        public int dwDoubleClick;
        public IntPtr dwReserved1;
        public IntPtr dwReserved2;
    }
}
