namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Miscellaneous partial Fiber Types.
    /// </summary>
    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents 'MediaContentCaptureSettings' for P/Invoke. 
        /// Use this when communicating with the native 'MediaContentCaptureSettingsInterop'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct MediaContentCaptureSettingsInterop
        {
            /// <summary>
            /// The maximum string length. This must match the native version.
            /// </summary>
            public const int MaxStrLength = 1024;

            /// <summary>
            /// Gets or sets the Capture session type.
            /// </summary>
            public int CaptureSessionType;

            /// <summary>
            /// Gets or sets the width.
            /// </summary>
            public int Width;

            /// <summary>
            /// Gets or sets the height.
            /// </summary>
            public int Height;

            /// <summary>
            /// Gets or sets the frame rate.
            /// </summary>
            public int FrameRate;

            /// <summary>
            /// Gets or sets the capturer application path.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string CapturerAppPath;
        }
    }
}
