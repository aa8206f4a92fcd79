namespace SeldaNix.MediaClient.Interop
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Miscellaneous partial Fiber Types.
    /// </summary>
    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents 'MediaClientInitializationSettingsInterop' 
        /// for P/Invoke. Use this when communicating with the native 
        /// 'MediaClientInitializationSettingsInterop'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct MediaClientInitializationSettingsInterop
        {
            /// <summary>
            /// Gets or sets a value indicating whether local video preview should 
            /// start automatically when entering a point to point call.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool AutoEnableLocalVideoPreview;

            /// <summary>
            /// Gets or sets a value indicating whether should mirror the view.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool MirrorView;

            /// <summary>
            /// Gets or sets the Windows window handle (HWND).
            /// </summary>
            public IntPtr Hwnd;

            /// <summary>
            /// Gets or sets a value indicating whether the Media Video 
            /// Settings has been set.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsVideoCaptureSettingsSet;

            /// <summary>
            /// Gets or sets the Media Video Capture Settings.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public MediaVideoCaptureSettingsInterop MediaVideoCaptureSettings;

            /// <summary>
            /// Gets or sets a value indicating whether the Media 
            /// Content Capture Settings has been set.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsContentCaptureSettingsSet;

            /// <summary>
            /// Gets or sets the Media Content Capture Settings.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public MediaContentCaptureSettingsInterop MediaContentCaptureSettings;

            /// <summary>
            /// Gets or sets a value indicating whether the Media 
            /// Render Settings has been set.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsRenderSettingsSet;

            /// <summary>
            /// Gets or sets the Media Render Settings.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public MediaRenderSettingsInterop MediaRenderSettings;
        }
    }
}
