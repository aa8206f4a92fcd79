namespace SeldaNix.MediaClient.Interop
{
    using SeldaNix.Logging;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.MediaClient.DTOs.Rdc;
    using SeldaNix.MediaClient.Exceptions;
    using SeldaNix.MediaClient.Utilities;
    using LoggerFacadeLocator = SeldaNix.Logging.LoggerFacadeLocator;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// Collects together the native methods in one place and abstracts them based on the actual platform
    /// </summary>
    internal static class FiberNativeMethods
    {
        #region private member variables

        /// <summary>
        /// Name of dll that contains local media client functionality (fiber)
        /// </summary>
        private const string DllName = "fiberclient";

        /// <summary>
        /// logger
        /// </summary>
        private static readonly ILogger Logger;

        /// <summary>
        /// Initializes static members of the <see cref="FiberNativeMethods"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Multi-Step initialization")]
        static FiberNativeMethods()
        {
            // Create logger if logger facade is set
            if (LoggerFacadeLocator.IsLoggerFacadeSet())
            {
                // The logger is created only here, once per process. If the logger facade is set
                // after this class is first touched, Logger stays null for the rest of the run, so
                // every log call below uses the null-conditional operator.
                Logger = LoggerFacadeLocator.GetLazyLogger("FiberNativeMethods");
            }
        }

        #endregion

        #region extern native methods

        #region general

        /// <summary>
        /// Create a fiber handle
        /// </summary>
        /// <param name="settings">Local media client initialization settings</param>
        /// <returns>native fiber handle</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern FiberInteropTypes.NativeFiberHandle BJN_CreateHandle(ref FiberInteropTypes.MediaClientSettingsInterop settings);

        /// <summary>
        /// Destroys the fiber handle
        /// </summary>
        /// <param name="handle">fiber handle</param>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void BJN_DestroyHandle(IntPtr handle);

        /// <summary>
        /// Initializes the fiber library
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="settings">local media client initialization settings</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_Initialize(FiberInteropTypes.NativeFiberHandle handle, ref FiberInteropTypes.MediaClientInitializationSettingsInterop settings);

        /// <summary>
        /// Un-initializes the fiber library
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_Deinitialize(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Registers the callback to receive async messages
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="callback">callback to invoke when a message arrives from the native component</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterMessageCallback(FiberInteropTypes.NativeFiberHandle handle, MediaEventCallback callback);

        /// <summary>
        /// Unregisters the callback to receive async messages
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterMessageCallback(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Registers a callback that is to be called when the media client detects a severe 
        /// drop (most likely due to network issues) in the received frames.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="callback">callback to invoke.</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterMediaDegradationCallback(FiberInteropTypes.NativeFiberHandle handle, MediaDegradationEventCallback callback);

        /// <summary>
        /// Unregisters the callback to receive media degradation events.
        /// </summary>
        /// <param name="handle">native fiber handle.</param>
        /// <returns>true if the method completes with no errors.</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterMediaDegradationCallback(FiberInteropTypes.NativeFiberHandle handle);

        #endregion

        #region connection

        /// <summary>
        /// Connects to specific meeting using the desired A/V protocol
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="settings">media session connect settings</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_Connect(FiberInteropTypes.NativeFiberHandle handle, ref FiberInteropTypes.MediaSessionConnectSettingsInterop settings);

        /// <summary>
        /// Disconnects from the current media session
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_Disconnect(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Update Media Flow state
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="mediaFlowState">Media Flow state</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UpdateMediaFlowState(FiberInteropTypes.NativeFiberHandle handle, ref FiberInteropTypes.MediaFlowStateInterop mediaFlowState);

        /// <summary>
        /// Media streams carry meeting features like RDC, TC, NEDV, present. This enables the local media client to set up stream
        /// data structures that will be used in the near future
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="features">a comma-separated list of features for a meeting</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "1", Justification = "FiberClient DLL only supports ANSI")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_EnableMeetingFeatures(FiberInteropTypes.NativeFiberHandle handle, string features);

        #endregion

        #region control

        /// <summary>
        /// Shows/hides the local video.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="enable">enable local video if true, else disable</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_ShowLocalVideo(FiberInteropTypes.NativeFiberHandle handle, [MarshalAs(UnmanagedType.U1)]bool enable);

        /// <summary>
        /// Mutes the local audio.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="muteState">mute the local audio if true else unmute</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_MuteLocalAudio(FiberInteropTypes.NativeFiberHandle handle, [MarshalAs(UnmanagedType.U1)]bool muteState);

        /// <summary>
        /// Mutes the local video.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="muteState">mute the local video if true else unmute</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_MuteLocalVideo(FiberInteropTypes.NativeFiberHandle handle, [MarshalAs(UnmanagedType.U1)]bool muteState);

        /// <summary>
        /// Gets the microphone level if one exists - for now only AGC level is returned.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>
        /// microphone level (if one is active) else zero
        /// </returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U4)]
        internal static extern uint BJN_GetMicrophoneLevel(FiberInteropTypes.NativeFiberHandle handle);

        #endregion

        #region stream management

        /// <summary>
        /// Registers for stream attached and stream detached events 
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="streamAttachedCallback">callback to be called when a stream is attached</param>
        /// <param name="streamDetachedCallback">callback to be called when a stream is detached</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterStreamManagerCallbacks(
            FiberInteropTypes.NativeFiberHandle handle,
            MediaStreamAttachedCallback streamAttachedCallback,
            MediaStreamDetachedCallback streamDetachedCallback);

        /// <summary>
        /// Unregisters for stream attached and stream detached events 
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterStreamManagerCallbacks(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// This registers event callbacks per stream
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="streamType">stream type</param>
        /// <param name="streamIndex">stream index</param>
        /// <param name="frameArrivedCallback">callback called when a frame arrives on this stream</param>
        /// <param name="frameSizeChangedCallback">callback called when the aspect ratio of the frame changes. This applies to only video streams</param>
        /// <param name="streamErrorCallback">callback called when the stream encounters error</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterStreamListeners( 
            FiberInteropTypes.NativeFiberHandle handle,
            int streamType,
            int streamIndex,
            FrameArrivedCallback frameArrivedCallback,
            FrameSizeChangedCallback frameSizeChangedCallback,
            StreamErrorCallback streamErrorCallback);
        
        /// <summary>
        /// Unregisters stream event callbacks per stream
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="streamType">stream type</param>
        /// <param name="streamIndex">stream index</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterStreamListeners(
            FiberInteropTypes.NativeFiberHandle handle,
            int streamType,
            int streamIndex);

        /// <summary>
        /// Resets given stream based on stream type and index
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="streamType">stream type</param>
        /// <param name="streamIndex">stream index</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_ResetStream(
            FiberInteropTypes.NativeFiberHandle handle,
            int streamType,
            int streamIndex);
        
        /// <summary>
        /// Resets all streams
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_ResetAllStreams(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Sets the given property to the named stream
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="streamType">stream type</param>
        /// <param name="streamIndex">stream index</param>
        /// <param name="propertyObject">property to set to the stream</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetStreamProperty(
            FiberInteropTypes.NativeFiberHandle handle,
            int streamType,
            int streamIndex,
            FiberInteropTypes.PropertyObjectInterop propertyObject);

        #endregion

        #region content sharing

        /// <summary>
        /// This registers the desktop change notifier callback.The fiber client uses this callback
        /// to inform when the list of monitors/desktops has changed so that it can reinitialize its internal
        /// structures such that an already in progress content sharing can continue seamlessly.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="desktopChangeNotifier">desktop change notification callback</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterDesktopChangeNotification(
            FiberInteropTypes.NativeFiberHandle handle,
            DisplayDeviceEventCallback desktopChangeNotifier);

        /// <summary>
        /// Unregisters the desktop change notifier callback.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterDesktopChangeNotification(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Gets all shareable desktops
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>string containing a JSON string with pertinent information like monitor names, bounds, and resolution, number of displays</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        internal static extern string BJN_GetDesktopList(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Starts new content share
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="settings">content share settings</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StartPresentation(FiberInteropTypes.NativeFiberHandle handle, ref FiberInteropTypes.ContentShareSettingsInterop settings);

        /// <summary>
        /// Stops current content share
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StopPresentation(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Starts content share reflection - a reflection share allows aggregators to collect the compressed bit streams of the shared monitor and reflect it
        /// to a multicast group or another venue
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StartContentShareReflection(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Stops content share reflection
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StopContentShareReflection(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Start the audio content share.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="settings">The set of settings used to configure the audio content
        /// share (see <see cref="FiberInteropTypes.AudioContentShareSettingsInterop"/>).
        /// </param>
        /// <returns>True if the method completes successfully, false if not.</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StartAudioContentShare(FiberInteropTypes.NativeFiberHandle handle, ref FiberInteropTypes.AudioContentShareSettingsInterop settings);

        /// <summary>
        /// Stop the audio content share.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>True if the method completes successfully, false if not.</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_StopAudioContentShare(FiberInteropTypes.NativeFiberHandle handle);

        #endregion

        #region RDC

        /// <summary>
        /// RDC initialize. Called once per backend & stream type.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="callback">callback to handle incoming RDC control request events.</param>
        /// <returns>The pointer handle to use in all subsequent calls</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr BJN_RdcInitialize(FiberInteropTypes.NativeFiberHandle handle, RdcEventCallback callback);

        /// <summary>
        /// RDC uninitialize
        /// </summary>
        /// <param name="handle">handle</param>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern void BJN_RdcUninitialize(IntPtr handle);

        /// <summary>
        /// Controller: Request remote control
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="controlleeGuid">guid for remote control access</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "1", Justification = "FiberClient DLL only supports ANSI")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RdcRequest(IntPtr handle, string controlleeGuid);

        /// <summary>
        /// Controller: Release / cancel remote control
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="guid">guid for remote control access</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "1", Justification = "FiberClient DLL only supports ANSI")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RdcRelease(IntPtr handle, string guid);

        /// <summary>
        /// Controlee: Grant or deny RDC status
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="controllerGuid">guid for requested remote control access</param>
        /// <param name="statusType">granted or denied status</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "1", Justification = "FiberClient DLL only supports ANSI")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RdcGrantStatus(IntPtr handle, string controllerGuid, ControlGrantStatusType statusType);

        /// <summary>
        /// Send RDC events
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="data">rdc events</param>
        /// <param name="eventsCount">Number of RdcEvents</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RdcSendEvent(IntPtr handle, FiberInteropTypes.ClientRdcEventInterop[] data, int eventsCount);

        #endregion

        #region device management - applies to webrtc only since desktop uses windows' audio and video devices

        /// <summary>
        /// This registers the device change notifier callback.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="deviceChangeNotifier">device change notification callback</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_RegisterDeviceChangeNotification(
            FiberInteropTypes.NativeFiberHandle handle,
            MediaDeviceEventCallback deviceChangeNotifier);

        /// <summary>
        /// Unregisters the device change notifier callback.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_UnregisterDeviceChangeNotification(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Gets all the devices (microphone, loudspeaker, camera) that are either available for use / or are already in use. Returns a JSON string
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <returns>device list in JSON format</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern string BJN_GetDeviceList(FiberInteropTypes.NativeFiberHandle handle);

        /// <summary>
        /// Selects a device ("by id") as the default one for a given type - For eg: the device with id webrtc_microphone_id will be configured as the default microphone if it is available
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="pDeviceSelectParams">device selection JSON</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "1", Justification = "FiberClient DLL only supports ANSI")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SelectDeviceJSON(FiberInteropTypes.NativeFiberHandle handle, string pDeviceSelectParams);
        #endregion

        #region Set Property / Pass Through messages

        /// <summary>
        /// Sets the session property - for now this is media session
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="propertyObject">key and value pair</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetProperty(FiberInteropTypes.NativeFiberHandle handle, FiberInteropTypes.PropertyObjectInterop propertyObject);

        /// <summary>
        /// Sends a command to the media client. For now this is "show client window" , "minimize client window" or "show self view"
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="commandName">command name</param>
        /// <param name="commandParameter">command parameter</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "2", Justification = "FiberClient DLL only supports ANSI")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "1", Justification = "FiberClient DLL only supports ANSI")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SendCommand(
            FiberInteropTypes.NativeFiberHandle handle,
            string commandName,
            string commandParameter);

        /// <summary>
        /// Sets debug options
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="pDeviceSelectParams">JSON with the debug settings</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "1", Justification = "FiberClient DLL only supports ANSI")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SetDebugOptions(FiberInteropTypes.NativeFiberHandle handle, string pDeviceSelectParams);

        /// <summary>
        /// Sends the audio device stats.
        /// </summary>
        /// <param name="handle">native fiber handle</param>
        /// <param name="stats">serialized stats structure (see AudioDeviceStatsInterop)</param>
        /// <returns>true if the method completes with no errors</returns>
        [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "1", Justification = "FiberClient DLL only supports ANSI")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool BJN_SendAudioDeviceStats(FiberInteropTypes.NativeFiberHandle handle, FiberInteropTypes.AudioDeviceStatsInterop stats);
        #endregion
        #endregion

        #region internal utility methods

        /// <summary>
        /// Asserts the handle of the fiber client
        /// </summary>
        /// <param name="handle">The handle of the fiber client</param>
        /// <exception cref="ArgumentNullException">Thrown if the handle is null</exception>
        /// <exception cref="ArgumentException">Thrown if the handle is invalid</exception>
        internal static void AssertNativeFiberHandle(FiberInteropTypes.NativeFiberHandle handle)
        {
            // The null test must come first, because reading IsInvalid or IsClosed on a null
            // handle would throw a NullReferenceException instead of the documented
            // ArgumentNullException.
            if (handle == null)
            {
                // Only the null case carries a parameter name. The invalid and closed cases throw
                // a plain ArgumentException, so callers can tell them apart only by the message
                // text.
                throw new ArgumentNullException("handle", @"The native fiber handle is null");
            }
            else if (handle.IsInvalid)
            {
                // An invalid handle is reported before a closed one, so a handle that is both is
                // reported as invalid.
                throw new ArgumentException(@"The native fiber handle is invalid");
            }
            else if (handle.IsClosed)
            {
                throw new ArgumentException(@"The native fiber handle is closed");
            }
        }

        /// <summary>
        /// Helper method to protected against dll exceptions. Then invokes the given action.
        /// </summary>
        /// <param name="action">the action to invoke</param>
        internal static void InvokeWithDllProtection(Action action)
        {
            // The action is wrapped as a function returning an int so both overloads share one
            // catch chain. The 0 is a placeholder result and is discarded.
            InvokeWithDllProtection<int>(() =>
            {
                // Any exception the action throws, managed or native, reaches the catch chain of
                // the generic overload.
                action();
                // This value never reaches the caller of the void overload.
                return 0;
            });
        }

        /// <summary>
        /// Helper method to protect against dll exceptions. Then invokes the given function.
        /// </summary>
        /// <typeparam name="T">Return type for function</typeparam>
        /// <param name="func">The function to invoke</param>
        /// <returns>The result of the function at runtime</returns>
        public static T InvokeWithDllProtection<T>(Func<T> func)
        {
            // The catch order is fixed by the type hierarchy. Win32Exception and SEHException both
            // derive from ExternalException, so they must be caught before it, or the compiler
            // rejects the later clauses as unreachable. The final Exception clause catches
            // everything else.
            try
            {
                // P/Invoke resolves the native library on the first call of any extern method, not
                // at load time. A missing or wrong-format library therefore surfaces here, on
                // whichever call comes first.
                return func();
            }
            catch (DllNotFoundException e)
            {
                // The log line builds the library name from DllName, but the thrown message below
                // spells it out literally. Both have to change together if DllName changes.
                Logger?.Error(string.Format("The fiber native interop library {0}.dll was not found - {1}", DllName, e));
                // The original exception is kept as the inner exception, so callers see a single
                // NativeInteropException type while the root cause stays available.
                throw new NativeInteropException("The fiber native interop library fiberclient.dll was not found.", e);
            }
            catch (BadImageFormatException e)
            {
                // A BadImageFormatException here usually means the native library's bitness does
                // not match the process, for example a 32-bit library loaded into a 64-bit
                // process.
                Logger?.Error(string.Format("The fiber native interop library {0}.dll is in an incorrect format - {1}", DllName, e));
                // This is wrapped the same way as the missing-library case, so callers handle both
                // through one exception type.
                throw new NativeInteropException("The fiber native interop library fiberclient.dll is in an incorrect format", e);
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                // Win32Exception carries a native error code, which stays reachable through the
                // inner exception.
                Logger?.Error(string.Format("The fiber native interop library raised an Win32 exception - {0}", e));
                // The message does not include the native error code; read it from the inner
                // exception.
                throw new NativeInteropException("The fiber native interop library raised an Win32 exception", e);
            }
            catch (SEHException e)
            {
                // SEHException is raised for native structured exceptions that the runtime cannot
                // map to a more specific managed type.
                Logger?.Error(string.Format("The fiber native interop library raised an SEH exception - {0}", e));
                // After an SEH exception the native library's internal state is unknown. This
                // wrapper only reports the failure and does not attempt any recovery.
                throw new NativeInteropException("The fiber native interop library raised an SEH exception", e);
            }
            catch (ExternalException e)
            {
                // This catches the remaining ExternalException subtypes, such as COMException,
                // that were not matched above.
                Logger?.Error(string.Format("The fiber native interop library raised an external exception - {0}", e));
                // Like the other clauses, this rethrows as NativeInteropException with the cause
                // kept as the inner exception.
                throw new NativeInteropException("The fiber native interop library raised an external exception", e);
            }
            catch (Exception e)
            {
                // This also catches purely managed exceptions thrown by the delegate itself, such
                // as an ArgumentException from AssertNativeFiberHandle. An exception that is
                // already a NativeInteropException is wrapped again.
                Logger?.Error(string.Format("The fiber native interop library raised an exception - {0}", e));
                // Because this clause catches everything, no exception of any other type ever
                // escapes this method.
                throw new NativeInteropException("The fiber native interop library raised an exception", e);
            }
        }
        #endregion
    }
}
