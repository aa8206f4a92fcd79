/*
 * Declares the COM interface of a Windows Script Host shortcut object with only the members this
 * code uses: reading its full path, setting its icon location and saving it to disk.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    [TypeIdentifier]
    [DefaultMember("FullName")]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [ComImport]
    public interface IWshShortcut
    {
        [DispId(0)]
        string FullName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        /// <summary>
        /// Placeholder slots stand in for the undeclared interface members, so IconLocation and
        /// Save stay at their positions in the COM layout.
        /// </summary>
        void _VtblGap1_6();
        
        [DispId(1003)]
        string IconLocation { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1003)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1003)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        void _VtblGap2_8();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2001)]
        void Save();
    }
}
