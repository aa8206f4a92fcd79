using System;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Each event here is raised through the matching Raise method of IMediaEventEmitter, so the
    /// two lists should be kept in step when an event is added. The four video share events drop
    /// the Event suffix. Their raise methods are named RaiseVideoShareSession...Event. Play and
    /// Pause share VideoShareSessionPlaybackEventArgs, so a handler tells them apart only by which
    /// event it subscribed to.
    /// </summary>
    public interface IMediaEventSource : IEventSource
    {
        event EventHandler<Events.MediaClientInitializedEventArgs> InitializedEvent;
        event EventHandler<Events.MediaClientDeinitializedEventArgs> DeinitializedEvent;
        event EventHandler<Events.VideoCaptureEventArgs> CaptureEvent;
        event EventHandler<Events.DCPConnectionStatusEventArgs> DCPConnectionStatusEvent;
        event EventHandler<Events.MediaSessionConnectedEventArgs> ConnectedEvent;
        event EventHandler<Events.MediaSessionDisconnectedEventArgs> DisconnectedEvent;
        event EventHandler<Events.MediaDeviceAttachedEventArgs> MediaDeviceAttachedEvent;
        event EventHandler<Events.MediaDeviceErrorEventArgs> MediaDeviceErrorEvent;
        event EventHandler<Events.LocalAudioEventArgs> LocalAudioEvent;
        event EventHandler<Events.LocalVideoEventArgs> LocalVideoEvent;
        event EventHandler<Events.ContentShareTokenEventArgs> ContentShareTokenEvent;
        event EventHandler<Events.ContentShareEventArgs> ContentShareEvent;
        event EventHandler<Events.AudioContentShareEventArgs> AudioContentShareEvent;
        event EventHandler<Events.RemoteAudioEventArgs> RemoteAudioEvent;
        event EventHandler<Events.RemoteVideoEventArgs> RemoteVideoEvent;
        event EventHandler<Events.ContentStreamEventArgs> ContentStreamEvent;
        event EventHandler<Events.MediaLostEventArgs> MediaLostEvent;
        event EventHandler<Events.MediaRecoveredEventArgs> MediaRecoveredEvent;
        event EventHandler<Events.MediaDegradationEventArgs> MediaDegradationEvent;
        /// <summary>
        /// The emitter offers only a synchronous raise for this event, unlike the others in this
        /// list.
        /// </summary>
        event EventHandler<Events.VideoResourcesLimitedEventArgs> VideoResourcesLimitedEvent;

        /// <summary>
        /// This event is triggered when a video share session is opened
        /// </summary>
        event EventHandler<Events.VideoShareSessionOpenEventArgs> VideoShareSessionOpened;

        /// <summary>
        /// This event is triggered when a video share session is closed
        /// </summary>
        event EventHandler<Events.VideoShareSessionCloseEventArgs> VideoShareSessionClosed;

        /// <summary>
        /// This event is triggered when the video of a video share session is played
        /// </summary>
        event EventHandler<Events.VideoShareSessionPlaybackEventArgs> VideoShareSessionPlay;

        /// <summary>
        /// This event is triggered when the video of a video share session is paused
        /// </summary>
        event EventHandler<Events.VideoShareSessionPlaybackEventArgs> VideoShareSessionPause;
    }
}
