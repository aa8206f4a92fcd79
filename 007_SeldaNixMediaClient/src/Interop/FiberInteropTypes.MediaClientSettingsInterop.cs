namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Miscellaneous partial Fiber Types.
    /// </summary>
    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents 'MediaClientSettingsInterop' for P/Invoke. 
        /// Use this when communicating with the native 'MediaClientSettingsInterop'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct MediaClientSettingsInterop
        {
            /// <summary>
            /// The maximum string length. This must match the native version.
            /// </summary>
            public const int MaxStrLength = 1024;

            /// <summary>
            /// Gets or sets the client platform type.
            /// </summary>
            public int ClientPlatformType;

            /// <summary>
            /// Gets or sets the user agent.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string UserAgent;

            /// <summary>
            /// Gets or sets the application version.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string AppVersion;

            /// <summary>
            /// Gets or sets the path to the configurations directory.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string ConfigPath;

            /// <summary>
            /// Gets or sets the config filename.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string ConfigFileName;

            /// <summary>
            /// Gets or sets the path to the Log directory.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string LogPath;

            /// <summary>
            /// Gets or sets the Log file prefix.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string LogPrefix;

            /// <summary>
            /// Gets or sets the Crash Handler settings.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public MediaClientCrashHandlerSettingsInterop CrashHandlerSettings;
        }
    }
}
