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
        /// A structure that represents 'MediaSessionConnectSettings' for P/Invoke. Use 
        /// this when communicating with the native 'MediaSessionConnectSettings'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MediaSessionConnectSettingsInterop
        {
            /// <summary>
            /// The maximum number of turn servers in the array.
            /// </summary>
            public const int MaxTurnServerArraySize = 9;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            public int MediaArchitectureType;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string MeetingId;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string MeetingGuid;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string EndpointGuid;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string EndpointName;

            /// <summary>
            /// Gets or sets the meeting pairing code.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string PairingCode;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string Version;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string MeetingFeatures;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string UserData;

            /// <summary>
            /// Gets or sets the override config XML.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string OverrideConfigXml;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            public int MaxBandwidth;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public MediaFlowStateInterop MediaFlowState;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool ForceTurn;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            public uint TurnServerCount;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxTurnServerArraySize, ArraySubType = UnmanagedType.Struct)]
            public TurnServerInterop[] TurnServers;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string MediaDegradationSettings;

            /// <summary>
            /// Gets or sets a value indicating whether audio debugging should be enabled.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool EnableAudioDebugging;

            /// <summary>
            /// Gets or sets a value indicating whether RDC support should be enabled.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool EnableRdc;

            /// <summary>
            /// Gets or sets the DCP settings.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public NativeDCPSettings DCPSettings;
        }
    }
}
