/*
 * Turns a native media client's string callbacks into typed .NET events. Subscribing checks the
 * media client handle and registers two delegates with MediaClientAPI. One receives general media
 * events as a message name plus a data string; the other receives degradation reports as JSON.
 * Each incoming media event is checked against the object's disposed and subscription state, then
 * dispatched on its exact name to a handler. The handler parses the payload (JSON, an enum name,
 * an integer or a raw string) and raises the matching base-class event, in several cases with a
 * fallback error payload when parsing fails. Unsubscribing removes both listeners and logs, rather
 * than throws, on failure.
 */
using System;

using SeldaNix.MediaClient;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaFacade.Interop;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// Media event source implementation class.
    /// </summary>
    internal class MediaEventSource : MediaEventSourceBase
    {
        #region properties

        /// <summary>
        /// Media client handle
        /// </summary>
        protected MediaClientHandle Handle { get; set; }

        /// <summary>
        /// Media event callback object reference
        /// </summary>
        private readonly MediaEventCallback mediaEventCallback;

        /// <summary>
        /// Media degradation callback object reference
        /// </summary>
        private readonly MediaDegradationEventCallback mediaDegradationCallback;

        #endregion //properties

        #region constructors

        /// <summary>
        /// Create a new instance of <see cref="MediaEventSource"/> class.
        /// </summary>
        /// <param name="mediaClientHandle"></param>
        public MediaEventSource(MediaClientHandle mediaClientHandle)
            : this(mediaClientHandle, null)
        {
        }

        /// <summary>
        /// Create a new instance of <see cref="MediaEventSource"/> class.
        /// </summary>
        /// <param name="mediaClientHandle"></param>
        /// <param name="loggerFacade"></param>
        public MediaEventSource(MediaClientHandle mediaClientHandle, ILoggerFacade loggerFacade)
        {
            // The handle is validated before anything else, so an instance never holds a null
            // handle. The one-argument constructor also reaches this point, passing a null logger
            // facade.
            if (mediaClientHandle == null)
            {
                throw new ArgumentNullException("mediaClientHandle");
            }

            Handle = mediaClientHandle;

            // Each method group becomes a delegate once and is kept in a readonly field. The field
            // keeps the delegate reachable for the instance's lifetime, so the garbage collector
            // does not reclaim it while native code holds it as a callback. Registration always
            // passes this same instance.
            this.mediaEventCallback = OnMediaEvent;
            this.mediaDegradationCallback = OnMediaDegradationEvent;

            // Logger is assigned after the handle checks and delegate setup, so those steps run
            // without it; "Created" is the first message it writes.
            Logger = new LazyLogger<MediaEventSource>(loggerFacade);
            Logger.Trace("Created");
        }

        #endregion //constructors

        #region methods

        /// <summary>
        /// On subscribe event handler
        /// </summary>
        protected override void OnSubscribe()
        {
            // checking native media handle object references
            AssertMediaClientHandle();

            // registering event listeners
            RegisterMediaEventListener();
            // AssertMediaClientHandle throws before any native call if the handle is unusable. The
            // media event listener is registered first, and each registration throws
            // MediaFacadeMethodException on failure, so a failure here leaves the earlier media
            // event listener registered.
            RegisterMediaDegradationListener();
        }

        /// <summary>
        /// On unsubscribe event handler
        /// </summary>
        protected override void OnUnsubscribe()
        {
            // Unlike OnSubscribe, teardown never throws for a bad handle. A disposed object, or a
            // handle that CheckMediaClientHandle rejects, skips both unregister calls.
            if (IsDisposed || !CheckMediaClientHandle())
            {
                return;
            }

            // unregister native event listener
            UnregisterMediaEventListener();
            // Each unregister method catches and logs its own exceptions, so a failure in the
            // media event one still lets this degradation one run.
            UnregisterMediaDegradationListener();
        }

        /// <summary>
        /// Assert media client native handle object references
        /// </summary>
        /// <exception cref="MediaClientHandleException"></exception>
        protected void AssertMediaClientHandle()
        {
            // Checks go from outermost to innermost so each later check can dereference safely:
            // wrapper missing, inner handle missing, handle invalid, handle closed. The first
            // failing check decides the exception message.
            if (Handle == null)
            {
                throw new MediaClientHandleException("Media client handle is not set");
            }

            if (Handle.Handle == null)
            {
                throw new MediaClientHandleException("Media client handle is null");
            }

            if (Handle.Handle.IsInvalid)
            {
                throw new MediaClientHandleException("Media client handle is invalid");
            }

            if (Handle.Handle.IsClosed)
            {
                throw new MediaClientHandleException("Media client handle is closed");
            }
        }

        /// <summary>
        /// Check media client native handle object references
        /// </summary>
        /// <returns>true if successfully, false otherwise</returns>
        protected bool CheckMediaClientHandle()
        {
            // checking media client handle
            var handle = Handle?.Handle;
            // Same conditions as AssertMediaClientHandle, reported as false instead of an
            // exception. The null-conditional read folds a missing wrapper and a missing inner
            // handle into one null case.
            if (handle == null)
            {
                return false;
            }

            if (handle.IsInvalid)
            {
                return false;
            }

            if (handle.IsClosed)
            {
                return false;
            }

            // True only when a handle exists and is neither invalid nor closed; OnUnsubscribe uses
            // this to decide whether teardown is attempted.
            return true;
        }

        /// <summary>
        /// Register native media event listener
        /// </summary>
        private void RegisterMediaEventListener()
        {
            // A false return from the native registration becomes MediaFacadeMethodException,
            // which propagates out of OnSubscribe. The success trace is written only when
            // registration returned true.
            if (MediaClientAPI.RegisterMediaEventListener(Handle.Handle, mediaEventCallback) == false)
            {
                throw new MediaFacadeMethodException("RegisterMediaEventListener", "Native media client method RegisterMediaEventListener has failed!");
            }

            Logger.Trace("The native media event callback has been registered.");
        }

        /// <summary>
        /// Unregister native media event listener
        /// </summary>
        private void UnregisterMediaEventListener()
        {
            try
            {
                // This tests the wrapper's IsValid property rather than calling
                // CheckMediaClientHandle. When the wrapper is null or IsValid is false, the native
                // call is skipped, but the trace in finally is still written.
                if (Handle != null && Handle.IsValid)
                {
                    MediaClientAPI.UnregisterMediaEventListener(Handle.Handle);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed so unsubscription continues. The finally
                // trace is written in every case, including after a failure or a skipped call.
                Logger.Error(string.Format("Failed to unsubscribe the native media event callback - {0}", e));
            }
            finally
            {
                Logger.Trace("The native media event callback has been unregistered.");
            }
        }

        /// <summary>
        /// On media event, middle man between native media event listener and source event listeners
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        private void OnMediaEvent(string message, string data)
        {
            // check disposed / subscription
            if (CheckDisposed() || !IsSubscribed || IsUnsubscribing)
            {
                // log error
                Logger.Warn("Media event[" + message + "] has been ignored because object is either disposed or has been unsubscribed.");
                // Events that arrive when CheckDisposed() is true, IsSubscribed is false or
                // IsUnsubscribing is true are dropped here with a warning; nothing is queued for
                // later delivery.
                return;
            }

            // pass data to the message handler
            HandleMediaEvent(new MediaEvent(message, data));
        }

        /// <summary>
        /// Handle media event
        /// </summary>
        /// <param name="message">media event</param>
        private void HandleMediaEvent(MediaEvent message)
        {
            // check disposed / subscription
            if (CanRaiseEvent() == false)
            {
                // log error
                Logger.Warn("Media event[" + message?.Message + "] has been ignored because object is either disposed or has been unsubscribed.");
                // A second gate, through CanRaiseEvent, is applied to every event that reaches the
                // dispatcher before its name is examined.
                return;
            }

            var messageType = message?.Message;
            // Null, empty and whitespace-only names are dropped here, so the switch and
            // HandleUnknownMessage only ever see a name with visible characters.
            if (string.IsNullOrWhiteSpace(messageType))
            {
                // log warn
                Logger.Warn("Media event has been ignored because there is no event data.");
                return;
            }

            // Names are matched exactly and case-sensitively; for example,
            // "media_session_connected" falls to the default branch and is only logged. Paired
            // names such as SHOW_REMOTE_VIDEO and HIDE_REMOTE_VIDEO share one handler, with true
            // for the first name and false for the second. Events without a payload never read
            // message.Data.
            switch (messageType)
            {
                case "MEDIA_CLIENT_INITIALIZED":
                    HandleInitializedMessage(message.Data);
                    break;

                case "CAPTURER_EVENT":
                    HandleCaptureMessage(message.Data);
                    break;

                case "SHOW_REMOTE_VIDEO":
                    HandleRemoteVideoMessage(true);
                    break;

                case "HIDE_REMOTE_VIDEO":
                    HandleRemoteVideoMessage(false);
                    break;

                case "REMOTE_AUDIO_ENABLED":
                    HandleRemoteAudioMessage(true);
                    break;

                case "REMOTE_AUDIO_DISABLED":
                    HandleRemoteAudioMessage(false);
                    break;

                case "CONTENT_STREAM_ENABLED":
                    HandleContentStreamMessage(true);
                    break;

                case "CONTENT_STREAM_DISABLED":
                    HandleContentStreamMessage(false);
                    break;

                case "MEDIA_SESSION_CONNECTED":
                    HandleConnectedMessage();
                    break;

                case "MEDIA_SESSION_DISCONNECTED":
                    HandleDisconnectMessage();
                    break;

                case "MEDIA_SESSION_DISCONNECTED_UNEXPECTEDLY":
                    HandleDisconnectUnexpectedMessage();
                    break;

                case "LOCAL_VIDEO_MUTED":
                    HandleLocalVideoMessage(true);
                    break;

                case "LOCAL_VIDEO_UNMUTED":
                    HandleLocalVideoMessage(false);
                    break;

                case "LOCAL_AUDIO_MUTED":
                    HandleLocalAudioMessage(true);
                    break;

                case "LOCAL_AUDIO_UNMUTED":
                    HandleLocalAudioMessage(false);
                    break;

                // The nine CONTENT_RECEIVE_* and CONTENT_SEND_* events share one handler that maps
                // the event type to an old and new state pair. Only CONTENT_RECEIVE_STARTED makes
                // use of the data string.
                case "CONTENT_RECEIVE_STARTED":
                    HandleContentShareMessage(ContentShareEventType.ReceivingStarted, message.Data);
                    break;

                case "CONTENT_RECEIVE_STOPPED":
                    HandleContentShareMessage(ContentShareEventType.ReceivingStopped, message.Data);
                    break;

                case "CONTENT_SEND_FAILED":
                    HandleContentShareMessage(ContentShareEventType.SendingFailed, message.Data);
                    break;

                case "CONTENT_SEND_UPDATED":
                    HandleContentShareMessage(ContentShareEventType.SendingUpdated, message.Data);
                    break;

                case "CONTENT_SEND_PAUSED":
                    HandleContentShareMessage(ContentShareEventType.SendingPaused, message.Data);
                    break;

                case "CONTENT_SEND_RESUMED":
                    HandleContentShareMessage(ContentShareEventType.SendingResumed, message.Data);
                    break;

                case "CONTENT_SEND_STARTED":
                    HandleContentShareMessage(ContentShareEventType.SendingStarted, message.Data);
                    break;

                case "CONTENT_SEND_STOPPED":
                    HandleContentShareMessage(ContentShareEventType.SendingStopped, message.Data);
                    break;

                case "CONTENT_SEND_HIJACKED":
                    HandleContentShareMessage(ContentShareEventType.SendingHijacked, message.Data);
                    break;

                case "COLLABORATION_TOKEN_EVENT":
                    HandleCollaborationTokenEvent(message.Data);
                    break;

                case "COLLABORATION_TOKEN_REVOKE_COMPLETED":
                    HandleCollaborationTokenRevokeCompleted();
                    break;

                case "CONTENT_AUDIO_SHARE_EVENT":
                    HandleAudioContentShareEvent(message.Data);
                    break;

                // Lost and recovered flow events share two handlers, with the media kind carried
                // in the MediaFlowEventType value.
                case "MEDIA_FLOW_AUDIO_LOST":
                    HandleMediaLostEvent(MediaFlowEventType.AudioLost);
                    break;

                case "MEDIA_FLOW_AUDIO_RECOVERED":
                    HandleMediaRecoveredEvent(MediaFlowEventType.AudioRecovered);
                    break;

                case "MEDIA_FLOW_VIDEO_LOST":
                    HandleMediaLostEvent(MediaFlowEventType.VideoLost);
                    break;

                case "MEDIA_FLOW_VIDEO_RECOVERED":
                    HandleMediaRecoveredEvent(MediaFlowEventType.VideoRecovered);
                    break;

                case "MEDIA_FLOW_CONTENT_LOST":
                    HandleMediaLostEvent(MediaFlowEventType.ContentLost);
                    break;

                case "MEDIA_FLOW_CONTENT_RECOVERED":
                    HandleMediaRecoveredEvent(MediaFlowEventType.ContentRecovered);
                    break;

                case "MEDIA_DEVICE_ATTACHED":
                    HandleMediaDeviceAttachedEvent(message.Data);
                    break;

                case "MEDIA_DEVICE_ERROR":
                    HandleMediaDeviceErrorEvent(message.Data);
                    break;

                // This payload is an enum member name, not JSON.
                case "DCP_CONNECTION_STATUS_CHANGED":
                    HandleDCPConnectionStatusChangeMessage(message.Data);
                    break;

                case "VIDEO_RESOURCES_LIMITED":
                    HandleVideoResourcesLimited(message.Data);
                    break;

                case "VIDEO_SHARE_SESSION_EVENT":
                    HandleVideoShareSessionEvent(message.Data);
                    break;

                case "VIDEO_QUALITY_INDEX_CHANGED":
                    HandleVideoQualityIndexChanged(message.Data);
                    break;

                case "VIDEO_EFFECTS_EVENT":
                    HandleVideoEffectsEvent(message.Data);
                    break;

                case "ANALYTICS_DATA":
                    HandleAnalyticsData(message.Data);
                    break;

                case "AUDIO_CONFERENCE_EVENT":
                    HandleAudioConferenceEvent(message.Data);
                    break;

                case "PHOTO_CAPTURE_TO_FILE_COMPLETED_EVENT":
                    HandlePhotoCaptureToFileCompletedEvent(message.Data);
                    break;

                // Unrecognized names are logged as errors and no event is raised.
                default:
                    HandleUnknownMessage(message);
                    break;
            }
        }

        /// <summary>
        /// Handle initialized message
        /// </summary>
        /// <param name="jsonData"></param>
        private void HandleInitializedMessage(string jsonData)
        {
            // Declared outside the try so the finally block can read whatever was parsed, or null.
            MediaClientInitializedEventArgs initArgs = null;

            try
            {
                // parse event data
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    // Deserialization can return null, for instance for the JSON literal null; the
                    // check below treats that like missing data.
                    initArgs = JsonConvert.DeserializeObject<MediaClientInitializedEventArgs>(jsonData);
                }

                // check parse result
                if (initArgs == null)
                {
                    Logger.Warn("No media client initialized event data received from native layer.");
                }
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Failed to handle media client initialized event - {0}", e));
            }
            finally
            {
                // The initialized event is raised in every case, with Result.SuccessfulResult even
                // when the data is missing, unparsable or deserializes to null. Only the
                // capabilities come from the payload, and a new MediaClientCapabilities stands in
                // when none were parsed.
                var connectedEventArgs = new MediaClientInitializedEventArgs(Result.SuccessfulResult) { MediaClientCapabilities = initArgs?.MediaClientCapabilities ?? new MediaClientCapabilities() };
                RaiseInitializedEvent(connectedEventArgs, true);
            }
        }

        /// <summary>
        /// Handle capturer message
        /// </summary>
        /// <param name="jsonData"></param>
        private void HandleCaptureMessage(string jsonData)
        {
            VideoCaptureInfo info = null;
            try
            {
                // parse event data
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    info = JsonConvert.DeserializeObject<VideoCaptureInfo>(jsonData);
                }

                // check parse result
                if (info == null)
                {
                    Logger.Error("Failed to handle capture event - Invalid event data.");
                }
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Failed to handle capture event - {0}", e));
            }
            finally
            {
                // A missing or unparsable payload still produces a capture event rather than being
                // dropped, reported as Stopped with an InternalError.
                if (info == null)
                {
                    info = new VideoCaptureInfo
                    {
                        CaptureState = VideoCaptureState.Stopped,
                        CaptureError = VideoCaptureError.InternalError
                    };
                }

                RaiseCaptureEvent(new VideoCaptureEventArgs(info));
            }
        }

        /// <summary>
        /// Handle remote audio message
        /// </summary>
        /// <param name="enable"></param>
        private void HandleRemoteAudioMessage(bool enable)
        {
            // Each of these small handlers wraps the flag chosen by the dispatcher in its event
            // args; no payload is read.
            RaiseRemoteAudioEvent(new RemoteAudioEventArgs(enable), true);
        }

        /// <summary>
        /// Handle remote video message
        /// </summary>
        /// <param name="show"></param>
        private void HandleRemoteVideoMessage(bool show)
        {
            RaiseRemoteVideoEvent(new RemoteVideoEventArgs(show), true);
        }

        /// <summary>
        /// Handle content stream message
        /// </summary>
        /// <param name="enable"></param>
        private void HandleContentStreamMessage(bool enable)
        {
            RaiseContentStreamEvent(new ContentStreamEventArgs(enable), true);
        }

        /// <summary>
        /// Handle connected message
        /// </summary>
        private void HandleConnectedMessage()
        {
            Logger.Debug("HandleConnectedMessage");
            // No payload is read; the connected event carries default-constructed args.
            RaiseConnectedEvent(new MediaSessionConnectedEventArgs(), true);
        }

        /// <summary>
        /// Handle disconnect message
        /// </summary>
        private void HandleDisconnectMessage()
        {
            Logger.Debug("HandleDisconnectMessage");
            // An orderly disconnect and an unexpected one raise the same event with a successful
            // result. Only MediaSessionDisconnectInfo.Reason tells them apart: Normal here,
            // Unexpected in the next handler.
            RaiseDisconnectedEvent(new MediaSessionDisconnectedEventArgs(Result.SuccessfulResult,
                                                                         new MediaSessionDisconnectInfo { Reason = MediaDisconnectReason.Normal }), true);
        }

        /// <summary>
        /// Handle disconnect unexpected message
        /// </summary>
        private void HandleDisconnectUnexpectedMessage()
        {
            Logger.Debug("HandleDisconnectUnexpectedMessage");
            RaiseDisconnectedEvent(new MediaSessionDisconnectedEventArgs(Result.SuccessfulResult,
                                                                         new MediaSessionDisconnectInfo { Reason = MediaDisconnectReason.Unexpected }), true);
        }

        /// <summary>
        /// Handle local audio message
        /// </summary>
        /// <param name="isMuted"></param>
        private void HandleLocalAudioMessage(bool isMuted)
        {
            // isMuted comes straight from the dispatcher: true for LOCAL_AUDIO_MUTED, false for
            // LOCAL_AUDIO_UNMUTED.
            RaiseLocalAudioEvent(new LocalAudioEventArgs { IsMuted = isMuted }, true);
        }

        /// <summary>
        /// Handle local video message
        /// </summary>
        /// <param name="muted"></param>
        private void HandleLocalVideoMessage(bool muted)
        {
            // Unlike the local audio handler, this raise call passes only the args.
            RaiseLocalVideoEvent(new LocalVideoEventArgs { IsMuted = muted });
        }

        /// <summary>
        /// Handle content share message
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="messageData"></param>
        private void HandleContentShareMessage(ContentShareEventType eventType, string messageData)
        {
            // Both states are nullable because a failed send has no known previous state; every
            // other branch sets both.
            ContentShareState? oldState;
            ContentShareState? newState;
            ContentShareParticipantInfo participant = null;

            switch (eventType)
            {
                // None produces no event at all; the dispatcher never passes it.
                case ContentShareEventType.None:
                    return;
                case ContentShareEventType.ReceivingStarted:
                    oldState = ContentShareState.None;
                    newState = ContentShareState.Receiving;
                    // Only this case reads messageData, taking the whole string as the presenter's
                    // participant id. For example, data "p42" yields OldState None, NewState
                    // Receiving and a Presenter participant with id "p42". Every other case leaves
                    // Participant null.
                    participant = new ContentShareParticipantInfo { ParticipantType = ContentShareParticipantType.Presenter, ParticipantId = messageData };
                    break;
                case ContentShareEventType.ReceivingStopped:
                    oldState = ContentShareState.Receiving;
                    newState = ContentShareState.None;
                    break;
                case ContentShareEventType.SendingStarted:
                    oldState = ContentShareState.None;
                    newState = ContentShareState.Sending;
                    break;
                case ContentShareEventType.SendingStopped:
                    oldState = ContentShareState.Sending;
                    newState = ContentShareState.None;
                    break;
                // A hijacked send maps to the same Sending-to-None transition as a normal stop;
                // listeners tell the two apart by EventType.
                case ContentShareEventType.SendingHijacked:
                    oldState = ContentShareState.Sending;
                    newState = ContentShareState.None;
                    break;
                // Updated is a self-transition from Sending to Sending, so listeners get a share
                // event even though the state did not change.
                case ContentShareEventType.SendingUpdated:
                    oldState = ContentShareState.Sending;
                    newState = ContentShareState.Sending;
                    break;
                case ContentShareEventType.SendingFailed:
                    //There is no proper state here
                    oldState = null;
                    newState = ContentShareState.Failed;
                    break;
                case ContentShareEventType.SendingPaused:
                    //There is no such state on Universal Media Client level
                    oldState = ContentShareState.Sending;
                    newState = ContentShareState.SendingPaused;
                    break;
                case ContentShareEventType.SendingResumed:
                    //There is no such state on Universal Media Client level
                    oldState = ContentShareState.SendingPaused;
                    newState = ContentShareState.Sending;
                    break;
                default:
                    // Reached only for ContentShareEventType values not listed above. This handler
                    // has no try block, so the exception propagates out of HandleMediaEvent.
                    throw new ArgumentOutOfRangeException("eventType", "Failed to handle content share message");
            }

            // The raw eventType travels alongside the derived states, so transitions with the same
            // pair remain distinguishable.
            RaiseContentShareEvent(new ContentShareEventArgs { EventType = eventType, NewState = newState, OldState = oldState, Participant = participant }, true
                                );
        }

        /// <summary>
        /// Handle audio content share event
        /// </summary>
        /// <param name="jsonData"></param>
        private void HandleAudioContentShareEvent(string jsonData)
        {
            AudioContentShareEventArgs args = null;

            try
            {
                // The raw payload is logged at info level before parsing.
                Logger.Info("Received audio content share event - [" + jsonData + "] ");

                // parse event data
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    args = JsonConvert.DeserializeObject<AudioContentShareEventArgs>(jsonData);
                }

                // check parse result
                if (args == null)
                {
                    Logger.Error("Failed to handle audio content share event - Invalid event data.");
                }
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Failed to handle audio content share event - {0}", e));
            }
            finally
            {
                if (args == null)
                {
                    // When parsing failed or produced null, listeners still receive an event,
                    // marked Failed with an Internal error code.
                    args = CreateInternalErrorAudioContentShareEventArgs();
                }

                RaiseAudioContentShareEvent(args, true);
            }
        }

        /// <summary>
        /// Handle collaboration token event
        /// </summary>
        /// <param name="jsonData"></param>
        private void HandleCollaborationTokenEvent(string jsonData)
        {
            CollaborationTokenEventArgs args = null;

            try
            {
                // Only a fixed message is logged here. Unlike the other JSON handlers, this one
                // does not write the payload itself to the log.
                Logger.Info("Received collaboration token event.");

                // parse event data
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    args = JsonConvert.DeserializeObject<CollaborationTokenEventArgs>(jsonData);
                }

                // check parse result
                if (args == null)
                {
                    Logger.Error("Failed to handle collaboration token event - Invalid event data.");
                }
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Failed to handle collaboration token event - {0}", e));
            }
            finally
            {
                // There is no fallback here: a missing or bad payload raises nothing and only
                // leaves an error in the log.
                if (args != null)
                {
                    RaiseCollaborationTokenEvent(args, false);
                }
            }
        }

        /// <summary>
        /// Handle collaboration token revoke completed event
        /// </summary>
        private void HandleCollaborationTokenRevokeCompleted()
        {
            Logger.Info("Received collaboration token revoke completed event...");
            // No payload is read; the args are default-constructed.
            RaiseCollaborationTokenRevokeCompletedEvent(new CollaborationTokenRevokeCompletedEventArgs(), true);
        }

        /// <summary>
        /// Handle media lost event
        /// </summary>
        /// <param name="eventType"></param>
        private void HandleMediaLostEvent(MediaFlowEventType eventType)
        {
            // The MediaFlowEventType chosen by the dispatcher, for example VideoLost for
            // MEDIA_FLOW_VIDEO_LOST, is the only data carried.
            RaiseMediaLostEvent(new MediaLostEventArgs { EventType = eventType }, true);
        }

        /// <summary>
        /// Handle media recovered event
        /// </summary>
        /// <param name="eventType"></param>
        private void HandleMediaRecoveredEvent(MediaFlowEventType eventType)
        {
            // Recovered events mirror lost events, with one MediaFlowEventType per media kind.
            RaiseMediaRecoveredEvent(new MediaRecoveredEventArgs { EventType = eventType }, true);
        }

        /// <summary>
        /// Handle media device attached event
        /// </summary>
        /// <param name="jsonData"></param>
        private void HandleMediaDeviceAttachedEvent(string jsonData)
        {
            MediaDeviceAttachedEventArgs args = null;

            try
            {
                Logger.Info("Received media device attached event - [" + jsonData + "] ");

                // parse event data
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    args = JsonConvert.DeserializeObject<MediaDeviceAttachedEventArgs>(jsonData);
                }

                // check parse result
                if (args == null)
                {
                    Logger.Error("Failed to handle media device attached event - Invalid event data.");
                }
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Failed to handle media device attached event - {0}", e));
            }
            finally
            {
                if (args == null)
                {
                    // Listeners still get an attached event when parsing fails, built from the
                    // fallback factory at the end of the class.
                    args = CreateInternalErrorMediaDeviceAttachedEventArgs();
                }

                RaiseMediaDeviceAttachedEvent(args, false);
            }
        }

        /// <summary>
        /// Handle media device error event
        /// </summary>
        /// <param name="jsonData"></param>
        private void HandleMediaDeviceErrorEvent(string jsonData)
        {
            MediaDeviceErrorEventArgs args = null;

            try
            {
                Logger.Info("Received media device error event - [" + jsonData + "] ");

                // parse event data
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    args = JsonConvert.DeserializeObject<MediaDeviceErrorEventArgs>(jsonData);
                }

                // check parse result
                if (args == null)
                {
                    Logger.Error("Failed to handle media device error event - Received invalid event data.");
                }
            }
            catch (Exception e)
            {
                // The catch already assigns the fallback, so the null check in finally only
                // applies when the payload was blank or deserialized to null. Either way, a device
                // error event is always raised.
                args = CreateInternalErrorMediaDeviceErrorEventArgs();
                Logger.Error(string.Format("Failed to handle media device error event - {0}", e));
            }
            finally
            {
                if (args == null)
                {
                    args = CreateInternalErrorMediaDeviceErrorEventArgs();
                }

                RaiseMediaDeviceErrorEvent(args, false);
            }
        }

        /// <summary>
        /// Handle dcp connection status change message
        /// </summary>
        /// <param name="data"></param>
        private void HandleDCPConnectionStatusChangeMessage(string data)
        {
            // The payload is an enum member name, not JSON, and the TryParse result is ignored. On
            // failure, connectivityStatus keeps the enum's default (zero) value, and that value is
            // still raised. This overload is case-sensitive, and a numeric string such as "2" is
            // accepted as the underlying value.
            Enum.TryParse(data, out DCPConnectionStatus connectivityStatus);
            var eventArgs = new DCPConnectionStatusEventArgs { ConnectionStatus = connectivityStatus };
            RaiseDCPConnectionStatusEvent(eventArgs, false);
        }

        /// <summary>
        /// Handle unknown message
        /// </summary>
        /// <param name="message"></param>
        private void HandleUnknownMessage(MediaEvent message)
        {
            // A null event returns silently; otherwise the unmatched name is logged as an error
            // and nothing is raised.
            if (message == null)
            {
                return;
            }

            Logger.Error("Message " + message.Message + " was not handled...");
        }

        /// <summary>
        /// Handle video resources limited
        /// </summary>
        /// <param name="reason"></param>
        private void HandleVideoResourcesLimited(string reason)
        {
            Logger.Info("Received: VIDEO_RESOURCE_LIMITED");
            // The payload is a decimal integer. When parsing fails, limitedReason stays 0, and
            // after the error log the event is still raised. For example, "3" raises reason 3, and
            // "abc" raises reason 0. The cast keeps values that have no named enum member as they
            // are.
            var success = int.TryParse(reason, out var limitedReason);
            if (!success)
            {
                Logger.Error("Event: VIDEO_RESOURCE_LIMITED contains incorrect reason [" + reason + "]");
            }
            var args = new VideoResourcesLimitedEventArgs { LimitReason = (VideoResourcesLimitedReason)limitedReason };
            RaiseVideoResourcesLimitedEvent(args);
        }

        /// <summary>
        /// Handle analytics data
        /// </summary>
        /// <param name="data"></param>
        private void HandleAnalyticsData(string data)
        {
            Logger.Info("Received: ANALYTICS_DATA");
            // The data string is forwarded unparsed and may be null or empty; no validation or
            // fallback applies.
            var args = new AnalyticsDataEventArgs { Data = data };
            RaiseAnalyticsDataEvent(args);
        }

        /// <summary>
        /// Handle audio conference event
        /// </summary>
        /// <param name="data"></param>
        private void HandleAudioConferenceEvent(string data)
        {
            Logger.Info("Received: AUDIO_CONFERENCE_EVENT");
            // As with analytics data, the payload is passed through as a raw string.
            var args = new AudioConferenceEventArgs { Data = data };
            RaiseAudioConferenceEvent(args);
        }

        /// <summary>
        /// Handle video quality index changed event
        /// </summary>
        /// <param name="jsonData"></param>
        private void HandleVideoQualityIndexChanged(string jsonData)
        {
            VideoQualityIndexChangedEventArgs args = null;

            try
            {
                Logger.Info("Received video quality index changed event - [" + jsonData + "] ");

                // parse event data
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    args = JsonConvert.DeserializeObject<VideoQualityIndexChangedEventArgs>(jsonData);
                }

                // check parse result
                if (args == null)
                {
                    Logger.Error("Failed to handle video quality index changed event - Received invalid event data.");
                }
            }
            catch (Exception e)
            {
                // This follows the device error handler: the catch sets the fallback args (index
                // None, reason None), and the finally covers blank input and a null result, so a
                // quality event is always raised.
                args = CreateInternalErrorVideoQualityIndexChanged();
                Logger.Error(string.Format("Failed to handle video quality index changed event - {0}", e));
            }
            finally
            {
                if (args == null)
                {
                    args = CreateInternalErrorVideoQualityIndexChanged();
                }

                RaiseVideoQualityIndexChangedEvent(args);
            }
        }

        /// <summary>
        /// Handle photo capture to file completed event
        /// </summary>
        /// <param name="jsonData"></param>
        private void HandlePhotoCaptureToFileCompletedEvent(string jsonData)
        {
            PhotoCaptureToFileCompletedEventArgs args = null;
            try
            {
                // Logged at trace level, below the info level the other JSON handlers use for
                // their payloads.
                Logger.Trace("Received camera photo camera to file completed event - [" + jsonData + "] ");

                // parse event data
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    args = JsonConvert.DeserializeObject<PhotoCaptureToFileCompletedEventArgs>(jsonData);
                }

                // check parse result
                if (args == null)
                {
                    Logger.Error("Failed to handle camera photo camera to file completed event - Received invalid event data.");
                }
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Failed to handle camera photo camera to file completed event - {0}", e));
            }
            finally
            {
                // No fallback payload is used; the event is raised only when deserialization
                // produced an object.
                if (args != null)
                {
                    RaisePhotoCaptureToFileCompletedEvent(args);
                }
            }
        }

        /// <summary>
        /// Handle video effects event
        /// </summary>
        /// <param name="jsonData"></param>
        private void HandleVideoEffectsEvent(string jsonData)
        {
            VideoEffectsEventArgs args = null;

            try
            {
                Logger.Info("Received video effects event - [" + jsonData + "] ");

                // parse event data
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    args = JsonConvert.DeserializeObject<VideoEffectsEventArgs>(jsonData);
                }

                // check parse result
                if (args == null)
                {
                    Logger.Error("Failed to handle video effects event - Received invalid event data.");
                }
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Failed to handle video effects event - {0}", e));
            }
            finally
            {
                // As with photo capture, nothing is raised when parsing fails or yields null.
                if (args != null)
                {
                    RaiseVideoEffectsEvent(args);
                }
            }
        }

        /// <summary>
        /// Handle video sharing event
        /// </summary>
        /// <param name="data"></param>
        private void HandleVideoShareSessionEvent(string data)
        {
            JObject jsonObject;
            // The whole payload is logged at info level before it is parsed.
            Logger.Info("VSS Callback: " + data);

            // This parse sits outside the try block below. Null, empty or malformed data is
            // logged and the event is ignored.
            try
            {
                jsonObject = JObject.Parse(data);
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Failed to parse video sharing event data. {0}", e));
                return;
            }
            // The payload must be a JSON object with an "action" property; a missing property logs
            // an error and stops here. For example,
            // {"action":"play","position":12.5,"caller":"c1","callguid":"g1"} routes to
            // HandlePlayEvent.
            var token = jsonObject["action"];
            if (token == null)
            {
                Logger.Error("Action is not suported, ignore it.");
                return;
            }

            // ToString on a string token gives its text without quotes, so "play" matches its case
            // below. A non-string action, such as a number or object, gives its JSON text and
            // falls to the default branch.
            var action = token.ToString();
            try
            {
                // Each action handler reads its keys directly, so a missing key makes it throw.
                // The catch below then logs the failure with the action name, and no event is
                // raised.
                switch (action)
                {
                    case "open":
                        HandleOpenEvent(jsonObject);
                        break;
                    case "play":
                        HandlePlayEvent(jsonObject);
                        break;
                    case "pause":
                        HandlePauseEvent(jsonObject);
                        break;
                    case "close":
                        HandleCloseEvent(jsonObject);
                        break;
                    default:
                        Logger.Warn("Received unknown action [" + action + "]");
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Failed to handle video sharing event[{0}]. {1}", action, e));
            }
        }

        /// <summary>
        /// handle open event
        /// </summary>
        /// <param name="jsonObject"></param>
        private void HandleOpenEvent(JObject jsonObject)
        {
            if (jsonObject == null)
            {
                return;
            }

            // The "desc" property is turned back into JSON text and deserialized into the args.
            // Then callguid and caller from the outer object are set on top, replacing whatever
            // desc supplied for those two properties.
            var args = JsonConvert.DeserializeObject<VideoShareSessionOpenEventArgs>(jsonObject["desc"].ToString());
            args.CallGuid = jsonObject["callguid"].Value<string>();
            args.Caller = jsonObject["caller"].Value<string>();
            RaiseVideoShareSessionOpenEvent(args);
        }

        /// <summary>
        /// handle play event
        /// </summary>
        /// <param name="jsonObject"></param>
        private void HandlePlayEvent(JObject jsonObject)
        {
            if (jsonObject == null)
            {
                return;
            }

            // position is read as a double; for example, 12.5 gives Position 12.5. Play and pause
            // fill the same three fields and differ only in the event raised.
            VideoShareSessionPlayEventArgs args = new VideoShareSessionPlayEventArgs
            {
                Position = jsonObject["position"].Value<double>(),
                Caller = jsonObject["caller"].Value<string>(),
                CallGuid = jsonObject["callguid"].Value<string>()
            };
            RaiseVideoShareSessionPlayEvent(args);
        }

        /// <summary>
        /// handle pause event
        /// </summary>
        /// <param name="jsonObject"></param>
        private void HandlePauseEvent(JObject jsonObject)
        {
            if (jsonObject == null)
            {
                return;
            }

            VideoShareSessionPauseEventArgs args = new VideoShareSessionPauseEventArgs
            {
                Position = jsonObject["position"].Value<double>(),
                Caller = jsonObject["caller"].Value<string>(),
                CallGuid = jsonObject["callguid"].Value<string>()
            };
            RaiseVideoShareSessionPauseEvent(args);
        }

        /// <summary>
        /// handle close event
        /// </summary>
        /// <param name="jsonObject"></param>
        private void HandleCloseEvent(JObject jsonObject)
        {
            if (jsonObject == null)
            {
                return;
            }

            // Close carries no position, only caller and callguid.
            VideoShareSessionCloseEventArgs args = new VideoShareSessionCloseEventArgs
            {
                Caller = jsonObject["caller"].Value<string>(),
                CallGuid = jsonObject["callguid"].Value<string>()
            };
            RaiseVideoShareSessionCloseEvent(args);
        }

        #endregion

        #region Media Degradation Methods

        /// <summary>
        /// Register native media degradation event listener
        /// </summary>
        private void RegisterMediaDegradationListener()
        {
            // Same contract as RegisterMediaEventListener: a false return becomes
            // MediaFacadeMethodException thrown out of OnSubscribe.
            if (MediaClientAPI.RegisterMediaDegradationListener(Handle.Handle, mediaDegradationCallback) == false)
            {
                throw new MediaFacadeMethodException("RegisterMediaDegradationListener", "Native media client method RegisterMediaDegradationListener has failed!");
            }

            Logger.Trace("The native media degradation event callback has been registered.");
        }

        /// <summary>
        /// Unregister native media degradation event listener
        /// </summary>
        private void UnregisterMediaDegradationListener()
        {
            try
            {
                // Mirrors UnregisterMediaEventListener: the native call is skipped when the
                // wrapper is null or not IsValid, failures are logged rather than thrown, and the
                // finally trace is written every time.
                if (Handle != null && Handle.IsValid)
                {
                    MediaClientAPI.UnregisterMediaDegradationListener(Handle.Handle);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Failed to unsubscribe the native media degradation event callback - {0}", ex));
            }
            finally
            {
                Logger.Trace("The native media degradation event callback has been unregistered.");
            }
        }

        /// <summary>
        /// On media degradation event, middle man between native media degradation event listener and source event listeners
        /// </summary>
        /// <param name="jsonData"></param>
        private void OnMediaDegradationEvent(string jsonData)
        {
            // check disposed / subscription
            if (CanRaiseEvent() == false)
            {
                // log error
                Logger.Warn("Media degradation event has been ignored because object is either disposed or has been unsubscribed.");
                // This path is gated by CanRaiseEvent alone, before any parsing.
                return;
            }

            HandleMediaDegradationEvent(jsonData);
        }

        /// <summary>
        /// Handle media degradation event
        /// </summary>
        /// <param name="jsonData">media degradation event</param>
        private void HandleMediaDegradationEvent(string jsonData)
        {
            // Blank data is rejected here before parsing, which also covers the IsNullOrEmpty
            // check inside ParseMediaDegradationData.
            if (string.IsNullOrWhiteSpace(jsonData))
            {
                // log warn
                Logger.Warn("Media degradation event has been ignored because there is no event data.");
                return;
            }

            // parse event data
            var degradationData = ParseMediaDegradationData(jsonData);
            // Null means the data was not a JSON object or failed to parse. An empty object "{}"
            // gives an empty set, which is not null and is still raised.
            if (degradationData == null)
            {
                // log warn
                Logger.Warn("Media degradation event has been ignored because it has invalid data.");
                return;
            }

            var eventArgs = new MediaDegradationEventArgs(degradationData);
            RaiseMediaDegradationEvent(eventArgs, true);
        }

        /// <summary>
        /// Parse media degradation data
        /// </summary>
        /// <param name="jsonData"></param>
        /// <returns>parsed set, null if the data is missing or invalid</returns>
        private static MediaDegradationSet ParseMediaDegradationData(string jsonData)
        {
            // check json data
            if (string.IsNullOrEmpty(jsonData))
            {
                return null;
            }

            try
            {
                // parse json
                var rootObject = JObject.Parse(jsonData);
                if (rootObject != null)
                {
                    var result = new MediaDegradationSet();

                    // parse items
                    foreach (var kvp in rootObject)
                    {
                        // Only the property names of the top-level object are kept; their values
                        // are ignored. For {"cpu":true,"network":{"level":2}} the set holds "cpu"
                        // and "network".
                        result.Add(kvp.Key);
                    }

                    return result;
                }
            }
            catch (Exception)
            {
            }

            // Any parse exception, including one for valid JSON that is not an object such as an
            // array, is swallowed and reported as null, leaving the caller to log a warning.
            return null;
        }

        #endregion //Media Degradation Methods

        #region Error event args

        /// <summary>
        /// Create internal error <see cref="AudioContentShareEventArgs"/>
        /// </summary>
        /// <returns></returns>
        private static AudioContentShareEventArgs CreateInternalErrorAudioContentShareEventArgs()
        {
            // Fallback for audio content share: event type Failed with an Internal error code.
            return new AudioContentShareEventArgs
            {
                EventType = AudioContentShareEventType.Failed,
                ErrorCode = AudioContentShareErrorType.Internal
            };
        }

        /// <summary>
        /// Create internal error <see cref="MediaDeviceAttachedEventArgs"/>
        /// </summary>
        /// <returns></returns>
        private static MediaDeviceAttachedEventArgs CreateInternalErrorMediaDeviceAttachedEventArgs()
        {
            // Placeholder for an attach payload that could not be used: no device type, empty
            // strings rather than null for id and name, attach result Failed and error Internal.
            return new MediaDeviceAttachedEventArgs
            {
                DeviceType = MediaDeviceType.None,
                DeviceId = string.Empty,
                DeviceName = string.Empty,
                DeviceAttachResult = MediaDeviceAttachResultType.Failed,
                DeviceAttachError = MediaDeviceErrorType.Internal
            };
        }

        /// <summary>
        /// Create internal error <see cref="MediaDeviceErrorEventArgs"/>
        /// </summary>
        /// <returns></returns>
        private static MediaDeviceErrorEventArgs CreateInternalErrorMediaDeviceErrorEventArgs()
        {
            // Same placeholder device fields as the attach fallback, with DeviceError Internal and
            // no attach result.
            return new MediaDeviceErrorEventArgs
            {
                DeviceType = MediaDeviceType.None,
                DeviceId = string.Empty,
                DeviceName = string.Empty,
                DeviceError = MediaDeviceErrorType.Internal
            };
        }

        /// <summary>
        /// Create internal error <see cref="VideoQualityIndexChangedEventArgs"/>
        /// </summary>
        /// <returns></returns>
        private static VideoQualityIndexChangedEventArgs CreateInternalErrorVideoQualityIndexChanged()
        {
            // Index and reason are both None; listeners receive this when a quality change payload
            // cannot be used.
            return new VideoQualityIndexChangedEventArgs(VideoQualityIndex.None, VideoQualityIndexUpdateReason.None);
        }

        #endregion
    }
}
