namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents 'AudioContentShareSettings' for 
        /// P/Invoke. Use this when communicating with the native
        /// 'AudioContentShareSettings'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct AudioContentShareSettingsInterop
        {
            /// <summary>
            /// Gets or sets a value indicating whether local audio playback 
            /// should be enabled. If true, audio content will be heard when 
            /// shared.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool EnableLocalAudioPlayback;
        }
    }
}
