// Stand-in for Syroot.Windows.IO.KnownFolders (the known-folders library, not served by a registry):
// a small working replacement with the members the callers use. It resolves a known folder
// through the shell on Windows and falls back to the folder under the user's profile elsewhere.
using System;
using System.Runtime.InteropServices;

namespace Syroot.Windows.IO
{
    /// <summary>
    /// The known folders the callers ask for.
    /// </summary>
    public enum KnownFolderType
    {
        Downloads
    }

    /// <summary>
    /// A known folder of the current user.
    /// </summary>
    public class KnownFolder
    {
        private static readonly Guid DownloadsId = new Guid("374DE290-123F-4565-9164-39C4925E467B");

        /// <summary>
        /// Initializes a new instance of the <see cref="KnownFolder"/> class.
        /// </summary>
        /// <param name="type">The known folder.</param>
        public KnownFolder(KnownFolderType type)
        {
            Type = type;
        }

        /// <summary>
        /// Gets the known folder.
        /// </summary>
        public KnownFolderType Type { get; }

        /// <summary>
        /// Gets the folder's path as the user has it now.
        /// </summary>
        public string Path
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                    SHGetKnownFolderPath(DownloadsId, 0, IntPtr.Zero, out var pointer) == 0)
                {
                    try
                    {
                        return Marshal.PtrToStringUni(pointer);
                    }
                    finally
                    {
                        Marshal.FreeCoTaskMem(pointer);
                    }
                }

                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), Type.ToString());
            }
        }

        [DllImport("shell32.dll")]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid id, uint flags, IntPtr token, out IntPtr path);
    }
}
