/*
 * Wraps a single remote desktop control session handle of the media facade. Each public operation
 * runs on a thread-pool task, gets the handle through GetHandle, calls the matching facade method,
 * and then records the local role, the other party's guid and State. GetHandle creates the session
 * the first time any operation needs it and registers OnRdcEvent as the engine callback.
 * OnRdcEvent moves State to SessionActive or Idle and raises SessionUpdated with the message data
 * parsed as JSON. Dispose deinitializes the session only if a handle was created and the facade is
 * not closed.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The remote desktop control (RDC) manager: one RDC session of the media facade, opened on
    /// the first request or grant; the engine's RDC messages surface as SessionUpdated.
    /// </summary>
    internal sealed class RdcManager : MediaFacadeHost, IRdcManager
    {
        /// <summary>
        /// Zero means no engine session exists yet. GetHandle fills this in on first use, and
        /// Dispose sets it back to zero after deinitializing.
        /// </summary>
        private nint handle;

        public event EventHandler<RdcEventArgs> SessionUpdated;

        public RdcManager(IMediaFacade mediaFacade) : base(mediaFacade)
        {
            State = RdcSessionState.Idle;
        }

        public RdcSessionState State { get; private set; }

        /// <summary>
        /// Set to true by RequestAsync and to false by GrantStatusAsync and by a release, so it
        /// tells which guid ReleaseAsync() targets.
        /// </summary>
        public bool IsController { get; private set; }

        public string ControllerGuid { get; private set; }

        public string ControlleeGuid { get; private set; }

        public IInteractionSink GetSession() => null;

        /// <summary>
        /// Releases the other party. As controller that is the controllee guid stored by
        /// RequestAsync; otherwise it is the controller guid stored by GrantStatusAsync.
        /// </summary>
        public Task ReleaseAsync() => ReleaseAsync(IsController ? ControlleeGuid : ControllerGuid);

        public Task ReleaseAsync(string guid)
        {
            return Task.Run(() =>
            {
                // State is Releasing only while the facade call runs. Afterwards the role and both
                // guids are cleared and State returns to Idle.
                State = RdcSessionState.Releasing;
                MediaFacade.RdcRelease(GetHandle(), guid);
                IsController = false;
                ControllerGuid = ControlleeGuid = null;
                State = RdcSessionState.Idle;
            });
        }

        public Task RequestAsync(RdcRequestSettings settings)
        {
            return Task.Run(() =>
            {
                // The facade call comes first, so the role, the guid and Requested are recorded
                // only after it returns without throwing.
                MediaFacade.RdcRequest(GetHandle(), settings);
                IsController = true;
                // A null settings object leaves ControlleeGuid null through the null-conditional.
                ControlleeGuid = settings?.Guid;
                State = RdcSessionState.Requested;
            });
        }

        public Task GrantStatusAsync(RdcGrantSettings settings)
        {
            return Task.Run(() =>
            {
                MediaFacade.RdcGrantStatus(GetHandle(), settings);
                IsController = false;
                ControllerGuid = settings?.Guid;
                // For example, status Granted gives SessionActive, while any other status, or null
                // settings, gives Idle.
                State = settings?.Status == ControlGrantStatusType.Granted ? RdcSessionState.SessionActive : RdcSessionState.Idle;
            });
        }

        public Task SendCollaborationEvents(Collection<CollaborationObject> collaborationObjects)
        {
            return Task.Run(() => MediaFacade.SendCollaborationEvents(GetHandle(), collaborationObjects));
        }

        public void SendUploadStatusAsync(ClipboardUploadStatus uploadStatus)
        {
            throw new NotSupportedException("The media facade has no clipboard upload status call");
        }

        public Task EnableMouseCoordinatesConvertion(CoordinateConvertionParameters convertionParams)
        {
            return Task.Run(() => MediaFacade.RdcEnableMouseCoordinatesConvertion(GetHandle(), convertionParams));
        }

        protected override void Dispose(bool disposing)
        {
            // The comparison with false is also false when MediaFacade is null, so a missing
            // facade skips the deinitialize call.
            if (!CheckDisposed() && handle != 0 && MediaFacade?.IsClosed == false)
            {
                MediaFacade.DeinitializeRdcSession(handle);
                // Setting the handle back to zero means a second Dispose fails the handle check
                // and does not deinitialize again.
                handle = 0;
            }

            base.Dispose(disposing);
        }

        private nint GetHandle()
        {
            AssertDisposed();
            AssertMediaFacade();
            if (handle == 0)
            {
                // On the first call State reads Initializing while the engine session is created,
                // then Idle. A first RequestAsync therefore goes Initializing, Idle, Requested.
                State = RdcSessionState.Initializing;
                handle = MediaFacade.InitializeRdcSession(OnRdcEvent);
                State = RdcSessionState.Idle;
            }

            return handle;
        }

        private void OnRdcEvent(int messageType, string data)
        {
            // The cast does no range check, so a number outside MessageType's named values is
            // passed on to subscribers unchanged.
            var type = (MessageType)messageType;
            // StatusGranted or Indication activates the session, and Released or RequestTimeout
            // returns it to Idle. Any other type leaves State unchanged but still raises the
            // event.
            if (type == MessageType.StatusGranted || type == MessageType.Indication)
            {
                State = RdcSessionState.SessionActive;
            }
            else if (type == MessageType.Released || type == MessageType.RequestTimeout)
            {
                State = RdcSessionState.Idle;
            }

            // Null or whitespace data gives a null payload. Other text goes through JObject.Parse,
            // which throws if the text is not a JSON object, and the event is then not raised.
            SessionUpdated?.Invoke(this, new RdcEventArgs(type, string.IsNullOrWhiteSpace(data) ? null : JObject.Parse(data)));
        }
    }
}
