using SeldaNix.MediaClient;
using System;
using System.Runtime.InteropServices;

namespace SeldaNix.MediaFacade.Interop
{
    /// <summary>
    /// The Media Client Interface API for initialization, connect or disconnecting
    /// a session, getting or setting media device information, controlling media streams,
    /// capturing content, getting statistics and changing properties.
    /// </summary>
    internal static class MediaClientAPI
    {
        /// <summary>
        /// Create Native Media Client handle with client settings to perform operations.
        /// </summary>
        /// <param name="settings">Struct with media client version and log file path</param>
        /// <returns>Media Client handle</returns>
        /// <exception cref="InvalidOperationException">Throws exception if handle is not obtained</exception>
        public static MediaClientInteropTypes.MediaClientHandle CreateHandle(MediaClientInteropTypes.MediaClientSettings settings)
        {
            // The settings parameter is a by-value copy, so passing it by ref lets the native side
            // read it without changing the caller's struct. The lambda captures it, and the ref
            // points into that captured copy.
            MediaClientInteropTypes.MediaClientHandle clientNativeHandle =
                MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_CreateHandle(ref settings));

            // A SafeHandle can come back non-null but still invalid when the native create fails.
            // Callers therefore get either a usable handle or an exception, never a dead handle.
            if (clientNativeHandle == null || clientNativeHandle.IsInvalid || clientNativeHandle.IsClosed)
            {
                throw new InvalidOperationException("Failed to create media client handle.");
            }

            return clientNativeHandle;
        }

        /// <summary>
        /// Destroy Media Client handle object
        /// </summary>
        /// <param name="handle">Media Client handle object</param>
        public static void DestroyHandle(MediaClientInteropTypes.MediaClientHandle handle)
        {
            // Handle can be null if CreateHandle() throws exception while being created
            if ((handle != null) && (!handle.IsInvalid) && (!handle.IsClosed))
            {
                // Disposing the SafeHandle runs its release logic, which frees the native client.
                // The guard skips handles that were never valid or are already closed.
                handle.Dispose();
            }
        }

        /// <summary>
        /// Initializing the Media Client with the required information. Media Client uses
        /// this information during the entire process.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Struct with mutes, mic and camera visibility</param>
        /// <returns>True, if media client is initialized successfully else case fails</returns>
        public static bool Initialize(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.MediaClientInitializationSettings settings)
        {
            // Each wrapper checks the handle before crossing into native code, so a null or
            // released handle is reported on the managed side.
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_Initialize(handle, ref settings));
        }

        /// <summary>
        /// Deinitialize Media Client by destroying media engine and event loop exits.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if media client is deinitialized successfully else case fails</returns>
        public static bool Deinitialize(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_Deinitialize(handle));
        }

        /// <summary>
        /// Register media event listener to receive session state changes and other information
        /// related to the meeting being present.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="callback">Register callback to media event class</param>
        /// <returns>True, if register listener is registered successfully else case fails</returns>
        public static bool RegisterMediaEventListener(MediaClientInteropTypes.MediaClientHandle handle, MediaEventCallback callback)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The native side stores this delegate as a function pointer. The caller must keep a
            // reference to it until UnregisterMediaEventListener returns, or the garbage collector
            // may collect it while native code can still call it.
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_RegisterMediaEventListener(handle, callback));
        }

        /// <summary>
        /// Unregister media event listener if the application is exiting.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if unregister listener is unregistered successfully else case fails</returns>
        public static bool UnregisterMediaEventListener(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_UnregisterMediaEventListener(handle));
        }

        /// <summary>
        /// Register media degradation event listener to receive information related
        /// to media being degraded or a poor network event is occurred.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="callback">Register callback to media degradation event class</param>
        /// <returns>True, if register listener is registered successfully else case fails</returns>
        public static bool RegisterMediaDegradationListener(MediaClientInteropTypes.MediaClientHandle handle, MediaDegradationEventCallback callback)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The caller must keep this delegate referenced until the matching unregister call,
            // because native code holds only an unmanaged function pointer to it.
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_RegisterMediaDegradationListener(handle, callback));
        }

        /// <summary>
        /// Unregister media degradation event listener if the application is exiting.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if unregister listener is unregistered successfully else case fails</returns>
        public static bool UnregisterMediaDegradationListener(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_UnregisterMediaDegradationListener(handle));
        }

        /// <summary>
        /// Get maximum video quality index to check in call status.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>Maximum video quality index</returns>
        public static int GetMaxVideoQualityIndex(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The returned index is the upper bound used when choosing a value for
            // SetVideoReceiveQuality.
            return MediaClientNativeMethods.InvokeWithDllProtection<int>(() => MediaClientNativeMethods.BJN_GetMaxVideoQualityIndex(handle));
        }

        /// <summary>
        /// Get media constraints based on the threshold values set with video target, enabled flag,
        /// maximum video height for that particular CPU and operating system.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="mediaArchitecture">Media architecture enum</param>
        /// <returns>Media constraints containing video target and maximum video height</returns>
        public static string GetMediaConstraints(MediaClientInteropTypes.MediaClientHandle handle, int mediaArchitecture)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The result is a string produced by the native side; its format is whatever the
            // native constraint report uses, and this wrapper does not parse it.
            return MediaClientNativeMethods.InvokeWithDllProtection<string>(() => MediaClientNativeMethods.BJN_GetMediaConstraints(handle, mediaArchitecture));
        }

        /// <summary>
        /// Set Media Client configuration settings with a new struct that has been updated since
        /// last session.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="mediaConfigSettings">Media configuration settings</param>
        /// <returns>True, if the media configuration is set successfully else case fails</returns>
        public static bool SetMediaConfiguration(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.MediaConfigSettings mediaConfigSettings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Passed by ref so the struct is marshalled in place for the native call; the caller's
            // own copy is not affected.
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_SetMediaConfiguration(handle, ref mediaConfigSettings));
        }

        /// <summary>
        /// Reset Media Client configuration settings default which deletes the new struct.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if the media configuration is reset successfully else case fails</returns>
        public static bool ResetMediaConfiguration(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_ResetMediaConfiguration(handle));
        }

        /// <summary>
        /// Preview local video on or off
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="state">true - enable preview, false - disable preview</param>
        /// <returns>True, if preview is enabled or disabled successfully else case fails</returns>
        public static bool ToggleVideoPreview(MediaClientInteropTypes.MediaClientHandle handle, bool state)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.BJN_ShowLocalVideo(handle, state);
        }

        /// <summary>
        /// Set local video preview mirror mode.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="mirrorViewMode">mirror viewing mode</param>
        /// <returns>True, if video preview mirror mode is set successfully else case fails</returns>
        public static bool SetVideoPreviewMirrorMode(MediaClientInteropTypes.MediaClientHandle handle, int mirrorViewMode)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.BJN_SetLocalVideoMirrorMode(handle, mirrorViewMode);
        }

        /// <summary>
        /// Register media device event listener to receive a notification when
        /// a device is plugged in, removed, devices enumerated or device switch
        /// is failed to register at startup.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="callback">Register callback to media device event class</param>
        /// <returns>True, if register listener is registered successfully else case fails</returns>
        public static bool RegisterMediaDeviceEventListener(MediaClientInteropTypes.MediaClientHandle handle, MediaDeviceEventCallback callback)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The delegate must stay referenced by the caller until
            // UnregisterMediaDeviceEventListener, since device notifications can arrive from
            // native code at any time.
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_RegisterMediaDeviceEventListener(handle, callback));
        }

        /// <summary>
        /// Unregister media device event listener if the application is exiting.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if unregister listener is unregistered successfully else case fails</returns>
        public static bool UnregisterMediaDeviceEventListener(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_UnregisterMediaDeviceEventListener(handle));
        }

        /// <summary>
        /// Enumerate media devices using media client to get updated device information.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>A string containing media device information in a list</returns>
        public static string GetMediaDevices(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The device list comes back as a single string, and callers are responsible for
            // parsing it.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_GetMediaDevices(handle));
        }

        /// <summary>
        /// Select camera, render, microphone and speaker devices for the session.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="mediaDeviceSelection">Select media device among camera, microphone and speaker.</param>
        /// <returns>True, if media devices are selected successfully else case fails</returns>
        public static bool SelectMediaDevices(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.MediaDeviceSelection mediaDeviceSelection)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Passed by ref as a local copy, so any native write to the struct is not seen by the
            // caller.
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_SelectMediaDevices(handle, ref mediaDeviceSelection));
        }

        /// <summary>
        /// Register display device event listener to receive a notification when
        /// a device is plugged in, removed, devices enumerated or device switch
        /// is failed to register at startup.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="callback">Display device event callback with listener</param>
        /// <returns>True, if register listener is registered successfully else case fails</returns>
        public static bool RegisterDisplayDeviceEventListener(MediaClientInteropTypes.MediaClientHandle handle, DisplayDeviceEventCallback callback)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The delegate must stay referenced by the caller until
            // UnregisterDisplayDeviceEventListener, since native code keeps only its function
            // pointer.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_RegisterDisplayDeviceEventListener(handle, callback));
        }

        /// <summary>
        /// Unregister display device event listener if the application is exiting.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if unregister listener is unregistered successfully else case fails</returns>
        public static bool UnregisterDisplayDeviceEventListener(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_UnregisterDisplayDeviceEventListener(handle));
        }

        /// <summary>
        /// Enumerate display devices using media client to get updated device information.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>A string containing display device information in a list</returns>
        public static string GetDisplayDevices(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The display list comes back as a single string, and callers are responsible for
            // parsing it.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_GetDisplayDevices(handle));
        }

        /// <summary>
        /// Set audio debugging mode to debug AEC or other echo cancellation
        /// if the modes are breaking.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="enable">Disable or Enable a mode</param>
        /// <returns>True, if audio debugging mode is set successfully else case fails</returns>
        public static bool SetAudioDebuggingMode(MediaClientInteropTypes.MediaClientHandle handle, bool enable)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_SetAudioDebuggingMode(handle, enable));
        }

        /// <summary>
        /// Set audio state dump mode to enable state dump files of audio being
        /// captured from the device.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="enable">Disable or Enable a mode</param>
        /// <returns>True, if audio state dumping mode is set successfully else case fails</returns>
        public static bool SetAudioStateDumpingMode(MediaClientInteropTypes.MediaClientHandle handle, bool enable)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_SetAudioStateDumpingMode(handle, enable));
        }

        /// <summary>
        /// Set audio dynamic filter mode for the audio capture device.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="mode">Audio Capture mode (Optimized/Best)</param>
        /// <returns>True, if audio capture mode is set successfully else case fails</returns>
        public static bool SetAudioCaptureMode(MediaClientInteropTypes.MediaClientHandle handle, int mode)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_SetAudioCaptureMode(handle, mode));
        }

        /// <summary>
        /// Start playback of audio file through media client under the same
        /// processor, directed towards audio device (mic).
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Settings for file path and setting playback options</param>
        /// <returns>True, if copy of audio file is created and started playback else case fails</returns>
        public static bool StartAudioFilePlayback(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.AudioFilePlaybackSettings settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The settings carry the file path. The native side works on its own copy of the file,
            // which StopAudioFilePlayback cleans up.
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_StartAudioFilePlayback(handle, ref settings));
        }

        /// <summary>
        /// Stop playback of the audio file and clean up of temporary files and
        /// copy is done under the same process.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if playback of audio file is stopped else case fails</returns>
        public static bool StopAudioFilePlayback(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_StopAudioFilePlayback(handle));
        }

        /// <summary>
        /// Initialize video effects before enabling the feature.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Video Effects settings</param>
        /// <returns>True, if video effects are initialized successfully else case fails</returns>
        public static bool InitializeVideoEffects(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.VideoEffectsSettings settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Must succeed before EnableVideoEffects or any Set*VideoEffect call has something to
            // apply to.
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_InitializeVideoEffects(handle, ref settings));
        }

        /// <summary>
        /// Deinitialize video effects after enabling the feature.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if video effects are deinitialized successfully else case fails</returns>
        public static bool DeinitializeVideoEffects(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_DeinitializeVideoEffects(handle));
        }

        /// <summary>
        /// Enable video effects to add settings background for the person's body or effects
        /// such as Gaussian blur blob, pixelated blur etc.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if video effects are enabled successfully else case fails</returns>
        public static bool EnableVideoEffects(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Requires InitializeVideoEffects to have been called on the same handle first.
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_EnableVideoEffects(handle));
        }

        /// <summary>
        /// Disable video effects when the feature is not required.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if video effects are disabled successfully else case fails</returns>
        public static bool DisableVideoEffects(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_DisableVideoEffects(handle));
        }

        /// <summary>
        /// Get video effect type that has been set 'Blur' or 'Background'.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>Video effect type that has been set</returns>
        public static int GetVideoEffectType(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The result is an int code from the native side; its meaning follows the effect types
            // set through SetBlurVideoEffect and SetBackgroundVideoEffect.
            return MediaClientNativeMethods.InvokeWithDllProtection<int>(() => MediaClientNativeMethods.BJN_GetVideoEffectType(handle));
        }

        /// <summary>
        /// Set blur video effect after enabling or during a session with or without preview.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Video Effects Blur Settings</param>
        /// <returns>True, if video effects blur are setup successfully else case fails</returns>
        public static bool SetBlurVideoEffect(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.VideoBlurEffectSettings settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_SetBlurVideoEffect(handle, ref settings));
        }

        /// <summary>
        /// Set background video effect when enabled or during session with or without preview.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Video Effects Background Settings</param>
        /// <returns>True, if video effects background are setup successfully else case fails</returns>
        public static bool SetBackgroundVideoEffect(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.VideoBackgroundEffectSettings settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_SetBackgroundVideoEffect(handle, ref settings));
        }

        /// <summary>
        /// Enable Person Framing when any of the video effects are enabled.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="enable">True if enabled else disabled</param>
        /// <returns>True, if person framing is enabled successfully else case fails</returns>
        public static bool EnablePersonFraming(MediaClientInteropTypes.MediaClientHandle handle, bool enable)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Person framing takes effect together with an enabled video effect.
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_EnablePersonFraming(handle, enable));
        }

        /// <summary>
        /// Set Ambient video effect for the video background being enabled using
        /// Ambient Lighting parameters.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Video Effects Lighting settings</param>
        /// <returns>True, if video effects lighting are setup successfully else case fails</returns>
        public static bool SetLightingVideoEffect(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.VideoLightingEffectSettings settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_SetLightingVideoEffect(handle, ref settings));
        }

        /// <summary>
        /// Connect to a session with a list of media uplinks and downlinks and
        /// other properties mentioned in the structure.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">MediaSessionConnectProperties</param>
        /// <returns>True, if the session is successfully connected else case fails</returns>
        public static bool Connect(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.MediaSessionConnectSettings settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);

            // Starts at IntPtr.Zero so the finally block can run even if SizeOf or AllocCoTaskMem
            // throws; FreeCoTaskMem does nothing when given IntPtr.Zero.
            IntPtr pinnedSettings = IntPtr.Zero;
            try
            {
                // Marshal.SizeOf gives the size of the unmanaged layout the native side reads,
                // which can differ from the managed size of the struct.
                int settingsSize = Marshal.SizeOf(typeof(MediaClientInteropTypes.MediaSessionConnectSettings));
                pinnedSettings = Marshal.AllocCoTaskMem(settingsSize);
                // fDeleteOld is false because the buffer was just allocated and holds no earlier
                // structure; passing true would have the marshaller free whatever garbage pointers
                // it found there.
                Marshal.StructureToPtr(settings, pinnedSettings, false);

                // The native side receives a raw pointer into unmanaged memory that is freed in
                // the finally block, so it may read the settings only during this call and must
                // not keep the pointer after it returns.
                return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_Connect(handle, pinnedSettings));
            }
            finally
            {
                // Free memory.
                Marshal.FreeCoTaskMem(pinnedSettings);
            }
        }

        /// <summary>
        /// Start disconnecting the active session, and subsequent events are generated and sent to the application.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if the session is successfully disconnected else case fails</returns>
        public static bool Disconnect(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_Disconnect(handle));
        }

        /// <summary>
        /// Update media client flow state.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Media flow state with sequence number, client state, connection state etc. </param>
        /// <returns>True, if the media flow state is updated successfully else case fails</returns>
        public static bool UpdateMediaFlowState(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.MediaFlowState settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection<bool>(() => MediaClientNativeMethods.BJN_UpdateMediaFlowState(handle, ref settings));
        }

        /// <summary>
        /// Mute or unmute local audio device (microphone).
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="state">true - mute, false - unmute</param>
        /// <returns>True, if audio is muted or unmuted successfully else case fails</returns>
        public static bool MuteAudio(MediaClientInteropTypes.MediaClientHandle handle, bool state)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.BJN_MuteLocalAudio(handle, state);
        }

        /// <summary>
        /// Mute or unmute local video.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="state">true - mute, false - unmute</param>
        /// <returns>True, if video is muted or unmuted successfully else case fails</returns>
        public static bool MuteVideo(MediaClientInteropTypes.MediaClientHandle handle, bool state)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_MuteLocalVideo(handle, state));
        }

        /// <summary>
        /// Get microphone level value from the audio device. If microphone is unavailable,
        /// mute or unmute checks failing on this case. Information is useful when setting
        /// the device back to default settings.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>Microphone level value</returns>
        public static uint GetMicrophoneLevel(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_GetMicrophoneLevel(handle));
        }

        /// <summary>
        /// Set maximum video receive quality.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="quality">Maximum receive video stream quality</param>
        /// <returns>True, if receive video quality is set successfully else case fails</returns>
        public static bool SetVideoReceiveQuality(MediaClientInteropTypes.MediaClientHandle handle, int quality)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_SetVideoReceiveQuality(handle, quality));
        }

        /// <summary>
        /// Update video stream layout settings with a new struct that has been updated since
        /// last session. Video stream settings toggle information such as feature on, feature off,
        /// speaker highlights, content on, layout etc.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Video stream layout settings</param>
        /// <returns>True, if the video stream settings are updated successfully else case fails</returns>
        public static bool UpdateVideoStreamLayoutSettings(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.VideoStreamLayoutSettings settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);

            // Starts at IntPtr.Zero so the finally block can run even if SizeOf or AllocCoTaskMem
            // throws; FreeCoTaskMem does nothing when given IntPtr.Zero.
            IntPtr pinnedSettings = IntPtr.Zero;
            try
            {
                // The settings are copied by hand into co-task memory, as in Connect, and the
                // native side gets an IntPtr rather than a ref struct.
                int settingsSize = Marshal.SizeOf(typeof(MediaClientInteropTypes.VideoStreamLayoutSettings));
                pinnedSettings = Marshal.AllocCoTaskMem(settingsSize);
                // fDeleteOld is false because the freshly allocated buffer holds no earlier
                // structure to release.
                Marshal.StructureToPtr(settings, pinnedSettings, false);

                // The pointer stays valid only until the finally block frees it, so the native
                // side must finish reading the layout settings before this call returns.
                return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_UpdateVideoStreamLayoutSettings(handle, pinnedSettings));
            }
            finally
            {
                // Free memory.
                Marshal.FreeCoTaskMem(pinnedSettings);
            }
        }

        /// <summary>
        /// Register media stream manager listeners to attach, detach or get
        /// notifications related to streams (audio, video and content).
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="mediaStreamAttachedCallback">media stream attached callbacks probably stream arrived</param>
        /// <param name="mediaStreamDetachedCallback">media stream detached callbacks to repaint with a default image</param>
        /// <returns>True, if register listeners is registered successfully else case fails</returns>
        public static bool RegisterMediaStreamManagerListeners(MediaClientInteropTypes.MediaClientHandle handle, MediaStreamAttachedCallback mediaStreamAttachedCallback, MediaStreamDetachedCallback mediaStreamDetachedCallback)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Both delegates must stay referenced by the caller until
            // UnregisterMediaStreamManagerListeners, because native code may invoke them whenever
            // streams attach or detach.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_RegisterMediaStreamManagerListeners(handle, mediaStreamAttachedCallback, mediaStreamDetachedCallback));
        }

        /// <summary>
        /// Unregister media stream manager listener if the application is exiting or
        /// when a session has left or disconnected.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if unregister listener is unregistered successfully else case fails</returns>
        public static bool UnregisterMediaStreamManagerListeners(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_UnregisterMediaStreamManagerListeners(handle));
        }

        /// <summary>
        /// Register media stream listeners with an index to get notified when
        /// new video or content bits are arrived or size changed or when removed.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="streamType">media type Content or Video or Audio</param>
        /// <param name="streamIndex">stream index similar to device index for camera or microphone</param>
        /// <param name="frameArrivedCallback">frame arrived and paint callback</param>
        /// <param name="frameSizeChangedCallback">frame size changed info callback</param>
        /// <param name="streamErrorCallback">stream error to re-attach callback</param>
        /// <returns>True, if register listeners is registered successfully else case fails</returns>
        public static bool RegisterMediaStreamListeners(MediaClientInteropTypes.MediaClientHandle handle, int streamType, int streamIndex, FrameArrivedCallback frameArrivedCallback, FrameSizeChangedCallback frameSizeChangedCallback, StreamErrorCallback streamErrorCallback)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // All three delegates must stay referenced by the caller until
            // UnregisterMediaStreamListeners is called for the same streamType and streamIndex
            // pair. Frame callbacks can fire often and from native threads.
            return MediaClientNativeMethods.InvokeWithDllProtection(() =>
                    MediaClientNativeMethods.BJN_RegisterMediaStreamListeners(handle, streamType, streamIndex, frameArrivedCallback, frameSizeChangedCallback, streamErrorCallback));
        }

        /// <summary>
        /// Unregister media stream listeners with only attach and detach callbacks.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="streamType">media type Content or Video or Audio</param>
        /// <param name="streamIndex">stream index similar to device index for camera or microphone</param>
        /// <returns>True, if unregister listeners are unregistered successfully else case fails</returns>
        public static bool UnregisterMediaStreamListeners(MediaClientInteropTypes.MediaClientHandle handle, int streamType, int streamIndex)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The type and index must match the pair used at registration, because that pair
            // identifies the listener set.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_UnregisterMediaStreamListeners(handle, streamType, streamIndex));
        }

        /// <summary>
        /// Reset media streams on demand for a particular media stream type.
        /// Replica of stream detach and media stream manager listeners.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="streamType">media type Content or Video or Audio</param>
        /// <param name="streamIndex">stream index similar to device index for camera or microphone</param>
        /// <returns>True, if media stream has been reset successfully else case fails</returns>
        public static bool ResetMediaStream(MediaClientInteropTypes.MediaClientHandle handle, int streamType, int streamIndex)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Affects only the stream named by the type and index pair; ResetAllMediaStreams
            // clears every stream.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_ResetMediaStream(handle, streamType, streamIndex));
        }

        /// <summary>
        /// Reset all media stream managers using media client to initial state
        /// with an empty list of streams.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if media stream managers are reset successfully else case fails</returns>
        public static bool ResetAllMediaStreams(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_ResetAllMediaStreams(handle));
        }

        /// <summary>
        /// Set a property on a media stream.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="streamType">media type Content or Video or Audio</param>
        /// <param name="streamIndex">stream index similar to device index for camera or microphone</param>
        /// <param name="propertyObject">property object with property key and data</param>
        /// <returns>True, if the stream property is set successfully else case fails</returns>
        public static bool SetStreamProperty(MediaClientInteropTypes.MediaClientHandle handle, int streamType, int streamIndex, MediaClientInteropTypes.PropertyObject propertyObject)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The property object is passed by value, so the native side sees a marshalled copy.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_SetStreamProperty(handle, streamType, streamIndex, propertyObject));
        }

        /// <summary>
        /// Select audio conference calling plan if the session toggles from enterprise
        /// to audio only.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="request">Audio conference request</param>
        /// <returns>True, if the audio only information is changed successfully else case fails</returns>
        public static bool SelectAudioConference(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.AudioConferenceRequest request)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_SelectAudioConference(handle, request));
        }

        /// <summary>
        /// Capture photo using video capture device/camera.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="photoCaptureSettings">User camera photo capture operation settings</param>
        /// <param name="saveFileSettings">User file save operation settings</param>
        /// <returns>True, if photo capture using devices are completed else case fails</returns>
        public static bool CameraPhotoCaptureToFile(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.PhotoCaptureSettings photoCaptureSettings, MediaClientInteropTypes.SaveFileSettings saveFileSettings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_CameraPhotoCaptureToFile(handle, photoCaptureSettings, saveFileSettings));
        }

        /// <summary>
        /// Enable HD camera capture to test the device maximum and minimum resolutions
        /// and test them with encoder/decoder.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="enable">Flag to enable/disable HD camera capture</param>
        /// <returns>True, if HD camera capture is enabled successfully else case fails</returns>
        public static bool EnableHDCameraCapture(MediaClientInteropTypes.MediaClientHandle handle, bool enable)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_EnableHDCameraCapture(handle, enable));
        }

        /// <summary>
        /// Update video frame cache settings such as enabled or disabled and video frame size.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="videoFrameCacheSettings">Video frame cache settings</param>
        /// <returns>True, if the video frame cache settings are updated successfully else case fails</returns>
        public static bool UpdateVideoFrameCacheSettings(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.VideoFrameCacheSettings videoFrameCacheSettings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Passed by ref as a local copy of the caller's settings.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_UpdateVideoFrameCacheSettings(handle, ref videoFrameCacheSettings));
        }

        /// <summary>
        /// Get last frame for media stream from frame cache containing images
        /// for participants.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="streamType">stream type audio or video or content shoudl not be none</param>
        /// <param name="streamIndex">stream index which generates a unique stream from the list</param>
        /// <returns>Last frame converted to base64 else case fails or not found</returns>
        public static string GetLastFrameForMediaStream(MediaClientInteropTypes.MediaClientHandle handle, int streamType, int streamIndex)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Returns the cached frame as a base64 string. When no frame is cached for the pair,
            // the native side reports that through the returned string.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_GetLastFrameForMediaStream(handle, streamType, streamIndex));
        }

        /// <summary>
        /// Get last frame for the participant from frame cache containing images
        /// for participants. Mostly used when the device turns off unexpectedly.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="participantKey">Unique key for each participant</param>
        /// <returns>Last frame converted to base64 else case fails or not found</returns>
        public static string GetLastFrameForParticipant(MediaClientInteropTypes.MediaClientHandle handle, uint participantKey)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The participant key selects the cache entry, independent of which stream index the
            // participant currently occupies.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_GetLastFrameForParticipant(handle, participantKey));
        }

        /// <summary>
        /// Clear video frame cache containing last frames for participants
        /// when client state is meeting exit.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if frame cache has be cleared successfully else case fails</returns>
        public static bool ClearVideoFrameCache(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Drops every cached last frame, so later GetLastFrame calls return no image until new
            // frames arrive.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_ClearVideoFrameCache(handle));
        }

        /// <summary>
        /// Start content share after conference has started and collaboration token
        /// is set to origination.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Settings that hold content share streamer index and other settings</param>
        /// <returns>True, if content share has been started successfully else case fails and report error</returns>
        public static bool StartContentShare(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.ContentShareSettings settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Content share needs the collaboration token to be held first, through
            // AcquireCollaborationToken.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_StartContentShare(handle, ref settings));
        }

        /// <summary>
        /// Stop content share after started.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if content share has been stopped else case fails, report error</returns>
        public static bool StopContentShare(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_StopContentShare(handle));
        }

        /// <summary>
        /// Pause content share after started. Pausing the content share holds the next image
        /// until resume is fired.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if content share has been paused else case fails and report error</returns>
        public static bool PauseContentShare(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_PauseContentShare(handle));
        }

        /// <summary>
        /// Resume content share after paused. Output image is generated while the share
        /// is paused.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if content share has been resumed else case fails, report error</returns>
        public static bool ResumeContentShare(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_ResumeContentShare(handle));
        }

        /// <summary>
        /// Acquire collaboration token allows client to start content share.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Settings are used by the application when media client is using token and JID (name in the form of GUID)</param>
        /// <returns>True, if token is granted by the collaboration service else case fails and report error</returns>
        public static bool AcquireCollaborationToken(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.CollaborationTokenAcquisitionSettings settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Passed by ref as a local copy; the token grant is reported back through the boolean
            // result.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_AcquireCollaborationToken(handle, ref settings));
        }

        /// <summary>
        /// Release collaboration token after acquisition by client.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if token is released successfully else case fails</returns>
        public static bool ReleaseCollaborationToken(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_ReleaseCollaborationToken(handle));
        }

        /// <summary>
        /// Revoke collaboration token after acquisition from the active in meeting control.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if revoke token is started successfully else case fails</returns>
        public static bool RevokeCollaborationToken(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_RevokeCollaborationToken(handle));
        }

        /// <summary>
        /// Start content share reflection so content share origination and its
        /// notifications can be received on the client.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if content share reflection is started successfully else case fails</returns>
        public static bool StartContentShareReflection(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_StartContentShareReflection(handle));
        }

        /// <summary>
        /// Stop content share reflection so content share origination and its
        /// notifications cannot be received on the client.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if content share reflection is stopped successfully else case fails</returns>
        public static bool StopContentShareReflection(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_StopContentShareReflection(handle));
        }

        /// <summary>
        /// Start audio share after capturing the system audio and rendering
        /// it to the speaker device of choice.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="settings">Settings that hold content share streamer index, message type and render device index</param>
        /// <returns>True, if capturing system audio is started else case fails and report error</returns>
        public static bool StartAudioContentShare(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.AudioContentShareSettings settings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Passed by ref as a local copy holding the streamer index, message type and render
            // device index.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_StartAudioContentShare(handle, ref settings));
        }

        /// <summary>
        /// Stop audio content share after started or after content share is stopped.
        /// Releases the resources used for capturing and rendering audio.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if capturing and rendering system audio is stopped else case fails and report error</returns>
        public static bool StopAudioContentShare(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_StopAudioContentShare(handle));
        }

        /// <summary>
        /// Subscribe to video share session after successfully connected.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if share session is subscribed else case fails and report error</returns>
        internal static bool SubscribeToVideoShareSession(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_SubscribeToVideoShareSession(handle));
        }

        /// <summary>
        /// Unsubscribe video share session when session is disconnected or
        /// before exiting the application.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if share session is unsubscribed else case fails and report error</returns>
        internal static bool UnsubscribeFromVideoShareSession(MediaClientInteropTypes.MediaClientHandle handle)
        {
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_UnsubscribeFromVideoShareSession(handle));
        }

        /// <summary>
        /// Set parameters relative to the client with information that is updated
        /// during the session.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="propertyObject">property object with propertyKey and propertyData</param>
        /// <returns>True, if property are successfully set else case fails</returns>
        public static bool SetProperty(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.PropertyObject propertyObject)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_SetProperty(handle, propertyObject));
        }

        /// <summary>
        /// Send command to change status of any property inside the application,
        /// device or server and get callback information.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="command">message type coming from UI</param>
        /// <param name="commandParameter">variant object which contains key and data and data type</param>
        /// <returns>True, if command was successful else case fails</returns>
        public static bool SendCommand(MediaClientInteropTypes.MediaClientHandle handle, string command, MediaClientInteropTypes.VariantObject commandParameter)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_SendCommand(handle, command, commandParameter));
        }

        /// <summary>
        /// Register media session statistics listener to receive audio, recording device,
        /// content share, connection quality, video send or receive and snapshot statistics.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="mediaSessionStatsReceivedCallback">Callback to media session statistics event class</param>
        /// <returns>True, if register listener is registered successfully else case fails</returns>
        public static bool RegisterMediaSessionStatisticsListener(MediaClientInteropTypes.MediaClientHandle handle, MediaSessionStatsReceivedCallback mediaSessionStatsReceivedCallback)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The delegate must stay referenced by the caller until
            // UnregisterMediaSessionStatisticsListener, because statistics are delivered through
            // it after each request.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_RegisterMediaSessionStatisticsListener(handle, mediaSessionStatsReceivedCallback));
        }

        /// <summary>
        /// Unregister media session statistics listener if the application is exiting.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if unregister listener is unregistered successfully else case fails</returns>
        public static bool UnregisterMediaSessionStatisticsListener(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_UnregisterMediaSessionStatisticsListener(handle));
        }

        /// <summary>
        /// Request all media session statistics compiled statistics for video,
        /// audio and content over specified time period.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if request for statistics is validated successfully else case fails</returns>
        public static bool RequestAllMediaSessionStatistics(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Results arrive asynchronously through the registered statistics callback rather than
            // in the return value, which reports only whether the request was accepted.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_RequestAllMediaSessionStatistics(handle));
        }

        /// <summary>
        /// Request for media session statistics which compiles the data over a period
        /// in seconds.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="request">statistics request enum for audio, video, content, quality or snapshot</param>
        /// <returns>True, if request for statistics is validated successfully else case fails</returns>
        public static bool RequestMediaSessionStatistics(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.MediaSessionStatsRequest request)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // As with RequestAllMediaSessionStatistics, the data arrives through the statistics
            // callback and the return value only reports acceptance.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_RequestMediaSessionStatistics(handle, request));
        }

        /// <summary>
        /// Send samples per second, channels per frame and bits (word length) per sample
        /// to media client on multitier architecture.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="stats">Audio device stats for mark format</param>
        /// <returns>True, if configuration for the audio device stats is set successfully else case fails</returns>
        public static bool SendAudioDeviceStats(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.AudioDeviceStats stats)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_SendAudioDeviceStats(handle, stats));
        }

        /// <summary>
        /// Send video composition settings to composite tile video of participants.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="videoCompositionMode">Video Mode to compose video feeds from media client</param>
        /// <param name="videoCompositionSettings">Settings for the video composition frame</param>
        /// <returns>True, if composed video images are successfully sent else case fails</returns>
        public static bool StartVideoComposition(MediaClientInteropTypes.MediaClientHandle handle, int videoCompositionMode, MediaClientInteropTypes.VideoCompositionSettings videoCompositionSettings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // The settings are passed by ref as a local copy; later changes go through
            // UpdateVideoCompositionSettings.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_StartVideoComposition(handle, videoCompositionMode, ref videoCompositionSettings));
        }

        /// <summary>
        /// Stop video composition being sent from the client using media engine.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <returns>True, if video composition is successfully stopped else case fails</returns>
        public static bool StopVideoComposition(MediaClientInteropTypes.MediaClientHandle handle)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_StopVideoComposition(handle));
        }

        /// <summary>
        /// Update video composition settings after video composition with rendering
        /// frames.
        /// </summary>
        /// <param name="handle">Media Client handle</param>
        /// <param name="videoCompositionSettings">Updated settings for the video composition frame</param>
        /// <returns>True, if composed video settings are successfully updated else case fails</returns>
        public static bool UpdateVideoCompositionSettings(MediaClientInteropTypes.MediaClientHandle handle, MediaClientInteropTypes.VideoCompositionSettings videoCompositionSettings)
        {
            MediaClientNativeMethods.AssertMediaClientHandle(handle);
            // Applies to a composition already started with StartVideoComposition on this handle.
            return MediaClientNativeMethods.InvokeWithDllProtection(() => MediaClientNativeMethods.BJN_UpdateVideoCompositionSettings(handle, ref videoCompositionSettings));
        }
    }
}
