namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Miscellaneous partial Fiber Types.
    /// </summary>
    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// Represents Native DCP Settings.
        /// </summary>
        public struct NativeDCPSettings
        {
            /// <summary>
            /// The maximum string length. This must match the native version.
            /// </summary>
            public const int MaxStrLength = 1024;

            /// <summary>
            /// Gets or sets the DCP Serial Number.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string DCPSerialNumber;

            /// <summary>
            /// Gets or sets the DCP IP Address.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string DCPIpAddress;

            /// <summary>
            /// Gets or sets the Call Instance GUID
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string CallGuid;

            /// <summary>
            /// Gets or sets the DCP SIP Port
            /// </summary>
            public uint DCPSipPort;
        }
    }
}
