using SeldaNix.MediaClient.DTOs.Rdc;

namespace SeldaNix.MediaFacade.Interop
{
    /// <summary>
    /// RDC Api.
    /// </summary>
    internal static class MediaClientRdcApi
    {
        /// <summary>
        /// RDC Initialize.
        /// </summary>
        /// <param name="handle">MediaClient's handle.</param>
        /// <param name="callback">RDC callback.</param>
        /// <returns>RDC's handle.</returns>
        internal static global::System.IntPtr Initialize(MediaClientInteropTypes.MediaClientHandle handle, RdcEventCallback callback)
        {
            // Only this entry point checks the media client handle; the other calls take the RDC
            // handle that Initialize returns.
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The returned pointer is the RDC handle that every other method in this class
            // expects, and Deinitialize takes it at the end of the session.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.RALSATIX_RdcInitialize(handle, callback));
        }

        /// <summary>
        /// RDC Deinitialize.
        /// </summary>
        /// <param name="handle">RDC's handle.</param>
        internal static void Deinitialize(global::System.IntPtr handle)
        {
            MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.RALSATIX_RdcDeinitialize(handle));
        }

        /// <summary>
        /// RDC Release.
        /// </summary>
        /// <param name="handle">RDC's handle.</param>
        /// <param name="guid">RDC's guid.</param>
        /// <returns>RDC's release status.</returns>
        internal static bool Release(global::System.IntPtr handle, string guid)
        {
            // The guid picks which session to release; a false result is passed back to the caller
            // unchanged.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.RALSATIX_RdcRelease(handle, guid));
        }

        /// <summary>
        /// RDC Request.
        /// </summary>
        /// <param name="handle">RDC's handle.</param>
        /// <param name="settings">RDC's request settings.</param>
        /// <returns>RDC request status.</returns>
        internal static bool Request(global::System.IntPtr handle, MediaClientInteropTypes.RdcRequestSettings settings)
        {
            // settings is a by-value copy here, so anything written through the ref is not seen by
            // the caller's struct.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.RALSATIX_RdcRequest(handle, ref settings));
        }

        /// <summary>
        /// RDC Grant status.
        /// </summary>
        /// <param name="handle">RDC's handle.</param>
        /// <param name="settings">RDC's grant settings.</param>
        /// <returns>RDC's grant status.</returns>
        internal static bool GrantStatus(global::System.IntPtr handle, MediaClientInteropTypes.RdcGrantSettings settings)
        {
            // As with Request, the ref points at this method's own copy of settings, and no
            // changes flow back to the caller.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.RALSATIX_RdcGrantStatus(handle, ref settings));
        }

        /// <summary>
        /// RDC Send Event.
        /// </summary>
        /// <param name="handle">RDC's handle.</param>
        /// <param name="data">RDC event's data.</param>
        /// <param name="count">RDC event's count.</param>
        internal static void SendEvent(global::System.IntPtr handle, MediaClientInteropTypes.ClientRdcEventInterop[] data, int count)
        {
            // count is passed on separately from data, so it sets how many entries are sent and
            // should not be more than data.Length.
            MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.RALSATIX_RdcSendEvent(handle, data, count));
        }

        /// <summary>
        /// Enables/Disables Mouse convertionNative Api call.
        /// </summary>
        /// <param name="handle">Media Client handle.</param>
        /// <param name="convertionParams">The convertion params.</param>
        internal static void EnableMouseCoordinatesConvertion(global::System.IntPtr handle, CoordinateConvertionParameters convertionParams)
        {
            // The parameters are forwarded as given, with no check in this layer.
            MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.RALSATIX_RdcEnableMouseCoordinatesConvertion(handle, convertionParams));
        }
    }
}
