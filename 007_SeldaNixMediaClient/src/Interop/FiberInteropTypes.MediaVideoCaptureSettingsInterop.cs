namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Miscellaneous partial Fiber Types.
    /// </summary>
    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents 'MediaVideoCaptureSettingsInterop' for 
        /// P/Invoke. Use this when communicating with the native 
        /// 'MediaVideoCaptureSettingsInterop'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct MediaVideoCaptureSettingsInterop
        {
            /// <summary>
            /// Gets or sets the capture session type.
            /// </summary>
            public int CaptureSessionType;

            /// <summary>
            /// Gets or sets the requested image width.
            /// </summary>
            public int Width;

            /// <summary>
            /// Gets or sets the requested image height.
            /// </summary>
            public int Height;

            /// <summary>
            /// Gets or sets the requested frame rate.
            /// </summary>
            public int FrameRate;

            /// <summary>
            /// Gets or sets a value indicating whether the view 
            /// should be mirrored.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool MirrorView;
        }
    }
}
