/*
 * Declares a COM interop view of a shortcut object that exposes its full name, a readable and
 * writable icon location, and a Save call, each bound to a fixed dispatch ID.
 */
namespace IWshRuntimeLibrary
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [DefaultMember("FullName")]
    [TypeIdentifier]
    public interface IWshShortcut
    {
        [DispId(0)]
        string FullName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Placeholder that fills six vtable slots so IconLocation lands in its COM slot; removing
        /// it misaligns later calls.
        /// </summary>
        void _VtblGap1_6();

        [DispId(1003)]
        string IconLocation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1003)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1003)]
            [param: In,
            MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Fills eight more slots so Save maps to the right vtable entry.
        /// </summary>
        void _VtblGap2_8();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2001)]
        void Save();
    }
}
