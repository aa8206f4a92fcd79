namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents 'MediaClientCrashHandlerSettings' for 
        /// P/Invoke. Use this when communicating with the native 
        /// 'MediaClientCrashHandlerSettings'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct MediaClientCrashHandlerSettingsInterop
        {
            /// <summary>
            /// The maximum string length. This must match the native version.
            /// </summary>
            public const int MaxStrLength = 1024;

            /// <summary>
            /// Gets or sets a value indicating whether the crash dump 
            /// output is enabled.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool EnableCrashDumpOutput;

            /// <summary>
            /// Gets or sets a value indicating whether the crash reporter 
            /// is enabled.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool EnableCrashReporter;

            /// <summary>
            /// Gets or sets a value indicating whether exception handling 
            /// is enabled.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool EnableExceptionHandling;

            /// <summary>
            /// Gets or sets the crash reporter app path.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string CrashReporterAppPath;

            /// <summary>
            /// Gets or sets the crash dump location.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string CrashDumpLocation;
        }
    }
}
