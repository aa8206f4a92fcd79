namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Miscellaneous partial Fiber Types.
    /// </summary>
    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents a TURN server for P/Invoke. Use 
        /// this when communicating with the native TURN server settings.
        /// </summary>
        public struct TurnServerInterop
        {
            /// <summary>
            /// Gets or sets the protocol.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string Protocol;

            /// <summary>
            /// Gets or sets the address.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string Address;

            /// <summary>
            /// Gets or sets the user name.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string Username;

            /// <summary>
            /// Gets or sets the password.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string Password;

            /// <summary>
            /// Gets or sets the host name.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string Hostname;

            /// <summary>
            /// Gets or sets the port.
            /// </summary>
            public uint Port;

            /// <summary>
            /// Gets or sets the priority.
            /// </summary>
            public uint Priority;

            /// <summary>
            /// Gets or sets the bandwidth.
            /// </summary>
            public uint Bandwidth;
        }
    }
}
