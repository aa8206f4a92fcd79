/*
 * Declares one public event for each media-client notification kind, and a virtual Raise method
 * for each. Each Raise method hands the event's current delegate, the arguments and a raiseAsync
 * flag to RaiseEvent, inherited from EventSourceBase. Most kinds have a pair of overloads, where
 * the one-argument form supplies a fixed flag. In many kinds the two-argument form rejects null
 * arguments first. RaiseUpdateMediaFlowEvents fans one MediaFlowState out into five of these
 * raises. The subscribe and unsubscribe hooks are empty, so lifecycle handling rests with
 * EventSourceBase.
 */
#region Imports

using System;
using System.Runtime.CompilerServices;
using SeldaNix.Common;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaFacade.Interfaces;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using IMediaEventSource = SeldaNix.MediaFacade.Interfaces.IMediaEventSource;
using IMediaEventEmitter = SeldaNix.MediaFacade.Interfaces.IMediaEventEmitter;

#endregion Imports

namespace SeldaNix.MediaFacade {

    /// <summary>
    /// Every Raise method is virtual, so a subclass can intercept any single kind. Where a
    /// one-argument overload calls the two-argument one, overriding the two-argument method alone
    /// changes both paths.
    /// </summary>
    public class MediaEventSourceBase : EventSourceBase, IMediaEventSource, IMediaEventEmitter {
        #region Implementation

        /// <summary>
        /// Inside the class, each field-like event names its backing delegate. The Raise methods
        /// therefore pass whatever handlers are attached at the moment of the call, or null when
        /// none are.
        /// </summary>
        public event EventHandler<MediaClientInitializedEventArgs> InitializedEvent;
        public event EventHandler<MediaClientDeinitializedEventArgs> DeinitializedEvent;
        public event EventHandler<VideoCaptureEventArgs> CaptureEvent;
        public event EventHandler<MediaSessionConnectedEventArgs> ConnectedEvent;
        public event EventHandler<MediaSessionDisconnectedEventArgs> DisconnectedEvent;
        public event EventHandler<MediaDeviceAttachedEventArgs> MediaDeviceAttachedEvent;
        public event EventHandler<MediaDeviceErrorEventArgs> MediaDeviceErrorEvent;
        public event EventHandler<PhotoCaptureToFileCompletedEventArgs> PhotoCaptureToFileCompletedEvent;
        public event EventHandler<LocalAudioEventArgs> LocalAudioEvent;
        public event EventHandler<LocalVideoEventArgs> LocalVideoEvent;
        public event EventHandler<CollaborationTokenEventArgs> CollaborationTokenEvent;
        public event EventHandler<CollaborationTokenRevokeCompletedEventArgs> CollaborationTokenRevokeCompletedEvent;
        public event EventHandler<ContentShareEventArgs> ContentShareEvent;
        public event EventHandler<AudioContentShareEventArgs> AudioContentShareEvent;
        public event EventHandler<RemoteAudioEventArgs> RemoteAudioEvent;
        public event EventHandler<RemoteVideoEventArgs> RemoteVideoEvent;
        public event EventHandler<ContentStreamEventArgs> ContentStreamEvent;
        public event EventHandler<MediaLostEventArgs> MediaLostEvent;
        public event EventHandler<MediaRecoveredEventArgs> MediaRecoveredEvent;
        public event EventHandler<MediaDegradationEventArgs> MediaDegradationEvent;

        /// <summary>
        /// Events from here on are raised by methods whose one-argument forms pass raiseAsync true.
        /// Those declared above default to false, except PhotoCaptureToFileCompletedEvent, which is
        /// raised only with true.
        /// </summary>
        public event EventHandler<DCPConnectionStatusEventArgs> DCPConnectionStatusEvent;
        public event EventHandler<VideoResourcesLimitedEventArgs> VideoResourcesLimitedEvent;
        public event EventHandler<VideoQualityIndexChangedEventArgs> VideoQualityIndexChangedEvent;
        public event EventHandler<VideoEffectsEventArgs> VideoEffectsEvent;
        public event EventHandler<VideoStreamLayoutChangedEventArgs> VideoStreamLayoutChangedEvent;
        /// <summary>
        /// The four video share session events drop the Event suffix used elsewhere, so subscribers
        /// must use these names. Each one is raised only through a single Raise method that passes
        /// raiseAsync true.
        /// </summary>
        public event EventHandler<VideoShareSessionOpenEventArgs> VideoShareSessionOpened;
        public event EventHandler<VideoShareSessionCloseEventArgs> VideoShareSessionClosed;
        public event EventHandler<VideoShareSessionPlayEventArgs> VideoShareSessionPlay;
        public event EventHandler<VideoShareSessionPauseEventArgs> VideoShareSessionPause;
        public event EventHandler<AnalyticsDataEventArgs> AnalyticsDataEvent;
        public event EventHandler<AudioConferenceEventArgs> AudioConferenceEvent;

        /// <summary>
        /// Default path for the lifecycle kinds: forwards with raiseAsync false through the virtual
        /// two-argument overload, so overrides of that overload apply here as well.
        /// </summary>
        public virtual void RaiseInitializedEvent(MediaClientInitializedEventArgs args) {
            RaiseInitializedEvent(args, false);
        }

        /// <summary>
        /// The ArgumentNullException comes before RaiseEvent. A null argument therefore fails for
        /// the caller whichever way raiseAsync is set, and no handler is reached.
        /// </summary>
        public virtual void RaiseInitializedEvent(MediaClientInitializedEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(InitializedEvent, args, raiseAsync);
        }

        public virtual void RaiseDeinitializedEvent(MediaClientDeinitializedEventArgs args) {
            RaiseDeinitializedEvent(args, false);
        }

        public virtual void RaiseDeinitializedEvent(MediaClientDeinitializedEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(DeinitializedEvent, args, raiseAsync);
        }

        public virtual void RaiseCaptureEvent(VideoCaptureEventArgs args) {
            RaiseCaptureEvent(args, false);
        }

        public virtual void RaiseCaptureEvent(VideoCaptureEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(CaptureEvent, args, raiseAsync);
        }

        public virtual void RaiseConnectedEvent(MediaSessionConnectedEventArgs args) {
            RaiseConnectedEvent(args, false);
        }

        public virtual void RaiseConnectedEvent(MediaSessionConnectedEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(ConnectedEvent, args, raiseAsync);
        }

        public virtual void RaiseDisconnectedEvent(MediaSessionDisconnectedEventArgs args) {
            RaiseDisconnectedEvent(args, false);
        }

        public virtual void RaiseDisconnectedEvent(MediaSessionDisconnectedEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(DisconnectedEvent, args, raiseAsync);
        }

        /// <summary>
        /// Device attach and device error notifications follow the same pairing, with one-argument
        /// calls defaulting to raiseAsync false.
        /// </summary>
        public virtual void RaiseMediaDeviceAttachedEvent(MediaDeviceAttachedEventArgs args) {
            RaiseMediaDeviceAttachedEvent(args, false);
        }

        public virtual void RaiseMediaDeviceAttachedEvent(MediaDeviceAttachedEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));

            RaiseEvent(MediaDeviceAttachedEvent, args, raiseAsync);
        }

        public virtual void RaiseMediaDeviceErrorEvent(MediaDeviceErrorEventArgs args) {
            RaiseMediaDeviceErrorEvent(args, false);
        }

        public virtual void RaiseMediaDeviceErrorEvent(MediaDeviceErrorEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));

            RaiseEvent(MediaDeviceErrorEvent, args, raiseAsync);
        }

        /// <summary>
        /// Only this one overload exists. It passes raiseAsync true straight to RaiseEvent, so no
        /// two-argument method can be overridden for this kind.
        /// </summary>
        public virtual void RaisePhotoCaptureToFileCompletedEvent(PhotoCaptureToFileCompletedEventArgs args) {
            RaiseEvent(PhotoCaptureToFileCompletedEvent, args, true);
        }

        public virtual void RaiseLocalAudioEvent(LocalAudioEventArgs args) {
            RaiseLocalAudioEvent(args, false);
        }

        /// <summary>
        /// RaiseUpdateMediaFlowEvents also calls this overload, so overriding it changes that
        /// fan-out as well.
        /// </summary>
        public virtual void RaiseLocalAudioEvent(LocalAudioEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(LocalAudioEvent, args, raiseAsync);
        }

        public virtual void RaiseLocalVideoEvent(LocalVideoEventArgs args) {
            RaiseLocalVideoEvent(args, false);
        }

        public virtual void RaiseLocalVideoEvent(LocalVideoEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(LocalVideoEvent, args, raiseAsync);
        }

        /// <summary>
        /// Collaboration token notifications and their revoke completion are separate events with
        /// separate overload pairs. Raising one does not raise the other.
        /// </summary>
        public virtual void RaiseCollaborationTokenEvent(CollaborationTokenEventArgs args) {
            RaiseCollaborationTokenEvent(args, false);
        }

        public virtual void RaiseCollaborationTokenEvent(CollaborationTokenEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(CollaborationTokenEvent, args, raiseAsync);
        }

        public virtual void RaiseCollaborationTokenRevokeCompletedEvent(CollaborationTokenRevokeCompletedEventArgs args) {
            RaiseCollaborationTokenRevokeCompletedEvent(args, false);
        }

        public virtual void RaiseCollaborationTokenRevokeCompletedEvent(CollaborationTokenRevokeCompletedEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(CollaborationTokenRevokeCompletedEvent, args, raiseAsync);
        }

        public virtual void RaiseContentShareEvent(ContentShareEventArgs args) {
            RaiseContentShareEvent(args, false);
        }

        public virtual void RaiseContentShareEvent(ContentShareEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(ContentShareEvent, args, raiseAsync);
        }

        /// <summary>
        /// Audio content share has its own event, separate from ContentShareEvent. A subscriber to
        /// one is not notified by the other's Raise methods.
        /// </summary>
        public virtual void RaiseAudioContentShareEvent(AudioContentShareEventArgs args) {
            RaiseAudioContentShareEvent(args, false);
        }

        public virtual void RaiseAudioContentShareEvent(AudioContentShareEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(AudioContentShareEvent, args, raiseAsync);
        }

        public virtual void RaiseRemoteAudioEvent(RemoteAudioEventArgs args) {
            RaiseRemoteAudioEvent(args, false);
        }

        /// <summary>
        /// Reached both directly and from RaiseUpdateMediaFlowEvents, which builds
        /// RemoteAudioEventArgs from MediaFlowState.RemoteAudioEnabled.
        /// </summary>
        public virtual void RaiseRemoteAudioEvent(RemoteAudioEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(RemoteAudioEvent, args, raiseAsync);
        }

        public virtual void RaiseRemoteVideoEvent(RemoteVideoEventArgs args) {
            RaiseRemoteVideoEvent(args, false);
        }

        public virtual void RaiseRemoteVideoEvent(RemoteVideoEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(RemoteVideoEvent, args, raiseAsync);
        }

        public virtual void RaiseContentStreamEvent(ContentStreamEventArgs args) {
            RaiseContentStreamEvent(args, false);
        }

        /// <summary>
        /// Also the last call made by the MediaFlowState fan-out.
        /// </summary>
        public virtual void RaiseContentStreamEvent(ContentStreamEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(ContentStreamEvent, args, raiseAsync);
        }

        /// <summary>
        /// Media lost, media recovered and media degradation each have their own event, and none of
        /// these methods raises another.
        /// </summary>
        public virtual void RaiseMediaLostEvent(MediaLostEventArgs args) {
            RaiseMediaLostEvent(args, false);
        }

        public virtual void RaiseMediaLostEvent(MediaLostEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(MediaLostEvent, args, raiseAsync);
        }

        public virtual void RaiseMediaRecoveredEvent(MediaRecoveredEventArgs args) {
            RaiseMediaRecoveredEvent(args, false);
        }

        public virtual void RaiseMediaRecoveredEvent(MediaRecoveredEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(MediaRecoveredEvent, args, raiseAsync);
        }

        public virtual void RaiseMediaDegradationEvent(MediaDegradationEventArgs args) {
            RaiseMediaDegradationEvent(args, false);
        }

        public virtual void RaiseMediaDegradationEvent(MediaDegradationEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(MediaDegradationEvent, args, raiseAsync);
        }

        /// <summary>
        /// Shortcut that raises all five flow-derived events with raiseAsync false.
        /// </summary>
        public virtual void RaiseUpdateMediaFlowEvents(MediaFlowState mediaFlowState) {
            RaiseUpdateMediaFlowEvents(mediaFlowState, false);
        }

        /// <summary>
        /// Turns one MediaFlowState into five separate events in a fixed order: local audio, local
        /// video, remote audio, remote video, content stream. Each event gets a newly built
        /// argument object, so the five handlers never share one instance.
        /// </summary>
        public virtual void RaiseUpdateMediaFlowEvents(MediaFlowState mediaFlowState, bool raiseAsync) {
            // Checked before the first raise, so a null state raises none of the five events.
            if (mediaFlowState == null) throw new ArgumentNullException(nameof(mediaFlowState));

            // These calls go through the two-argument virtual overloads, so the raiseAsync
            // parameter is passed on to each event. Subclass overrides of those methods are
            // also invoked here.
            RaiseLocalAudioEvent(new LocalAudioEventArgs { IsMuted = mediaFlowState.OutgoingAudioMuted }, raiseAsync);
            // Example: a state with OutgoingVideoMuted true gives LocalVideoEventArgs with IsMuted
            // true. If an earlier call in this sequence throws, this raise and the following ones
            // do not run.
            RaiseLocalVideoEvent(new LocalVideoEventArgs { IsMuted = mediaFlowState.OutgoingVideoMuted }, raiseAsync);
            // Remote and content flags set Enabled, not IsMuted. For example, RemoteAudioEnabled
            // false yields RemoteAudioEventArgs with Enabled false.
            RaiseRemoteAudioEvent(new RemoteAudioEventArgs { Enabled = mediaFlowState.RemoteAudioEnabled }, raiseAsync);
            RaiseRemoteVideoEvent(new RemoteVideoEventArgs { Enabled = mediaFlowState.RemoteVideoEnabled }, raiseAsync);
            // Raised last, after all four audio and video events have been handed on.
            RaiseContentStreamEvent(new ContentStreamEventArgs { Enabled = mediaFlowState.ContentStreamEnabled }, raiseAsync);
        }

        /// <summary>
        /// Only one overload exists, and it always passes raiseAsync true directly to RaiseEvent.
        /// </summary>
        public virtual void RaiseVideoResourcesLimitedEvent(VideoResourcesLimitedEventArgs args) {
            RaiseEvent(VideoResourcesLimitedEvent, args, true);
        }

        /// <summary>
        /// Calls RaiseEvent directly instead of the two-argument overload, and defaults to
        /// raiseAsync true. Overriding only the two-argument method leaves this path unchanged.
        /// </summary>
        public virtual void RaiseVideoQualityIndexChangedEvent(VideoQualityIndexChangedEventArgs args) {
            RaiseEvent(VideoQualityIndexChangedEvent, args, true);
        }

        /// <summary>
        /// Lets callers choose synchronous raising for quality index changes, which the
        /// one-argument form never does.
        /// </summary>
        public virtual void RaiseVideoQualityIndexChangedEvent(VideoQualityIndexChangedEventArgs args, bool raiseAsync) {
            RaiseEvent(VideoQualityIndexChangedEvent, args, raiseAsync);
        }

        /// <summary>
        /// Same shape as the quality index pair: a direct RaiseEvent call with raiseAsync true,
        /// independent of the virtual two-argument overload.
        /// </summary>
        public virtual void RaiseVideoEffectsEvent(VideoEffectsEventArgs args)
        {
            RaiseEvent(VideoEffectsEvent, args, true);
        }

        public virtual void RaiseVideoEffectsEvent(VideoEffectsEventArgs args, bool raiseAsync)
        {
            RaiseEvent(VideoEffectsEvent, args, raiseAsync);
        }

        /// <summary>
        /// Layout changes default to raiseAsync true, and an override of the two-argument overload
        /// is not consulted here.
        /// </summary>
        public virtual void RaiseVideoStreamLayoutChangedEvent(VideoStreamLayoutChangedEventArgs args)
        {
            RaiseEvent(VideoStreamLayoutChangedEvent, args, true);
        }

        public virtual void RaiseVideoStreamLayoutChangedEvent(VideoStreamLayoutChangedEventArgs args, bool raiseAsync)
        {
            RaiseEvent(VideoStreamLayoutChangedEvent, args, raiseAsync);
        }

        /// <summary>
        /// Unlike the other kinds that default to true, this goes through the virtual two-argument
        /// overload. Overriding that one method therefore covers both calls.
        /// </summary>
        public virtual void RaiseDCPConnectionStatusEvent(DCPConnectionStatusEventArgs args) {
            RaiseDCPConnectionStatusEvent(args, true);
        }

        public virtual void RaiseDCPConnectionStatusEvent(DCPConnectionStatusEventArgs args, bool raiseAsync) {
            RaiseEvent(DCPConnectionStatusEvent, args, raiseAsync);
        }

        /// <summary>
        /// Each of the four video share session methods raises its event with raiseAsync true and
        /// offers no overload to choose otherwise.
        /// </summary>
        public virtual void RaiseVideoShareSessionOpenEvent(VideoShareSessionOpenEventArgs args) {
            RaiseEvent(VideoShareSessionOpened, args, true);
        }

        public virtual void RaiseVideoShareSessionCloseEvent(VideoShareSessionCloseEventArgs args) {
            RaiseEvent(VideoShareSessionClosed, args, true);
        }

        public virtual void RaiseVideoShareSessionPlayEvent(VideoShareSessionPlayEventArgs args) {
            RaiseEvent(VideoShareSessionPlay, args, true);
        }

        public virtual void RaiseVideoShareSessionPauseEvent(VideoShareSessionPauseEventArgs args) {
            RaiseEvent(VideoShareSessionPause, args, true);
        }

        /// <summary>
        /// Analytics data is raised with raiseAsync true only.
        /// </summary>
        public virtual void RaiseAnalyticsDataEvent(AnalyticsDataEventArgs args) {
            RaiseEvent(AnalyticsDataEvent, args, true);
        }

        /// <summary>
        /// Defaults to raiseAsync true and calls RaiseEvent itself rather than the two-argument
        /// overload below.
        /// </summary>
        public virtual void RaiseAudioConferenceEvent(AudioConferenceEventArgs args)
        {
            RaiseEvent(AudioConferenceEvent, args, true);
        }

        public virtual void RaiseAudioConferenceEvent(AudioConferenceEventArgs args, bool raiseAsync)
        {
            RaiseEvent(AudioConferenceEvent, args, raiseAsync);
        }

        #endregion Implementation

        #region Virtual Methods


        /// <summary>
        /// Empty override, so this class adds no work when subscribing. A subclass with setup to do
        /// can override it again.
        /// </summary>
        protected override void OnSubscribe() {
        }

        /// <summary>
        /// Empty counterpart for unsubscribing, with no teardown of its own.
        /// </summary>
        protected override void OnUnsubscribe() {
        }

        #endregion Virtual Methods

    }
}
