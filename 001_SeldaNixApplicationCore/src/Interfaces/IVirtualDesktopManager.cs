/*
 * COM interop declaration, identified by the Guid attribute, for querying and moving a top-level
 * window's virtual desktop.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace SeldaNix.ApplicationCore.Interfaces
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("a5cd92ff-29be-454c-8d04-d82879fb3f1b")]
    [SuppressUnmanagedCodeSecurity]
    public interface IVirtualDesktopManager
    {
        /// <summary>
        /// PreserveSig returns the raw HRESULT instead of throwing, so callers must check it, and
        /// the methods must stay in vtable order.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int IsWindowOnCurrentVirtualDesktop([In] IntPtr topLevelWindow, out int onCurrentDesktop);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetWindowDesktopId([In] IntPtr topLevelWindow, out Guid currentDesktop);

        /// <summary>
        /// LPStruct marshals the Guid by pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int MoveWindowToDesktop([In] IntPtr topLevelWindow,
            [In][MarshalAs(UnmanagedType.LPStruct)]
            Guid currentDesktop);
    }
}
