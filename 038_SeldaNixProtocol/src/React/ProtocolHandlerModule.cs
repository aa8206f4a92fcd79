/*
 * Bridges a protocol handler manager to JavaScript in two ways. It subscribes to the manager's
 * five protocol events and forwards each as a named device event, with the context serialized
 * through JObject.FromObject. Its promise methods return the latest stored context for each
 * request kind. Events that arrive while the module is not started are queued under objectLocker
 * and replayed on resume, spaced 200 ms apart, on a background task. On resume it attaches
 * handlers and then flushes the queue; on suspend it drops the queue, detaches handlers and resets
 * the manager; destroy detaches handlers and releases the manager.
 */
namespace SeldaNix.Protocol.React
{
    #region Using directives

    using System;
    using SeldaNix.Logging;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.Protocol.DTOs;
    using SeldaNix.Protocol.Events;
    using SeldaNix.Protocol.Interfaces;
    using SeldaNix.Protocol.Managers;
    using SeldaNix.ReactExtensions.Abstract;
    using Newtonsoft.Json.Linq;
    using ReactNative.Bridge;
    using ReactNative.Modules.Core;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using SeldaNix.Protocol.Extensions;
    #endregion

    /// <summary>
    /// Protocol handler react module
    /// </summary>
    public sealed class ProtocolHandlerModule : ReactNativeModuleEx, IProtocolHandlerModule
    {
        #region Props

        /// <summary>
        /// The setter goes through SetProtocolManager, which rejects null and refuses any swap once
        /// the module is initialized or destroyed.
        /// </summary>
        public IProtocolHandlerManager ProtocolManager
        {
            get { return protocolManager; }
            set { SetProtocolManager(value); }
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes protocol handler module
        /// </summary>
        /// <param name="reactContext">Reference ReactContext</param>
        public ProtocolHandlerModule(ReactContext reactContext) : base(reactContext)
        {
            // With no manager supplied, the module builds its own, and the flag marks it as owned
            // so DestroyModule resets it.
            protocolManager = new ProtocolHandlerManager();
            shouldDisposeDependency = true;
        }

        /// <summary>
        /// Initializes protocol handler module
        /// </summary>
        /// <param name="reactContext">Reference ReactContext</param>
        /// <param name="protocolHandlerManager">Instance of protocol handler manager.</param>
        public ProtocolHandlerModule(ReactContext reactContext, IProtocolHandlerManager protocolHandlerManager) : base(reactContext)
        {
            // An injected manager leaves shouldDisposeDependency at its default false, so
            // DestroyModule will not reset it, though OnSuspend still does.
            protocolManager = protocolHandlerManager ??
                throw new ArgumentNullException(nameof(protocolHandlerManager), "The IProtocolHandlerManager argument is required!");
        }

        #endregion

        #region Override(s)

        /// <summary>
        /// Java script module name
        /// </summary>
        public override string Name => "SeldadorProtocolHandlerNativeComponent";

        /// <summary>
        /// Resume / enable module
        /// </summary>
        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            // Handlers are attached before the queued events are replayed, so events raised during
            // the replay are not missed.
            AddEventEmitters();
            ProcessPendingEventQueue();
            base.OnResume();
        }

        /// <summary>
        /// Suspend / disable module
        /// </summary>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            // Events still queued at suspend are discarded rather than kept for the next resume.
            ClearPendingEventQueue();
            RemoveEventEmitters();
            // This reset happens on every suspend, whether the manager is owned or injected. The
            // null check covers a manager already released by DestroyModule.
            protocolManager?.Reset();
            base.OnSuspend();
        }

        /// <summary>
        /// Clean up module resources
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");

            ClearPendingEventQueue();

            // Detaching and nulling the manager under the same lock as SendEvent and
            // SetProtocolManager keeps them from interleaving with an emit or a swap.
            lock (objectLocker)
            {
                RemoveEventEmitters();

                // Only a manager the module created itself is reset. The cast means a
                // non-ProtocolHandlerManager implementation is never reset here.
                if (shouldDisposeDependency && protocolManager != null)
                {
                    (protocolManager as ProtocolHandlerManager)?.Reset();
                }

                // From here on the ProtocolManager getter returns null, so every get* method
                // resolves null through its ?. chain.
                protocolManager = null;
            }

            base.DestroyModule();
        }

        #endregion

        #region Protocol module methods

        /// <summary>
        /// Retrieves most recently received protocol URI
        /// </summary>
        /// <param name="promise">Asynchronous callback</param>
        [ReactMethod]
        public void getLaunchUri(IPromise promise)
        {
            // Resolves null when there is no manager or no request of this kind has been recorded;
            // otherwise it resolves the context serialized to a JObject. The other getters below
            // follow the same pattern.
            var context = ProtocolManager?.MeetingRequest?.GetProtocolContext();
            promise.Resolve(context == null ? null : JObject.FromObject(context));
        }

        /// <summary>
        /// Retrieves most recently received ssologin URL protocol data
        /// </summary>
        /// <param name="promise">Asynchronous callback</param>
        [ReactMethod]
        public void getUserTokenInfo(IPromise promise)
        {
            var context = ProtocolManager?.SsoTokenRequest?.GetProtocolContext();
            promise.Resolve(context == null ? null : JObject.FromObject(context));
        }

        /// <summary>
        /// Retrieves most recently received google oauth code protocol data
        /// </summary>
        /// <param name="promise">Asynchronous callback</param>
        [ReactMethod]
        public void getGoogleOAuthCode(IPromise promise)
        {
            var context = ProtocolManager?.GoogleTokenRequest?.GetProtocolContext();
            promise.Resolve(context == null ? null : JObject.FromObject(context));
        }

        /// <summary>
        /// Retrieves most recently received google calendar plugin detection url protocol data
        /// </summary>
        /// <param name="promise">Asynchronous callback</param>
        [ReactMethod]
        public void getGoogleExtensionDetectionData(IPromise promise)
        {
            var context = ProtocolManager?.GoogleCalendarRequest?.GetProtocolContext();
            promise.Resolve(context == null ? null : JObject.FromObject(context));
        }

        /// <summary>
        /// Retrieves most recently received o365 oauth code protocol data
        /// </summary>
        /// <param name="promise">Asynchronous callback</param>
        [ReactMethod]
        public void getO365OAuthCode(IPromise promise)
        {
            var context = ProtocolManager?.O365TokenRequest?.GetProtocolContext();
            promise.Resolve(context == null ? null : JObject.FromObject(context));
        }

        /// <summary>
        /// Retrieves most recently received layout protocol data
        /// </summary>
        /// <param name="promise">Asynchronous callback</param>
        [ReactMethod]
        public void getRequestedView(IPromise promise)
        {
            var context = ProtocolManager?.LayoutRequest?.GetProtocolContext();
            promise.Resolve(context == null ? null : JObject.FromObject(context));
        }

        /// <summary>
        /// Retrieves most recently received command protocol data
        /// </summary>
        /// <param name="promise">Asynchronous callback</param>
        [ReactMethod]
        public void getCommand(IPromise promise)
        {
            var context = ProtocolManager?.CommandRequest?.GetProtocolContext();
            promise.Resolve(context == null ? null : JObject.FromObject(context));
        }

        #endregion

        #region Helper(s) - Events emitters and Event Handlers

        /// <summary>
        /// Adds event emitter event listeners
        /// </summary>
        private void AddEventEmitters()
        {
            // Removing first makes this idempotent, because unsubscribing an absent handler is a
            // no-op for C# events. Two resumes in a row still leave one subscription per event.
            RemoveEventEmitters();
            protocolManager.OAuthProtocolEvent += OnProtocolManagerOAuthProtocolEvent;
            protocolManager.GoogleCalendarProtocolEvent += OnProtocolManagerGoogleCalendarProtocolEvent;
            protocolManager.MeetingProtocolEvent += OnProtocolManagerMeetingProtocolEvent;
            protocolManager.LayoutProtocolEvent += OnProtocolManagerLayoutProtocolEvent;
            protocolManager.CommandProtocolEvent += OnProtocolManagerCommandProtocolEvent;
        }

        /// <summary>
        /// Remove event emitter event listeners
        /// </summary>
        private void RemoveEventEmitters()
        {
            // The manager is null after DestroyModule, and this method is also reached from
            // DestroyModule itself.
            if (protocolManager == null)
            {
                return;
            }
            protocolManager.OAuthProtocolEvent -= OnProtocolManagerOAuthProtocolEvent;
            protocolManager.GoogleCalendarProtocolEvent -= OnProtocolManagerGoogleCalendarProtocolEvent;
            protocolManager.MeetingProtocolEvent -= OnProtocolManagerMeetingProtocolEvent;
            protocolManager.LayoutProtocolEvent -= OnProtocolManagerLayoutProtocolEvent;
            protocolManager.CommandProtocolEvent -= OnProtocolManagerCommandProtocolEvent;
        }

        /// <summary>
        /// Oaut protocol event
        /// </summary>
        private void OnProtocolManagerOAuthProtocolEvent(object sender, OAuthProtocolEventArgs e)
        {
            // Maps each OAuth kind to its own JavaScript event name. An unrecognized kind is only
            // logged, and no event is sent.
            switch (e.OAuthType)
            {
                case OAuthType.Sso:
                    SendEvent("ProtocolHandler_SsoLoginSuccess", e.Context);
                    break;
                case OAuthType.Google:
                    SendEvent("ProtocolHandler_GoogleOAuthSuccess", e.Context);
                    break;
                case OAuthType.O365:
                    SendEvent("ProtocolHandler_O365OAuthSuccess", e.Context);
                    break;
                case OAuthType.Slack:
                    SendEvent("ProtocolHandler_SlackOAuthSuccess", e.Context);
                    break;
                default:
                    logger.Warn($"Unknown OAuth protocol [{e.OAuthType}]");
                    break;
            }
        }

        /// <summary>
        /// Google calendar protocol event
        /// </summary>
        private void OnProtocolManagerGoogleCalendarProtocolEvent(object sender, GoogleCalendarProtocolEventArgs e)
        {
            SendEvent("ProtocolHandler_GoogleExtensionDetectionSuccess", e.Context);
        }

        /// <summary>
        /// Protocol meeting protocol event
        /// </summary>
        private void OnProtocolManagerMeetingProtocolEvent(object sender, MeetingProtocolEventArgs e)
        {
            SendEvent("ProtocolHandler_UriChanged", e.Context);
        }

        /// <summary>
        /// Layout protocol event
        /// </summary>
        private void OnProtocolManagerLayoutProtocolEvent(object sender, LayoutProtocolEventArgs e)
        {
            SendEvent("ProtocolHandler_RequestedViewChanged", e.Context);
        }

        /// <summary>
        /// Command protocol event
        /// </summary>
        private void OnProtocolManagerCommandProtocolEvent(object sender, CommandProtocolEventArgs e)
        {
            // A null context or null Contents becomes an empty string and falls through to the
            // generic command event. The comparison is ordinal and case-sensitive:
            // "get_user_details" goes to RequestedUserData, while "GET_USER_DETAILS" goes to
            // Command.
            var userDetailsRequest = (e.Context?.Contents ?? string.Empty).Equals("get_user_details");
            if (userDetailsRequest)
            {
                SendEvent("ProtocolHandler_RequestedUserData", e.Context);
                return;
            }

            SendEvent("ProtocolHandler_Command", e.Context);
        }

        /// <summary>
        /// Sets the protocol manager dependency
        /// </summary>
        private void SetProtocolManager(IProtocolHandlerManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set ProtocolHandlerManager dependency");
            }

            // The checks run in order null, destroyed, then initialized, so a destroyed module
            // reports the destroyed error even if it was also initialized.
            if (IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }

            if (IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }

            // Taking the lock keeps the swap from racing with DestroyModule or SendEvent, which
            // read protocolManager under the same lock.
            lock (objectLocker)
            {
                protocolManager = dependency;
                // A manager supplied from outside is treated as not owned, so DestroyModule leaves
                // it un-reset.
                shouldDisposeDependency = false;
            }
        }

        /// <summary>
        /// Component event emitter
        /// </summary>
        /// <param name="eventName">Event name</param>
        /// <param name="context">Protocol context</param>
        private void SendEvent(string eventName, ProtocolContext context)
        {
            // A null context logs empty brackets for the authentication status.
            logger.Info($"Sending Protocol - [{eventName}] with security context status [{context?.Authenticated}]");

            lock (objectLocker)
            {
                // Checking IsStarted and enqueueing under one lock keeps the decision atomic with
                // ProcessPendingEventQueue's snapshot-and-clear, so no event slips between them.
                if (IsStarted)
                {
                    // A null context is emitted as a null payload rather than an empty object.
                    Context.GetJavaScriptModule<RCTDeviceEventEmitter>().emit(eventName, context == null ? null : JObject.FromObject(context));
                }
                else
                {
                    logger.Warn("Attempting to send the event " + eventName +
                        " before the module is initialized - Event will be sent once the module is initialized...");
                    // The queue has no size limit; it grows until a resume replays it, a suspend
                    // clears it, or the module is destroyed.
                    var pendingEvent = new Tuple<string, ProtocolContext>(eventName, context);
                    pendingEventQueue.Enqueue(pendingEvent);
                }
            }
        }

        /// <summary>
        /// Process pending event queue
        /// </summary>
        private void ProcessPendingEventQueue()
        {
            // The queue is copied and cleared under the lock, then sent outside it. This keeps the
            // lock from being held across the delays, and SendEvent takes it again for each event.
            List<Tuple<string, ProtocolContext>> pendingEventQueueCopy;
      
            lock (objectLocker)
            {
                if (pendingEventQueue.Count == 0)
                {
                    return;
                }

                pendingEventQueueCopy = pendingEventQueue.ToList();
                ClearPendingEventQueue();
            }

            logger.Info("Processing pending event queue...");

            // The task is not awaited, so this method returns before any event is sent. Each
            // replayed event goes back through SendEvent, so if the module is still not started it
            // is queued again.
            Task.Run(async () =>
            {
                var pendingItemCount = pendingEventQueueCopy.Count;
                foreach (var pendingEvent in pendingEventQueueCopy)
                {
                    if (pendingEvent == null)
                    {
                        continue;
                    }
                    SendEvent(pendingEvent.Item1, pendingEvent.Item2);
                    // The pause applies only between events: with three events the count goes 3→2
                    // (pause), 2→1 (pause), 1→0 (no pause), giving two 200 ms gaps.
                    if (--pendingItemCount > 0)
                    {
                        await Task.Delay(200).ConfigureAwait(true);
                    }
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Clears pending event queue
        /// </summary>
        private void ClearPendingEventQueue()
        {
            // The C# lock is reentrant, so this can be called from inside
            // ProcessPendingEventQueue's lock without deadlocking.
            lock (objectLocker)
            {
                pendingEventQueue.Clear();
            }
        }

        #endregion

        #region Singletons

        /// <summary>
        /// This is null after DestroyModule, which is why the null-conditional accesses above are
        /// needed.
        /// </summary>
        private IProtocolHandlerManager protocolManager;
        /// <summary>
        /// This is true only when the constructor created the manager itself, and
        /// SetProtocolManager clears it.
        /// </summary>
        private bool shouldDisposeDependency;
        /// <summary>
        /// Guards protocolManager, the pending queue, and the choice between emitting and queueing.
        /// </summary>
        private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<ProtocolHandlerModule>();
        /// <summary>
        /// Holds event-name and context pairs in arrival order, and they are replayed first in,
        /// first out.
        /// </summary>
        private readonly Queue<Tuple<string, ProtocolContext>> pendingEventQueue = new Queue<Tuple<string, ProtocolContext>>();

        #endregion
    }
}
