using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Public interface for the content share manager.
    /// </summary>
    public interface IContentShareManager
    {
        /// <summary>
        /// Gets a value indicating whether content share is initialized.
        /// </summary>
        /// <value>
        /// True if content share is initialized, false if not.
        /// </value>
        bool IsInitialized { get; }

        /// <summary>
        /// Event raised when a display device changes.
        /// </summary>
        event EventHandler<DisplayDeviceEventArgs> DisplayDeviceChangeEvent;

        /// <summary>
        /// Event raised when collaboration token is acquired.
        /// </summary>
        event EventHandler<CollaborationTokenEventArgs> CollaborationTokenEvent;

        /// <summary>
        /// Event raised when collaboration token is revoked.
        /// </summary>
        event EventHandler<CollaborationTokenRevokeCompletedEventArgs> CollaborationTokenRevokeCompletedEvent;

        /// <summary>
        /// Event raised when the state of content sharing changes.
        /// </summary>
        event EventHandler<ContentShareEventArgs> ContentShareEvent;

        /// <summary>
        /// Event raised by audio content share change states for device selection, start and stop notification.
        /// </summary>
        event EventHandler<AudioContentShareEventArgs> AudioContentShareEvent;

        /// <summary>
        /// Gets the state of the content share, see "ContentShareState".
        /// </summary>
        ContentShareState ContentShareState { get; }

        /// <summary>
        /// Gets dynamic info of content share.
        /// </summary>
        ContentShareInfo ContentShareInfo { get; }

        /// <summary>
        /// Gets the list of display devices that can be partially or totally shared with remote participants.
        /// </summary>
        /// <returns>The list of display devices, a "DisplayDeviceSet" type object containing multiple "MediaDevice" items.</returns>
        Task<DisplayDeviceSet> GetDisplayDevicesAsync();

        /// <summary>
        /// Starts the process of sharing content from the given source, with given settings.
        /// </summary>
        /// <param name="settings">A "ContentShareSettings" object containing share settings.</param>
        /// <returns>A "ContentShareInfo" object containing information such as display source ID, stream properties, etc.</returns>
        Task<ContentShareInfo> StartContentShareAsync(ContentShareSettings settings);

        /// <summary>
        /// Stop current content share.
        /// </summary>
        Task StopContentShareAsync();

        /// <summary>
        /// Pause current content share. Content can only be paused when the state is "ContentShareState.Started".
        /// </summary>
        Task PauseContentShareAsync();

        /// <summary>
        /// Resume current content share. Content can only be resumed when the state is "ContentShareState.Paused".
        /// </summary>
        Task ResumeContentShareAsync();

        /// <summary>
        /// Acquires a collaboration token from remote client, for remote desktop control.
        /// </summary>
        /// <returns>CollaborationTokenAcquisitionResult.</returns>
        Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync();

        /// <summary>
        /// Same as the parameterless overload, but can be cancelled through the token.
        /// </summary>
        Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Acquires the token using the given acquisition settings.
        /// </summary>
        Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync(CollaborationTokenAcquisitionSettings settings);

        /// <summary>
        /// Settings and cancellation combined; every other acquisition overload is a narrower form
        /// of this one.
        /// </summary>
        Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync(CollaborationTokenAcquisitionSettings settings, CancellationToken cancellationToken);

        /// <summary>
        /// Gives back a token this client acquired, ending its remote desktop control.
        /// </summary>
        Task ReleaseCollaborationTokenAsync();

        /// <summary>
        /// Revokes the token; completion is also reported through
        /// CollaborationTokenRevokeCompletedEvent. Returns whether the revoke succeeded.
        /// </summary>
        Task<bool> RevokeCollaborationTokenAsync();

        /// <summary>
        /// Starts reflecting the current content share.
        /// </summary>
        Task StartContentShareReflectionAsync();

        /// <summary>
        /// Stops the reflection started by StartContentShareReflectionAsync.
        /// </summary>
        Task StopContentShareReflectionAsync();

        /// <summary>
        /// Starts audio content share with default settings; progress arrives through
        /// AudioContentShareEvent.
        /// </summary>
        Task StartAudioContentShareAsync();

        /// <summary>
        /// Starts audio content share with explicit settings for device selection.
        /// </summary>
        Task StartAudioContentShareAsync(AudioContentShareSettings settings);

        /// <summary>
        /// Stops audio content share; the stop notification arrives through AudioContentShareEvent.
        /// </summary>
        Task StopAudioContentShareAsync();
    }
}
