namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents 'ContentShareSettings' for P/Invoke. Use 
        /// this when communicating with the native 'ContentShareSettings'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ContentShareSettingsInterop
        {
            /// <summary>
            /// The maximum string length. This must match the native version.
            /// </summary>
            public const int MaxStrLength = 1024;

            /// <summary>
            /// Gets or sets the ContentShare type.
            /// </summary>
            public int ContentShareType;

            /// <summary>
            /// Gets or sets a value indicating whether the sharing border 
            /// is showing.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool ShowSharingBorder;

            /// <summary>
            /// Gets or sets the sharing border title text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string SharingBorderTitleText;

            /// <summary>
            /// Gets or sets the sharing border stop text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string SharingBorderStopText;

            /// <summary>
            /// Gets or sets the monitor name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string MonitorName;

            /// <summary>
            /// Gets or sets the monitor ID.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string MonitorId;

            /// <summary>
            /// Gets or sets the monitor slot.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string MonitorSlot;

            /// <summary>
            /// Gets or sets the application name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string ApplicationName;

            /// <summary>
            /// Gets or sets the application ID.
            /// </summary>
            public int AppId;

            /// <summary>
            /// Gets or sets the window title.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string WindowTitle;

            /// <summary>
            /// Gets or sets the window handle.
            /// </summary>
            public ulong WindowHandle;

            /// <summary>
            /// Gets or sets a value indicating whether the title bar should 
            /// be excluded from the capture.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool ExcludeTitleBarFromCapture;

            /// <summary>
            /// Gets or sets the stop sharing Rdc Text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string SharingBorderStopRdcText;

            /// <summary>
            /// Gets or sets the capture device ID.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string DeviceId;

            /// <summary>
            /// Gets or sets the capture device name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string DeviceName;

            /// <summary>
            /// Gets or sets a value indicating whether share audio 
            /// should be enabled. Should be used with caution. This 
            /// feature will stop content share if it fails.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool EnableAudioSharing;

            /// <summary>
            /// Gets or sets the audio share settings interop.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public AudioContentShareSettingsInterop AudioShareSettings;
        }
    }
}
