/*
 * Wraps each function exported by the native fiber library in a static method that the rest of the
 * client calls instead of the import itself. CreateHandle validates the settings and returns the
 * handle that every other method takes, and DestroyHandle releases it. Every other method first
 * passes the handle to AssertNativeFiberHandle, then calls the matching BJN_ export, in most cases
 * through InvokeWithDllProtection, and returns the native result unchanged. Register and
 * unregister methods come in pairs, and the delegates given to them go straight to native code, so
 * keeping those delegates alive is the caller's job.
 */
using System;

namespace SeldaNix.MediaClient.Interop
{
    /// <summary>
    /// This class has the wrapper methods to the functions exported in the fibers dll. These methods will 
    /// directly call the native methods exported by the dll 
    /// </summary>
    internal static class FiberNativeAPI
    {
        #region public API methods

        #region Handle Management

        /// <summary>
        /// Builds the native engine instance from settings that are usually produced by the
        /// MediaClientSettings adapter. The user agent is checked before anything reaches the
        /// library, so a null, empty or whitespace-only value throws ArgumentException and no
        /// native handle is made.
        /// </summary>
        internal static FiberInteropTypes.NativeFiberHandle CreateHandle(
            FiberInteropTypes.MediaClientSettingsInterop settings)
        {
            // Perform validations before calling into the DLL API's
            // -- start with the Client Settings
            if (string.IsNullOrWhiteSpace(settings.UserAgent))
                throw new ArgumentException("The fiber client user agent is invalid");

            // The settings go to the export by reference, and the returned handle is checked on
            // the managed side before it is handed out.
            var handle = FiberNativeMethods.InvokeWithDllProtection(() => FiberNativeMethods.BJN_CreateHandle(ref settings));
            // A null, invalid or already closed handle means creation failed. It is turned into
            // InvalidOperationException, so this method returns only a handle that passed all
            // three checks.
            if (handle == null || handle.IsInvalid || handle.IsClosed)
                throw new InvalidOperationException("Failed to create fiber handle");

            return handle;
        }

        /// <summary>
        /// Releases a handle made by CreateHandle by disposing it. Unlike every other method here,
        /// it skips AssertNativeFiberHandle.
        /// </summary>
        internal static void DestroyHandle(FiberInteropTypes.NativeFiberHandle handle)
        {
            // A null, invalid or already closed handle is left alone, so calling this with such a
            // handle does nothing.
            if (handle != null && !handle.IsInvalid && !handle.IsClosed)
            {
                handle.Dispose();
            }
        }

        /// <summary>
        /// Takes a handle from CreateHandle plus the initialization settings, passed to the export
        /// by reference. A false result is returned as is rather than thrown, so callers must check
        /// it.
        /// </summary>
        internal static bool Initialize(
            FiberInteropTypes.NativeFiberHandle handle,
            FiberInteropTypes.MediaClientInitializationSettingsInterop settings)
        {
            // This handle check comes before the native call here and in every method that
            // follows.
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(() => FiberNativeMethods.BJN_Initialize(handle, ref settings));
        }

        /// <summary>
        /// Counterpart of Initialize, returning the native result. On the managed side the handle
        /// object is disposed only by DestroyHandle.
        /// </summary>
        internal static bool Deinitialize(FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(() => FiberNativeMethods.BJN_Deinitialize(handle));
        }

        #endregion

        #region callback management

        /// <summary>
        /// The delegate is handed to native code and no reference to it is kept here. The caller
        /// must keep it reachable until UnregisterMessageCallback, because the garbage collector
        /// does not see references held by native code.
        /// </summary>
        internal static bool RegisterMessageCallback(
            FiberInteropTypes.NativeFiberHandle handle,
            MediaEventCallback callback)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_RegisterMessageCallback(handle, callback));
        }

        /// <summary>
        /// Takes no delegate, only the handle. After this returns true, the caller can release the
        /// delegate it registered.
        /// </summary>
        internal static bool UnregisterMessageCallback(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_UnregisterMessageCallback(handle));
        }

        /// <summary>
        /// Follows the same ownership rule as RegisterMessageCallback: the degradation delegate
        /// must stay reachable until UnregisterMediaDegradationCallback.
        /// </summary>
        internal static bool RegisterMediaDegradationCallback(FiberInteropTypes.NativeFiberHandle handle, MediaDegradationEventCallback callback)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_RegisterMediaDegradationCallback(handle, callback));
        }

        internal static bool UnregisterMediaDegradationCallback(FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_UnregisterMediaDegradationCallback(handle));
        }

        #endregion

        #region connection management
        /// <summary>
        /// The connect settings go to the export by reference, and the bool result is returned
        /// unchanged.
        /// </summary>
        internal static bool Connect(
            FiberInteropTypes.NativeFiberHandle handle,
            FiberInteropTypes.MediaSessionConnectSettingsInterop settings)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_Connect(handle, ref settings));
        }

        /// <summary>
        /// Takes only the handle and is the counterpart of Connect.
        /// </summary>
        internal static bool Disconnect(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_Disconnect(handle));
        }

        /// <summary>
        /// The flow state goes to the export by reference, like the connect settings.
        /// </summary>
        internal static bool UpdateMediaFlowState(
            FiberInteropTypes.NativeFiberHandle handle, 
            FiberInteropTypes.MediaFlowStateInterop state)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_UpdateMediaFlowState(handle, ref state));
        }
        #endregion

        #region media operation management

        internal static bool ShowLocalVideo(
            FiberInteropTypes.NativeFiberHandle handle,
            bool enable)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            // Calls the export directly, without InvokeWithDllProtection, unlike most methods in
            // this class.
            return FiberNativeMethods.BJN_ShowLocalVideo(handle, enable);
        }

        internal static bool MuteLocalAudio(
            FiberInteropTypes.NativeFiberHandle handle,
            bool muteState)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            // Also calls the export directly instead of going through InvokeWithDllProtection.
            return FiberNativeMethods.BJN_MuteLocalAudio(handle, muteState);
        }

        /// <summary>
        /// Unlike MuteLocalAudio just above, this call is wrapped in InvokeWithDllProtection.
        /// </summary>
        internal static bool MuteLocalVideo(
            FiberInteropTypes.NativeFiberHandle handle,
            bool muteState)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
            () => FiberNativeMethods.BJN_MuteLocalVideo(handle, muteState));
        }

        /// <summary>
        /// Returns the export's uint reading as it is. No scaling or range check is done here.
        /// </summary>
        internal static uint GetMediaSessionMicrophoneLevel(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_GetMicrophoneLevel(handle));
        }

        #endregion

        #region stream management

        /// <summary>
        /// Registers both stream callbacks in a single native call. It is declared public, but the
        /// enclosing internal class still limits it to this assembly. Both delegates must stay
        /// reachable until UnregisterStreamManagerCallbacks.
        /// </summary>
        public static bool RegisterStreamManagerCallbacks(
            FiberInteropTypes.NativeFiberHandle handle, 
            MediaStreamAttachedCallback streamAttachedCallback, 
            MediaStreamDetachedCallback streamDetachedCallback)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_RegisterStreamManagerCallbacks(handle, streamAttachedCallback, streamDetachedCallback));
        }

        /// <summary>
        /// Takes only the handle and removes both stream callbacks set by
        /// RegisterStreamManagerCallbacks in one call.
        /// </summary>
        internal static bool UnregisterStreamManagerCallbacks(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_UnregisterStreamManagerCallbacks(handle));
        }

        /// <summary>
        /// A stream is named by the pair streamType and streamIndex, both plain ints forwarded
        /// without checks. Passing the same pair to UnregisterStreamListeners, ResetStream or
        /// SetStreamProperty refers to the same stream. All three delegates must stay reachable
        /// while registered.
        /// </summary>
        internal static bool RegisterStreamListeners(
            FiberInteropTypes.NativeFiberHandle handle,
            int streamType,
            int streamIndex,
            FrameArrivedCallback frameArrivedCallback,
            FrameSizeChangedCallback frameSizeChangedCallback,
            StreamErrorCallback streamErrorCallback)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_RegisterStreamListeners(
                    handle, 
                    streamType,
                    streamIndex,
                    frameArrivedCallback, 
                    frameSizeChangedCallback, 
                    streamErrorCallback));
        }

        /// <summary>
        /// Must be given the same type and index pair that was used when the listeners were
        /// registered.
        /// </summary>
        internal static bool UnregisterStreamListeners(
            FiberInteropTypes.NativeFiberHandle handle,
            int streamType,
            int streamIndex)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_UnregisterStreamListeners(
                    handle,
                    streamType,
                    streamIndex));
        }

        /// <summary>
        /// Acts on the single stream named by type and index.
        /// </summary>
        internal static bool ResetStream(
            FiberInteropTypes.NativeFiberHandle handle,
            int streamType,
            int streamIndex)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_ResetStream(
                    handle,
                    streamType,
                    streamIndex));
        }

        /// <summary>
        /// Handle-wide form of ResetStream. It takes no stream key.
        /// </summary>
        internal static bool ResetAllStreams(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(()=>FiberNativeMethods.BJN_ResetAllStreams(handle));
        }

        /// <summary>
        /// Stream-level counterpart of SetProperty: the same property object type, addressed to one
        /// stream by type and index.
        /// </summary>
        internal static bool SetStreamProperty(
            FiberInteropTypes.NativeFiberHandle handle,
            int streamType,
            int streamIndex,
            FiberInteropTypes.PropertyObjectInterop propertyObject)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_SetStreamProperty(
                    handle,
                    streamType, 
                    streamIndex, 
                    propertyObject));
        }
        #endregion

        #region content share management

        /// <summary>
        /// Follows the same delegate lifetime rule as the other registrations, ending at
        /// UnregisterDesktopChangeNotification.
        /// </summary>
        internal static bool RegisterDesktopChangeNotification(
            FiberInteropTypes.NativeFiberHandle handle,
            DisplayDeviceEventCallback callback)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_RegisterDesktopChangeNotification(
                    handle,
                    callback));
        }

        internal static bool UnregisterDesktopChangeNotification(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_UnregisterDesktopChangeNotification(
                    handle));
        }

        /// <summary>
        /// Returns the export's string as it is, and parsing it is left to the caller.
        /// </summary>
        internal static string GetDesktopList(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_GetDesktopList(handle));
        }

        /// <summary>
        /// Maps to BJN_StartPresentation. The managed name differs from the export name, just as
        /// StopContentShare maps to BJN_StopPresentation.
        /// </summary>
        internal static bool StartContentShare(
            FiberInteropTypes.NativeFiberHandle handle,
            FiberInteropTypes.ContentShareSettingsInterop settings)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_StartPresentation(handle, ref settings));
        }

        internal static bool StopContentShare(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_StopPresentation(handle));
        }

        /// <summary>
        /// Takes only the handle. Reflection start and stop have exports of their own, separate
        /// from the presentation calls.
        /// </summary>
        internal static bool StartContentShareReflection(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_StartContentShareReflection(handle));
        }

        internal static bool StopContentShareReflection(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_StopContentShareReflection(handle));
        }

        /// <summary>
        /// Takes the struct built by the AudioContentShareSettings adapter and passes it to the
        /// export by reference.
        /// </summary>
        internal static bool StartAudioContentShare(
            FiberInteropTypes.NativeFiberHandle handle,
            FiberInteropTypes.AudioContentShareSettingsInterop settings)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_StartAudioContentShare(handle, ref settings));
        }

        /// <summary>
        /// Takes only the handle and is the counterpart of StartAudioContentShare.
        /// </summary>
        internal static bool StopAudioContentShare(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_StopAudioContentShare(handle));
        }
        #endregion

        #region media device selection

        /// <summary>
        /// The device-change delegate must stay reachable until UnregisterDeviceChangeNotification,
        /// for the same reason as the other registrations.
        /// </summary>
        internal static bool RegisterDeviceChangeNotification(
            FiberInteropTypes.NativeFiberHandle handle,
            MediaDeviceEventCallback callback)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_RegisterDeviceChangeNotification(
                    handle,
                    callback));
        }

        internal static bool UnregisterDeviceChangeNotification(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_UnregisterDeviceChangeNotification(
                    handle));
        }

        /// <summary>
        /// Like GetDesktopList, returns the export's string unchanged for the caller to parse.
        /// </summary>
        internal static string GetDeviceList(
            FiberInteropTypes.NativeFiberHandle handle)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_GetDeviceList(handle));
        }

        /// <summary>
        /// selectionJSON is forwarded unparsed, and no validation happens on the managed side.
        /// </summary>
        internal static bool SelectDevices(
            FiberInteropTypes.NativeFiberHandle handle,
            string selectionJSON)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_SelectDeviceJSON(
                    handle, 
                    selectionJSON));
        }

        #endregion

        #region misc apis

        /// <summary>
        /// Applies a property to the whole handle, while SetStreamProperty targets one stream.
        /// </summary>
        internal static bool SetProperty(
            FiberInteropTypes.NativeFiberHandle handle,
            FiberInteropTypes.PropertyObjectInterop propertyObject)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_SetProperty(
                    handle,
                    propertyObject));
        }

        /// <summary>
        /// The command and its parameter are forwarded as given, with no managed-side checks.
        /// </summary>
        internal static bool SendCommand(
            FiberInteropTypes.NativeFiberHandle handle, 
            string command, 
            string commandParameter)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_SendCommand(
                    handle,
                    command,
                    commandParameter));
        }

        /// <summary>
        /// debugOptionJSON is forwarded unparsed, like the device selection string.
        /// </summary>
        internal static bool SetDebuggingOptions(
            FiberInteropTypes.NativeFiberHandle handle,
            string debugOptionJSON)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_SetDebugOptions(
                    handle,
                    debugOptionJSON));
        }

        /// <summary>
        /// The stats are passed by value here, unlike the settings structs, which go to the export
        /// by reference.
        /// </summary>
        internal static bool SendAudioDeviceStats(
            FiberInteropTypes.NativeFiberHandle handle,
            FiberInteropTypes.AudioDeviceStatsInterop stats)
        {
            FiberNativeMethods.AssertNativeFiberHandle(handle);

            return FiberNativeMethods.InvokeWithDllProtection(
                () => FiberNativeMethods.BJN_SendAudioDeviceStats(
                    handle,
                    stats));
        }
        #endregion
        #endregion
    }
}
