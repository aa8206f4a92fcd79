namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Miscellaneous partial Fiber Types.
    /// </summary>
    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents 'AudioDeviceStatsInterop' for P/Invoke. Use 
        /// this when communicating with the native 'AudioDeviceStatsInterop'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct AudioDeviceStatsInterop
        {
            /// <summary>
            /// Gets or sets a value indicating whether Speaker master volume is set.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool SpeakerMasterVolumeSet;

            /// <summary>
            /// Gets or sets a value indicating whether Speaker session volume is set.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool SpeakerSessionVolumeSet;

            /// <summary>
            /// Gets or sets a value indicating whether Microphone master volume is set.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool MicrophoneMasterVolumeSet;

            /// <summary>
            /// Gets or sets a value indicating whether Speaker master volume is muted.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool SpeakerMuted;

            /// <summary>
            /// Gets or sets Speaker master volume level.
            /// </summary>
            public int SpeakerVolumeLevel;

            /// <summary>
            /// Gets or sets a value indicating whether Speaker session volume is muted.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool SpeakerSessionVolumeMuted;

            /// <summary>
            /// Gets or sets Speaker session volume level.
            /// </summary>
            public int SpeakerSessionVolumeLevel;

            /// <summary>
            /// Gets or sets a value indicating whether Microphone master volume is muted.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool MicrophoneMuted;

            /// <summary>
            /// Gets or sets Microphone master volume level.
            /// </summary>
            public int MicrophoneVolumeLevel;
        }
    }
}
