namespace SeldaNix.MediaClient.Facades.Interfaces
{
    using System;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.DTOs.Rdc;
    using SeldaNix.MediaClient.Events;
    using SeldaNix.MediaClient.Interop;

    /// <summary>
    /// Defines the interface for a facade to the Media Client API.
    /// </summary>
    public interface IMediaFacade
    {
        #region Properties

        /// <summary>
        /// Gets a value that indicates whether this instance has been disposed or not.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Gets a value that indicates if Initialize has been called successfully.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Gets the name of the current Media Client backend.
        /// </summary>
        string Name { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the Callback that will receive Client Message callbacks.
        /// </summary>
        /// <param name="callback">The message callback to register.</param>
        void RegisterMessageCallback(Action<FiberMediaEvent> callback);

        /// <summary>
        /// Unregister/flush the Callback that will receive Client Message callbacks.
        /// </summary>
        /// <param name="shutdown">Instead of using detach message to unregister, it uses attach message type</param>
        void UnregisterMessageCallback(bool shutdown);

        /// <summary>
        /// Gets the device list.
        /// </summary>
        /// <returns>The JSON encoded device list.</returns>
        Tuple<string, MediaDeviceData> GetDeviceList();

        /// <summary>
        /// Selects the device.
        /// </summary>
        /// <param name="jsonData">The JSON encoded device data.</param>
        void SelectDevice(string jsonData);

        /// <summary>
        /// Registers the device changed callback.
        /// </summary>
        /// <param name="callback">The callback to handle the device changed event.</param>
        void RegisterDeviceChangedCallback(Action<string> callback);

        /// <summary>
        /// Unregisters the device changed callback.
        /// </summary>
        /// <param name="shutdown">Instead of using detach message to unregister, it uses attach message type</param>
        void UnregisterDeviceChangedCallback(bool shutdown);

        /// <summary>
        /// Gets the desktop list.
        /// </summary>
        /// <returns>The JSON encoded desktop list.</returns>
        Tuple<string, DesktopDeviceData> GetDesktopList();

        /// <summary>
        /// Starts the content share.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>The content share info.</returns>
        ContentShareInfo StartContentShare(ContentShareSettings settings);

        /// <summary>
        /// Stops the content share.
        /// </summary>
        void StopContentShare();

        /// <summary>
        /// Registers the desktop changed callback.
        /// </summary>
        /// <param name="callback">The callback.</param>
        void RegisterDesktopChangedCallback(Action<DesktopChangeEventArgs> callback);

        /// <summary>
        /// Unregisters the desktop changed.
        /// </summary>
        /// <param name="shutdown">Instead of using detach message to unregister, it uses attach message type</param>
        void UnregisterDesktopChangedCallback(bool shutdown);

        /// <summary>
        /// Initializes the rdc session.
        /// </summary>
        /// <param name="callback">The RDC event callback.</param>
        /// <returns>The handle to the RDC session.</returns>
        IntPtr InitializeRdcSession(RdcEventCallback callback);

        /// <summary>
        /// Uninitializes the rdc session.
        /// </summary>
        /// <param name="handle">The handle to the rdc session.</param>
        void DeinitializeRdcSession(IntPtr handle);

        /// <summary>
        /// Releases the rdc session.
        /// </summary>
        /// <param name="handle">The handle to the rdc session.</param>
        /// <param name="guid">The guid to release.</param>
        void RdcRelease(IntPtr handle, string guid);

        /// <summary>
        /// Requests the rdc session.
        /// </summary>
        /// <param name="handle">The handle to the rdc session.</param>
        /// <param name="controleeGuid">The controlle guid to request.</param>
        void RdcRequest(IntPtr handle, string controleeGuid);

        /// <summary>
        /// Grants the status.
        /// </summary>
        /// <param name="handle">The handle to the rdc session.</param>
        /// <param name="controllerGuid">The controller guid to grant.</param>
        /// <param name="statusType">Type of the status.</param>
        void RdcGrantStatus(IntPtr handle, string controllerGuid, ControlGrantStatusType statusType);

        /// <summary>
        /// Sends the collaboration events.
        /// </summary>
        /// <param name="handle">The handle to the rdc session.</param>
        /// <param name="collaborationObjects">The collaboration data to send.</param>
        void SendCollaborationEvents(IntPtr handle, System.Collections.ObjectModel.Collection<CollaborationObject> collaborationObjects);

        /// <summary>
        /// Gets the media stream manager event source instance.
        /// </summary>
        /// <returns>The newly created media stream manager media event source instance.</returns>
        IMediaStreamManagerEventSource GetMediaStreamManagerEventSource();

        /// <summary>
        /// Gets the media stream event source instance.
        /// </summary>
        /// <param name="streamyKey">The stream key.</param>
        /// <returns>The newly created media stram event source instance.</returns>
        IMediaStreamEventSource GetMediaStreamEventSource(MediaStreamKey streamyKey);

        #region Reset/Recover

        /// <summary>
        /// Resets the stream.
        /// </summary>
        /// <param name="streamKey">Key for the stream.</param>
        /// <remarks>
        /// The stream key need to be valid. If the key is not NULL, all subscribers (event receivers) will be reset 
        /// immediately when reset is called.
        /// </remarks>
        void ResetStream(MediaStreamKey @streamKey);

        /// <summary>
        /// Resets all streams.
        /// </summary>
        /// <remarks>
        /// All subscribers (event receivers) will be reset immediately when reset is called
        /// </remarks>
        void ResetAllStreams();
        #endregion  // Reset

        /// <summary>
        /// Sends a command to the client.
        /// </summary>
        /// <param name="command">The command to send.</param>
        /// <param name="commandParameter">The parameter to the command.</param>
        /// <returns>A task that represents the desired operation.</returns>
        System.Threading.Tasks.Task SendCommandAsync(string command, string commandParameter);

        /// <summary>
        /// Sets the debugging options.
        /// </summary>
        /// <param name="debugging">The collection of debug options to set in the client.</param>
        /// <returns>A task that represents the desired operation.</returns>
        System.Threading.Tasks.Task SetDebuggingOptionsAsync(MediaClientDebuggingCollection debugging);

        /// <summary>
        /// Sends the audio device statistics asynchronously.
        /// </summary>
        /// <param name="stats">The audio device statistics to send.</param>
        /// <returns>A task that represents the desired operation.</returns>
        System.Threading.Tasks.Task SendAudioDeviceStatisticsAsync(AudioDeviceStats stats);

        #endregion
    }
}
