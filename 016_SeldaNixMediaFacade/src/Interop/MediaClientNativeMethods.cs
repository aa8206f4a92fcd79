/*
 * Declares the native functions of the media engine library named by DllName, together with two
 * guards meant to be wrapped around calls to them. AssertMediaClientHandle rejects a handle object
 * that is null, invalid or closed. InvokeWithDllProtection turns failures to load or bind the
 * library into NativeInteropException and lets every other exception pass. BJN_CreateHandle yields
 * the handle object that every other BJN_ function takes, except BJN_DestroyHandle, which takes a
 * raw pointer. RALSATIX_RdcInitialize takes that handle object and returns a separate IntPtr,
 * which the other RALSATIX_Rdc functions take. Bools cross as one byte, and enum-like settings
 * cross as plain ints.
 */
using System;
using System.Runtime.InteropServices;
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Exceptions;

namespace SeldaNix.MediaFacade.Interop
{
    /// <summary>
    /// The entry points of the native media engine (fiberclient) that <see cref="MediaClientAPI"/> and
    /// <see cref="MediaClientRdcApi"/> call. It binds the same library and the same BJN_* functions as
    /// SeldaNix.MediaClient.Interop.FiberNativeMethods (007), in the form this facade passes them:
    /// its own handle and settings structs (<see cref="MediaClientInteropTypes"/>) and the listener
    /// functions of the engine release it is written for.
    /// </summary>
    internal static class MediaClientNativeMethods
    {
        #region private member variables

        /// <summary>
        /// Name of the library that holds the native media engine, as in FiberNativeMethods.
        /// </summary>
        private const string DllName = "fiberclient";

        #endregion

        #region helpers

        /// <summary>
        /// Checks that the handle can be passed to the native side.
        /// </summary>
        /// <param name="handle">Media client handle</param>
        internal static void AssertMediaClientHandle(MediaClientInteropTypes.MediaClientHandle handle)
        {
            // Null is tested first because the IsInvalid and IsClosed reads below would otherwise
            // throw NullReferenceException instead of an ArgumentNullException naming the
            // parameter.
            if (handle == null)
            {
                throw new ArgumentNullException(nameof(handle), @"The native media client handle is null");
            }

            // The order of the three checks decides which message a caller sees when more than one
            // holds: a handle that is both invalid and closed reports as invalid, because this
            // test comes first.
            if (handle.IsInvalid)
            {
                // No parameter name is passed here, unlike in the null case, so ParamName of this
                // exception stays null; the same holds for the closed case below.
                throw new ArgumentException(@"The native media client handle is invalid");
            }

            // A closed handle is refused here, so a call made after the handle was closed fails in
            // managed code before anything reaches the native library.
            if (handle.IsClosed)
            {
                throw new ArgumentException(@"The native media client handle is closed");
            }
        }

        /// <summary>
        /// Invokes the given action, reporting a failure of the native library as <see cref="NativeInteropException"/>.
        /// </summary>
        /// <param name="action">the action to invoke</param>
        internal static void InvokeWithDllProtection(Action action)
        {
            // The action is wrapped in a function that returns a dummy 0, so both overloads share
            // one catch list; the returned value is thrown away.
            InvokeWithDllProtection(() =>
            {
                action();
                return 0;
            });
        }

        /// <summary>
        /// Invokes the given function, reporting a failure of the native library as <see cref="NativeInteropException"/>.
        /// </summary>
        /// <typeparam name="T">Return type for function</typeparam>
        /// <param name="func">The function to invoke</param>
        /// <returns>The result of the function</returns>
        internal static T InvokeWithDllProtection<T>(Func<T> func)
        {
            // Only the four exception kinds below are translated; any other exception thrown by
            // func leaves this method unchanged.
            try
            {
                // A DllImport library is loaded on the first call into any of its functions, not
                // at startup, so the load failures below can surface on whichever call happens to
                // come first.
                return func();
            }
            catch (DllNotFoundException e)
            {
                // Raised when the library file cannot be found or loaded. The message names
                // DllName, and the caught exception is kept as InnerException.
                throw new NativeInteropException($"The native media client library {DllName} was not found.", e);
            }
            catch (BadImageFormatException e)
            {
                // Raised when the file exists but cannot be loaded as code for this process, for
                // example a 32-bit library loaded into a 64-bit process.
                throw new NativeInteropException($"The native media client library {DllName} is in an incorrect format", e);
            }
            catch (EntryPointNotFoundException e)
            {
                // Raised when the library loads but does not export a function declared below.
                // This message does not name the function, but the inner exception's message does.
                throw new NativeInteropException("The native media client library lacks a function", e);
            }
            catch (ExternalException e)
            {
                // ExternalException is the base of SEHException and COMException, so native errors
                // that the runtime reports as either of those also end up here.
                throw new NativeInteropException("The native media client library raised an external exception", e);
            }
        }

        #endregion

        #region extern native methods

        /// <summary>
        /// All declarations here use the cdecl convention; on 32-bit x86, where the convention
        /// matters, a mismatch with the export would unbalance the stack. This function alone takes
        /// the raw pointer instead of the handle object.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void BJN_DestroyHandle(IntPtr handle);

        /// <summary>
        /// The settings struct is passed by ref, so the native side reads it through a pointer
        /// during the call. The returned object is the handle that AssertMediaClientHandle checks.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern MediaClientInteropTypes.MediaClientHandle BJN_CreateHandle(ref MediaClientInteropTypes.MediaClientSettings settings);

        /// <summary>
        /// U1 makes the marshaler read a one-byte bool. Without it, a bool return is read as a
        /// four-byte Win32 BOOL, and stray upper bytes could turn a false result into true. The
        /// same attribute sits on every bool return and every bool parameter in this class.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_Initialize(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.MediaClientInitializationSettings settings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_Deinitialize(MediaClientInteropTypes.MediaClientHandle handle);

        /// <summary>
        /// The marshaler gives the native side a function pointer for the delegate. The caller must
        /// keep that delegate referenced until the matching unregister call, because the garbage
        /// collector cannot see the native copy, and a callback through a collected delegate fails.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterMediaEventListener(MediaClientInteropTypes.MediaClientHandle handle, MediaEventCallback callback);

        /// <summary>
        /// This pairs with the register call above and takes only the handle, no callback.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterMediaEventListener(MediaClientInteropTypes.MediaClientHandle handle);

        /// <summary>
        /// Degradation events have their own register and unregister pair, apart from the general
        /// media event listener, and follow the same rule for keeping the delegate alive.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterMediaDegradationListener(MediaClientInteropTypes.MediaClientHandle handle, MediaDegradationEventCallback callback);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterMediaDegradationListener(MediaClientInteropTypes.MediaClientHandle handle);

        /// <summary>
        /// The index comes back as a plain int; turning it into a typed value is left to the
        /// caller.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int BJN_GetMaxVideoQualityIndex(MediaClientInteropTypes.MediaClientHandle handle);

        /// <summary>
        /// For a string return, the marshaler copies the native text into a managed string and then
        /// frees the native buffer with CoTaskMemFree, so the library must allocate it in a way
        /// that call can free. mediaArchitecture travels as a plain int.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern string BJN_GetMediaConstraints(MediaClientInteropTypes.MediaClientHandle handle, int mediaArchitecture);

        /// <summary>
        /// Passed by ref, so the native side reads the struct through a pointer only for the
        /// duration of the call; the reset below takes no settings.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetMediaConfiguration(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.MediaConfigSettings mediaConfigSettings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_ResetMediaConfiguration(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_ShowLocalVideo(MediaClientInteropTypes.MediaClientHandle handle, [MarshalAs(UnmanagedType.U1)] bool state);

        /// <summary>
        /// Enum-like settings such as mirrorViewMode, mode and mediaArchitecture cross as plain
        /// ints, so the managed enums must keep the numbers the native side expects.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetLocalVideoMirrorMode(MediaClientInteropTypes.MediaClientHandle handle, int mirrorViewMode);

        /// <summary>
        /// Device and display listeners follow the same register and unregister pattern as the
        /// media listener, and their delegates must likewise stay referenced while registered.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterMediaDeviceEventListener(MediaClientInteropTypes.MediaClientHandle handle, MediaDeviceEventCallback callback);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterMediaDeviceEventListener(MediaClientInteropTypes.MediaClientHandle handle);

        /// <summary>
        /// Like BJN_GetMediaConstraints, this returns a native string that the marshaler copies and
        /// frees; the same holds for BJN_GetDisplayDevices and both last-frame functions.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern string BJN_GetMediaDevices(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SelectMediaDevices(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.MediaDeviceSelection mediaDeviceSelection);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterDisplayDeviceEventListener(MediaClientInteropTypes.MediaClientHandle handle, DisplayDeviceEventCallback callback);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterDisplayDeviceEventListener(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern string BJN_GetDisplayDevices(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetAudioDebuggingMode(MediaClientInteropTypes.MediaClientHandle handle, [MarshalAs(UnmanagedType.U1)] bool enable);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetAudioStateDumpingMode(MediaClientInteropTypes.MediaClientHandle handle, [MarshalAs(UnmanagedType.U1)] bool enable);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetAudioCaptureMode(MediaClientInteropTypes.MediaClientHandle handle, int mode);

        /// <summary>
        /// Playback settings go by ref like the other settings structs, while stopping takes only
        /// the handle.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StartAudioFilePlayback(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.AudioFilePlaybackSettings settings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StopAudioFilePlayback(MediaClientInteropTypes.MediaClientHandle handle);

        /// <summary>
        /// Each video effect function returns the native success flag as a one-byte bool, except
        /// BJN_GetVideoEffectType, which returns the effect as an int.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_InitializeVideoEffects(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.VideoEffectsSettings settings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_DeinitializeVideoEffects(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_EnableVideoEffects(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_DisableVideoEffects(MediaClientInteropTypes.MediaClientHandle handle);

        /// <summary>
        /// The effect type comes back as an int, so the managed enum must match the native
        /// numbering.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int BJN_GetVideoEffectType(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetBlurVideoEffect(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.VideoBlurEffectSettings settings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetBackgroundVideoEffect(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.VideoBackgroundEffectSettings settings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_EnablePersonFraming(MediaClientInteropTypes.MediaClientHandle handle, [MarshalAs(UnmanagedType.U1)] bool enable);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetLightingVideoEffect(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.VideoLightingEffectSettings settings);

        /// <summary>
        /// The settings arrive as a raw pointer. The marshaler neither copies nor pins anything
        /// passed as IntPtr, so the caller must lay out that memory and keep it fixed and alive for
        /// the call.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_Connect(MediaClientInteropTypes.MediaClientHandle handle, IntPtr pinnedSettings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_Disconnect(MediaClientInteropTypes.MediaClientHandle handle);

        /// <summary>
        /// The flow state is passed by ref, so the native side sees it through a pointer.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UpdateMediaFlowState(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.MediaFlowState settings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_MuteLocalAudio(MediaClientInteropTypes.MediaClientHandle handle, [MarshalAs(UnmanagedType.U1)] bool state);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_MuteLocalVideo(MediaClientInteropTypes.MediaClientHandle handle, [MarshalAs(UnmanagedType.U1)] bool state);

        /// <summary>
        /// The level comes back as an unsigned int, so no negative value can be returned.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint BJN_GetMicrophoneLevel(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetVideoReceiveQuality(MediaClientInteropTypes.MediaClientHandle handle, int quality);

        /// <summary>
        /// This uses the same raw-pointer form as BJN_Connect, with the same duty on the caller to
        /// keep the memory fixed.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UpdateVideoStreamLayoutSettings(MediaClientInteropTypes.MediaClientHandle handle, IntPtr pinnedSettings);

        /// <summary>
        /// Two callbacks are registered in one call, and both delegates must stay referenced until
        /// BJN_UnregisterMediaStreamManagerListeners.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterMediaStreamManagerListeners(MediaClientInteropTypes.MediaClientHandle handle, MediaStreamAttachedCallback mediaStreamAttachedCallback, MediaStreamDetachedCallback mediaStreamDetachedCallback);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterMediaStreamManagerListeners(MediaClientInteropTypes.MediaClientHandle handle);

        /// <summary>
        /// Per-stream listeners are keyed by the pair streamType and streamIndex, with the type as
        /// a plain int. Unregistering needs the same pair, and all three delegates must stay
        /// referenced while registered.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterMediaStreamListeners(MediaClientInteropTypes.MediaClientHandle handle, int streamType, int streamIndex, FrameArrivedCallback frameArrivedCallback, FrameSizeChangedCallback frameSizeChangedCallback, StreamErrorCallback streamErrorCallback);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterMediaStreamListeners(MediaClientInteropTypes.MediaClientHandle handle, int streamType, int streamIndex);

        /// <summary>
        /// This resets the one stream named by the type and index pair; BJN_ResetAllMediaStreams
        /// below takes only the handle.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_ResetMediaStream(MediaClientInteropTypes.MediaClientHandle handle, int streamType, int streamIndex);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_ResetAllMediaStreams(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetStreamProperty(MediaClientInteropTypes.MediaClientHandle handle, int streamType, int streamIndex, MediaClientInteropTypes.PropertyObject propertyObject);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SelectAudioConference(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.AudioConferenceRequest request);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_CameraPhotoCaptureToFile(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.PhotoCaptureSettings photoCaptureSettings, MediaClientInteropTypes.SaveFileSettings saveFileSettings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_EnableHDCameraCapture(MediaClientInteropTypes.MediaClientHandle handle, [MarshalAs(UnmanagedType.U1)] bool enable);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UpdateVideoFrameCacheSettings(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.VideoFrameCacheSettings videoFrameCacheSettings);

        /// <summary>
        /// The frame comes back as a native string that the marshaler copies and frees, as with the
        /// other string returns.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern string BJN_GetLastFrameForMediaStream(MediaClientInteropTypes.MediaClientHandle handle, int streamType, int streamIndex);

        /// <summary>
        /// Here the participant is picked by an unsigned int key instead of a stream type and index
        /// pair.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern string BJN_GetLastFrameForParticipant(MediaClientInteropTypes.MediaClientHandle handle, uint participantKey);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_ClearVideoFrameCache(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StartContentShare(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.ContentShareSettings settings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StopContentShare(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_PauseContentShare(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_ResumeContentShare(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_AcquireCollaborationToken(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.CollaborationTokenAcquisitionSettings settings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_ReleaseCollaborationToken(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RevokeCollaborationToken(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StartContentShareReflection(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StopContentShareReflection(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StartAudioContentShare(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.AudioContentShareSettings settings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StopAudioContentShare(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SubscribeToVideoShareSession(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnsubscribeFromVideoShareSession(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetProperty(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.PropertyObject propertyObject);

        /// <summary>
        /// No CharSet is set, so the command string is marshaled as a null-terminated ANSI copy for
        /// the duration of the call, and characters outside the code page do not survive. The guid
        /// of RALSATIX_RdcRelease crosses the same way.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SendCommand(MediaClientInteropTypes.MediaClientHandle handle, string command, MediaClientInteropTypes.VariantObject commandParameter);

        /// <summary>
        /// The statistics listener must stay referenced until
        /// BJN_UnregisterMediaSessionStatisticsListener. The two request functions below return
        /// only a flag, so any statistics must arrive through that callback.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterMediaSessionStatisticsListener(MediaClientInteropTypes.MediaClientHandle handle, MediaSessionStatsReceivedCallback mediaSessionStatsReceivedCallback);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterMediaSessionStatisticsListener(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RequestAllMediaSessionStatistics(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RequestMediaSessionStatistics(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.MediaSessionStatsRequest request);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SendAudioDeviceStats(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.AudioDeviceStats stats);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StartVideoComposition(MediaClientInteropTypes.MediaClientHandle handle, int videoCompositionMode, ref MediaClientInteropTypes.VideoCompositionSettings videoCompositionSettings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StopVideoComposition(MediaClientInteropTypes.MediaClientHandle handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UpdateVideoCompositionSettings(MediaClientInteropTypes.MediaClientHandle handle, ref MediaClientInteropTypes.VideoCompositionSettings videoCompositionSettings);

        /// <summary>
        /// This takes the media client handle object but returns a separate raw pointer, which the
        /// other RALSATIX_Rdc functions take. The event callback delegate must stay referenced
        /// while the native side may call it.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr RALSATIX_RdcInitialize(MediaClientInteropTypes.MediaClientHandle handle, RdcEventCallback callback);

        /// <summary>
        /// Takes back the pointer returned by RALSATIX_RdcInitialize and returns nothing, so a
        /// failed teardown cannot be reported.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RALSATIX_RdcDeinitialize(IntPtr handle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool RALSATIX_RdcRelease(IntPtr handle, string guid);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool RALSATIX_RdcRequest(IntPtr handle, ref MediaClientInteropTypes.RdcRequestSettings settings);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool RALSATIX_RdcGrantStatus(IntPtr handle, ref MediaClientInteropTypes.RdcGrantSettings settings);

        /// <summary>
        /// data is marshaled as a C array of ClientRdcEventInterop, and count tells the native side
        /// how many elements to read. count must not exceed data.Length; for example, three events
        /// need an array of at least three elements and a count of 3.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool RALSATIX_RdcSendEvent(IntPtr handle, MediaClientInteropTypes.ClientRdcEventInterop[] data, int count);

        /// <summary>
        /// This also returns nothing. The parameters come from the managed Rdc DTO namespace and
        /// are passed without ref.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RALSATIX_RdcEnableMouseCoordinatesConvertion(IntPtr handle, CoordinateConvertionParameters convertionParams);

        #endregion
    }
}
