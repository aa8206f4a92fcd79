namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Miscellaneous partial Fiber Types.
    /// </summary>
    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents 'MediaFlowStateInterop' for P/Invoke. Use 
        /// this when communicating with the native 'MediaFlowStateInterop'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaFlowStateInterop
        {
            /// <summary>
            /// Gets or sets a value indicating whether outgoing audio is muted.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsOutgoingAudioMuted;

            /// <summary>
            /// Gets or sets a value indicating whether outgoing video is muted.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsOutgoingVideoMuted;

            /// <summary>
            /// Gets or sets a value indicating whether incoming audio is enabled.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsIncomingAudioEnabled;

            /// <summary>
            /// Gets or sets a value indicating whether incoming video is enabled.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsIncomingVideoEnabled;

            /// <summary>
            /// Gets or sets a value indicating whether share content is enabled.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsContentStreamEnabled;

            /// <summary>
            /// Gets or sets a value indicating whether auxiliary audio source is enabled.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsAuxiliaryAudioSendEnabled;
        }
    }
}
