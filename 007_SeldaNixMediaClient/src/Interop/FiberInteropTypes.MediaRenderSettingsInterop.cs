namespace SeldaNix.MediaClient.Interop
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Miscellaneous partial Fiber Types.
    /// </summary>
    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// A structure that represents 'MediaRenderSettings' for P/Invoke. Use 
        /// this when communicating with the native 'MediaRenderSettingsInterop'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct MediaRenderSettingsInterop
        {
            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            public int CreateMode;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            public int DeviceMode;

            /// <summary>
            /// Gets or sets the property.
            /// </summary>
            public int TextureFilterMode;
        }
    }
}
