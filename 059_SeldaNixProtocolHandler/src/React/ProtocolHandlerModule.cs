using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ProtocolHandler.DTOs;
using SeldaNix.ProtocolHandler.Events;
using SeldaNix.ProtocolHandler.Interfaces;
using SeldaNix.ProtocolHandler.Managers;
using SeldaNix.ProtocolHandler.Requests;
using SeldaNix.ProtocolHandler.Utilities;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions.Interfaces;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SeldaNix.ProtocolHandler.React
{
    /// <summary>
    /// Main react module entry implementation.
    /// </summary>
    /// <see cref="SeldaNix.ReactExtensions.Abstract.ReactNativeModuleEx"/>
    /// <see cref="SeldaNix.ProtocolHandler.Interfaces.IProtocolHandlerModule"/>
    /// <see cref="SeldaNix.ReactExtensions.Interfaces.IReactNativeModuleEx"/>
    public sealed class ProtocolHandlerModule : ReactNativeModuleEx, IProtocolHandlerModule, IReactNativeModuleEx
    {
        // use this object to acquire locks...
        private readonly object objectLocker = new object();

        // ILogger implementation...
        private readonly ILogger logger = new LazyLogger<ProtocolHandlerModule>();

        // Holds the dependencies...
        private IProtocolHandlerManager protocolManager = null;

        /// <summary>
        /// Returns the IProtocolHandlerManager instance.
        /// </summary>
        public IProtocolHandlerManager ProtocolManager { get { return protocolManager; } set { SetProtocolManager(value); } }

        // Holds the indicator whether dependencies should be disposed when the module is destroyed...
        private bool shouldDisposeDependency=false;

        // Holds all the pending events that will be emitted once the module is initialized...
        private readonly Queue<Tuple<string, ProtocolContext>> pendingEventQueue = new Queue<Tuple<string, ProtocolContext>>();

        /// <summary>
        /// Initialize a new instance of ProtocolHandlerModule.
        /// </summary>
        /// <param name="reactContext">React context</param>
        public ProtocolHandlerModule(ReactContext reactContext) : base(reactContext)
        {
            // This module created the manager, so it owns it, and DestroyModule will reset it.
            protocolManager = new ProtocolHandlerManager();
            shouldDisposeDependency = true;
        }

        /// <summary>
        /// Initialize a new instance of ProtocolHandlerModule.
        /// </summary>
        /// <param name="reactContext">React context</param>
        /// <param name="dependency">ProtocolHandlerManager</param>
        public ProtocolHandlerModule(ReactContext reactContext, IProtocolHandlerManager dependency) : base(reactContext)
        {
            // An injected manager stays owned by the caller: shouldDisposeDependency stays false,
            // so DestroyModule does not reset it. OnSuspend still calls Reset on it.
            protocolManager = (dependency ?? throw new ArgumentNullException("dependency", "The SELDADOR Protocol manager argument is required!"));
        }

        #region Overrides
        /// <summary>
        /// Module name override.
        /// </summary>
        public override string Name
        {
            get
            {
                // JavaScript looks this module up by this exact string, so renaming it breaks
                // every caller on the JavaScript side.
                return "SeldadorProtocolHandlerNativeComponent";
            }
        }
        /// <summary>
        /// Invoked when the host of the activity is resumed.
        /// </summary>
        public override void OnResume()
        {
            // Emitters go on before the queue is drained, so events raised during the drain reach
            // this module's handlers. AddEventEmitters removes them first, so repeated resumes
            // never attach a handler twice.
            logger.Trace("Resuming module...");
            // add event emitters before everything else...
            this.AddEventEmitters();

            // then process pending events (if any)...
            this.ProcessPendingEventQueue();

            base.OnResume();
        }

        /// <summary>
        /// Invoked when the host of the activity is paused.
        /// </summary>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");

            // Events still queued at suspend are dropped, not kept for the next resume. Once the
            // emitters are removed, manager events are not received until OnResume adds them
            // again.
            this.ClearPendingEventQueue();
            this.RemoveEventEmitters();

            // Release resources and put the componenet in stand by mode...
            protocolManager?.Reset();

            base.OnSuspend();
        }

        /// <summary>
        /// Invoke when the module is destroyed.
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");

            // ClearPendingEventQueue takes objectLocker itself. Monitor locks are re-entrant, so
            // calling it inside the lock below would also work.
            this.ClearPendingEventQueue();

            lock (objectLocker)
            {
                this.RemoveEventEmitters();

                // Only a manager this module created is reset here. An injected manager is left to
                // its owner.
                if (shouldDisposeDependency && protocolManager != null)
                {
                    (protocolManager as ProtocolHandlerManager)?.Reset();
                }

                // After this, the exported getters resolve null through the ?. chain, and
                // RemoveEventEmitters returns early.
                protocolManager = null;
            }

            base.DestroyModule();
        }
        #endregion // Overrides

        #region Export
        /// <summary>
        /// Gets the Uri indicating that the app was launched by a protocol handler request.
        /// </summary>
        /// <param name="promise">Promise to resolve info.</param>
        [ReactMethod]
        public void getLaunchUri(IPromise promise)
        {
            // The promise is always resolved, never rejected. It resolves null when there is no
            // manager, no request, or the request fails Validate.
            ProtocolContext protocolContext = ProtocolManager?.MeetingRequest?.GetProtocolContext();
            promise.Resolve(protocolContext == null ? null : JObject.FromObject(protocolContext));
        }

        /// <summary>
        /// Gets the token info of the user.
        /// </summary>
        /// <param name="promise">Promise to resolve info.</param>
        [ReactMethod]
        public void getUserTokenInfo(IPromise promise)
        {
            ProtocolContext protocolContext = ProtocolManager?.SsoTokenRequest?.GetProtocolContext();
            promise.Resolve(protocolContext == null ? null : JObject.FromObject(protocolContext));
        }

        /// <summary>
        /// Gets the Google OAuth code from protocol handler.
        /// </summary>
        /// <param name="promise">Promise to resolve info.</param>
        [ReactMethod]
        public void getGoogleOAuthCode(IPromise promise)
        {
            ProtocolContext protocolContext = ProtocolManager?.GoogleTokenRequest?.GetProtocolContext();
            promise.Resolve(protocolContext == null ? null : JObject.FromObject(protocolContext));
        }
        /// <summary>
        /// Gets the Google extension detection data from protocol handler.
        /// </summary>
        /// <param name="promise">Promise to resolve info.</param>
        [ReactMethod]
        public void getGoogleExtensionDetectionData(IPromise promise)
        {
            ProtocolContext protocolContext = ProtocolManager?.GoogleCalendarRequest?.GetProtocolContext();
            promise.Resolve(protocolContext == null ? null : JObject.FromObject(protocolContext));
        }

        /// <summary>
        /// Gets the O365 OAuth code from protocol handler.
        /// </summary>
        /// <param name="promise">Promise to resolve info.</param>
        [ReactMethod]
        public void getO365OAuthCode(IPromise promise)
        {
            ProtocolContext protocolContext = ProtocolManager?.O365TokenRequest?.GetProtocolContext();
            promise.Resolve(protocolContext == null ? null : JObject.FromObject(protocolContext));
        }

        /// <summary>
        /// Gets the requested view.
        /// </summary>
        /// <param name="promise">Promise to resolve info.</param>
        [ReactMethod]
        public void getRequestedView(IPromise promise)
        {
            ProtocolContext protocolContext = ProtocolManager?.LayoutRequest?.GetProtocolContext();
            promise.Resolve(protocolContext == null ? null : JObject.FromObject(protocolContext));
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <param name="promise">Promise to resolve info.</param>
        [ReactMethod]
        public void getCommand(IPromise promise)
        {
            ProtocolContext protocolContext = ProtocolManager?.CommandRequest?.GetProtocolContext();
            promise.Resolve(protocolContext == null ? null : JObject.FromObject(protocolContext));
        }
        #endregion // Export

        #region Subscription
        /// <summary>
        /// Register protocol manager event emitters.
        /// </summary>
        /// <see cref="RemoveEventEmitters"/>
        private void AddEventEmitters()
        {
            // Removing a delegate that was never added does nothing, so this clears any earlier
            // subscription without a check. The += lines below need protocolManager to be
            // non-null.
            this.RemoveEventEmitters();

            // OAuth
            protocolManager.OAuthProtocolEvent += this.OnProtocolManagerOAuthProtocolEvent;

            // Google Calendar
            protocolManager.GoogleCalendarProtocolEvent += this.OnProtocolManagerGoogleCalendarProtocolEvent;

            // Meeting
            protocolManager.MeetingProtocolEvent += this.OnProtocolManagerMeetingProtocolEvent;

            // Layout
            protocolManager.LayoutProtocolEvent += this.OnProtocolManagerLayoutProtocolEvent;

            // Command
            protocolManager.CommandProtocolEvent += this.OnProtocolManagerCommandProtocolEvent;
        }

        /// <summary>
        /// Unregister protocol manager event emitters.
        /// </summary>
        /// <see cref="AddEventEmitters"/>
        private void RemoveEventEmitters()
        {
            // protocolManager is null after DestroyModule, so this return lets teardown call
            // removal again.
            if (protocolManager == null)
            {
                return;
            }
            // OAuth
            protocolManager.OAuthProtocolEvent -= this.OnProtocolManagerOAuthProtocolEvent;

            // Google Calendar
            protocolManager.GoogleCalendarProtocolEvent -= this.OnProtocolManagerGoogleCalendarProtocolEvent;

            // Meeting
            protocolManager.MeetingProtocolEvent -= this.OnProtocolManagerMeetingProtocolEvent;

            // Layout
            protocolManager.LayoutProtocolEvent -= this.OnProtocolManagerLayoutProtocolEvent;

            // Command
            protocolManager.CommandProtocolEvent -= this.OnProtocolManagerCommandProtocolEvent;
        }

        /// <summary>
        /// Event raised for OAuth protocol.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void OnProtocolManagerOAuthProtocolEvent(object sender, OAuthProtocolEventArgs e)
        {
            // Each OAuth type has its own JavaScript event name. None and any unlisted enum value
            // are only logged, and no event is sent.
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
                case OAuthType.None:
                default:
                    this.logger.Warn($"Unknown OAuth protocol request [{e.OAuthType}]");
                    break;
            }
        }

        /// <summary>
        /// Event raised for Google Calendar protocol.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void OnProtocolManagerGoogleCalendarProtocolEvent(object sender, GoogleCalendarProtocolEventArgs e)
        {
            SendEvent("ProtocolHandler_GoogleExtensionDetectionSuccess", e.Context);
        }

        /// <summary>
        /// Event raised for Meeting protocol.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void OnProtocolManagerMeetingProtocolEvent(object sender, MeetingProtocolEventArgs e)
        {
            SendEvent("ProtocolHandler_UriChanged", e.Context);
        }

        /// <summary>
        /// Event raised for Layout protocol.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void OnProtocolManagerLayoutProtocolEvent(object sender, LayoutProtocolEventArgs e)
        {
            SendEvent("ProtocolHandler_RequestedViewChanged", e.Context);
        }

        /// <summary>
        /// Event raised for Command protocol.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void OnProtocolManagerCommandProtocolEvent(object sender, CommandProtocolEventArgs e)
        {
            // A null context or null contents becomes empty, so Equals cannot throw. The match is
            // ordinal and case-sensitive. Everything else, including a null context, goes to the
            // generic command event.
            if ((e.Context?.Contents ?? string.Empty).Equals("get_user_details"))
            {
                SendEvent("ProtocolHandler_RequestedUserData", e.Context);
            }
            else
            {
                SendEvent("ProtocolHandler_Command", e.Context);
            }
        }
        #endregion // Subscription

        #region Dependency

        /// <summary>
        /// Set an IProtocolHandlerManager dependency.
        /// </summary>
        /// <param name="dependency">IProtocolHandlerManager instance</param>
        private void SetProtocolManager(IProtocolHandlerManager dependency)
        {
            // The manager can only be replaced before initialization. After the swap this module
            // no longer owns it, so DestroyModule will not reset it.
            if (dependency == null)
            {
                throw new ArgumentNullException("dependency", "Failed to set ProtocolHandlerManager dependency");
            }

            if (this.IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }

            if (this.IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }

            lock (objectLocker)
            {
                this.protocolManager = dependency;
                shouldDisposeDependency = false;
            }
        }
        #endregion // Dependency

        #region Events
        /// <summary>
        /// Emits the event...
        /// </summary>
        /// <param name="eventName">Target event name.</param>
        /// <param name="context">Event store</param>
        private void SendEvent(string eventName, ProtocolContext context)
        {
            // Only the event name and the authentication flag are logged, never the contents.
            logger.Info($"Sending Protocol - [{eventName}] with security context status [{context?.Authenticated}]");

            // The lock serializes the started check against queueing and draining, so an event
            // cannot slip between a drain snapshot and the queue clear.
            lock (objectLocker)
            {
                // When module is started we forward the event immediately...
                if (IsStarted)
                {
                    Context.GetJavaScriptModule<RCTDeviceEventEmitter>().emit(eventName, context == null ? null : JObject.FromObject(context));
                }
                // If not started put is to the pending queue to emit once the module is initialized...
                else
                {
                    // Queued events wait for the next OnResume, unless OnSuspend or DestroyModule
                    // clears the queue first.
                    logger.Warn($"Attempting to send the event {eventName} before the module is initialized - Event will be sent once the module is initialized...");
                    var pendingEvent = new Tuple<string, ProtocolContext>(eventName, context);
                    pendingEventQueue.Enqueue(pendingEvent);
                }
            }
        }

        /// <summary>
        /// Process the pending event queue, throttling between the events.
        /// </summary>
        private void ProcessPendingEventQueue()
        {
            // The snapshot and the clear happen under one lock. Events raised during the drain are
            // queued fresh rather than lost, or added to a list that is being iterated.
            List<Tuple<string, ProtocolContext>> pendingEventQueueCopy = null;
            lock (objectLocker)
            {
                if (0 == pendingEventQueue.Count)
                {
                    return;
                }
                // make a local copy of the event queue so that we can unlock as soon as possible...
                pendingEventQueueCopy = pendingEventQueue.ToList<Tuple<string, ProtocolContext>>();

                // clear the pending event queue always...
                ClearPendingEventQueue();
            }

            // The drain runs on a thread-pool task that is not awaited, so OnResume and
            // base.OnResume return before any queued event is sent. Each SendEvent checks
            // IsStarted again, so an event sent while the module is still not started goes back
            // into the queue.
            logger.Info("Processing pending event queue...");

            // don't await, and let it send the event queue independently...
            Task.Run( async()=>
            {
                // we need this for 200ms delays - see below
                int pendingItemCount = pendingEventQueueCopy.Count;

                foreach (Tuple<string, ProtocolContext> pendingEvent in pendingEventQueueCopy)
                {
                    if (pendingEvent == null)
                    {
                        continue;
                    }
                    // send event immediately...
                    SendEvent(pendingEvent.Item1, pendingEvent.Item2);

                    // ...then don't forget to throttle 200ms between each events to avoid flooding
                    if (--pendingItemCount > 0)
                    {
                        // The delay falls only between events: three queued events wait 2 × 200 ms
                        // = 400 ms in total. Pool threads have no synchronization context, so
                        // continuations resume on the pool either way.
                        await Task.Delay(200).ConfigureAwait(true);
                    }
                }

            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Clears all pending events in the queue.
        /// </summary>
        private void ClearPendingEventQueue()
        {
            // Both suspend and destroy call this, so queued events never outlive a lifecycle stop.
            lock (objectLocker)
            {
                pendingEventQueue.Clear();
            }
        }
        #endregion // Events
    }
}
