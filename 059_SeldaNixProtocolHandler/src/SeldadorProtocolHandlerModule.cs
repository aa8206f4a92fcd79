/*
 * Passes protocol-activation data from SeldadorProtocolHandlerPackage to the JavaScript side of a
 * React Native app. JavaScript pulls the current values through the promise-based getter methods,
 * which read the package's properties. The package pushes notifications through the internal
 * methods, and each one emits a named device event carrying either a string argument or an empty
 * string. Events raised while IsStarted is false are held in a queue guarded by objectLocker and
 * replayed from OnResume, and suspending or destroying the module discards them.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ProtocolHandler.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using ReactNative.Bridge;
using ReactNative.Modules.Core;

#endregion

namespace SeldaNix.ProtocolHandler
{
    [LoggerAttribute(Name = "ProtocolHandlerModule")]
    public sealed class SeldadorProtocolHandlerModule : ReactNativeModuleEx, IProtocolHandlerModule
    {
        #region Member Variables

        /// <summary>
        /// Source of the values the getters return. The package passes itself in when it creates
        /// this module, so each read reflects the latest value that Process stored.
        /// </summary>
        private readonly SeldadorProtocolHandlerPackage package;
        private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<SeldadorProtocolHandlerModule>();
        /// <summary>
        /// Event name and parameter pairs waiting until the module is started; it is only touched
        /// under objectLocker.
        /// </summary>
        private readonly Queue<Tuple<string, string>> pendingEventQueue = new Queue<Tuple<string, string>>();

        #endregion

        #region Constructor

        public SeldadorProtocolHandlerModule(ReactContext reactContext, SeldadorProtocolHandlerPackage package) : base(reactContext)
        {
            this.package = package;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name under which the JavaScript side looks up this native module; JavaScript callers use
        /// this exact string.
        /// </summary>
        public override string Name => "SeldadorProtocolHandlerNativeComponent";

        #endregion

        #region ILifecycleEventListener

        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            // Replays events queued while the module was not started. The replay runs on a
            // background task, so this method returns before those events are sent.
            ProcessPendingEventQueue();
            base.OnResume();
        }

        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            // Queued events are dropped here, not kept for the next resume. An event raised while
            // not started and followed by a suspend is never emitted, though the getters still
            // return the latest stored values.
            ClearPendingEventQueue();
            base.OnSuspend();
        }

        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            ClearPendingEventQueue();
            base.DestroyModule();
        }

        #endregion

        #region Method Exposed To React

        [ReactMethod]
        public void getLaunchUri(IPromise promise)
        {
            // Resolves with whatever the package holds at the moment: null before any matching URI
            // has been processed, and an empty string after the package is destroyed.
            promise.Resolve(package.Payload);
        }

        [ReactMethod]
        public void getUserTokenInfo(IPromise promise)
        {
            promise.Resolve(package.UserTokenInfo);
        }

        [ReactMethod]
        public void getRequestedView(IPromise promise)
        {
            promise.Resolve(package.RequestedView);
        }

        [ReactMethod]
        public void getCommand(IPromise promise)
        {
            promise.Resolve(package.ProtocolCommand);
        }

        [ReactMethod]
        public void getGoogleOAuthCode(IPromise promise)
        {
            promise.Resolve(package.GoogleOAuthCode);
        }

        [ReactMethod]
        public void getO365OAuthCode(IPromise promise)
        {
            promise.Resolve(package.O365OAuthCode);
        }

        [ReactMethod]
        public void getGoogleExtensionDetectionData(IPromise promise)
        {
            promise.Resolve(package.GoogleExtensionDetectionData);
        }

        #endregion

        #region App Lifecycle Event Handling

        internal void UriChanged(string uri)
        {
            SendEvent("ProtocolHandler_UriChanged", uri);
        }

        internal void SsoLoginSuccess(string uri)
        {
            SendEvent("ProtocolHandler_SsoLoginSuccess", uri);
        }

        internal void RequestedViewChanged()
        {
            // Carries no data; the new value can only be read through getRequestedView.
            SendEvent("ProtocolHandler_RequestedViewChanged", string.Empty);
        }

        internal void SendCommand()
        {
            SendEvent("ProtocolHandler_Command", string.Empty);
        }

        internal void GoogleOAuthSuccess(string uri)
        {
            SendEvent("ProtocolHandler_GoogleOAuthSuccess", uri);
        }

        internal void O365OAuthSuccess(string uri)
        {
            SendEvent("ProtocolHandler_O365OAuthSuccess", uri);
        }

        internal void SlackOAuthSuccess()
        {
            SendEvent("ProtocolHandler_SlackOAuthSuccess", string.Empty);
        }

        internal void GoogleExtensionDetectionSuccess(string uri)
        {
            SendEvent("ProtocolHandler_GoogleExtensionDetectionSuccess", uri);
        }
        
        internal void RequestedUserData()
        {
            SendEvent("ProtocolHandler_RequestedUserData", string.Empty);
        }

        #endregion

        #region Helper Methods
        
        private void SendEvent(string eventName, string parameters)
        {
            logger.Info($"Sending Protocol - [{eventName}]");

            // The started check and the enqueue share one lock with ProcessPendingEventQueue, so
            // an event cannot slip in between copying the queue and clearing it.
            lock (objectLocker)
            {
                // If the module is started, then send the event immediately
                if (IsStarted)
                {
                    // Emits through React Native's device event emitter, so JavaScript listeners
                    // subscribe by event name, such as ProtocolHandler_Command.
                    Context.GetJavaScriptModule<RCTDeviceEventEmitter>().emit(eventName, parameters);
                }
                else
                {
                    logger.Warn($"Attempting to send the event {eventName} before the module is initialized - Event will be sent once the module is initialized...");

                    // Otherwise, cache the notification until the module is started
                    var eventTuple = new Tuple<string, string>(eventName, parameters);
                    pendingEventQueue.Enqueue(eventTuple);
                    return;
                }
            }
        }

        private void ProcessPendingEventQueue()
        {
            List<Tuple<string, string>> pendingEventQueueCopy;
            lock (objectLocker)
            {
                if (pendingEventQueue.Count == 0)
                {
                    return;
                }

                // Clear the pending queue
                pendingEventQueueCopy = pendingEventQueue.ToList();
                ClearPendingEventQueue();
            }

            // Process the queue
            logger.Info("Processing pending event queue...");
            // The task is started and not awaited, so OnResume neither waits for the replay nor
            // observes exceptions thrown inside it.
            Task.Run(async () =>
            {
                var pendingItemCount = pendingEventQueueCopy.Count;
                foreach (var item in pendingEventQueueCopy)
                {
                    if (item != null)
                    {
                        // Goes back through SendEvent, so the item is emitted if the module is
                        // started by then and is queued again otherwise.
                        SendEvent(item.Item1, item.Item2);

                        // Wait a bit before processing the next item
                        if (--pendingItemCount > 0)
                        {
                            await Task.Delay(200).ConfigureAwait(true);
                        }
                    }
                }
            }).ConfigureAwait(false);
        }

        private void ClearPendingEventQueue()
        {
            lock (objectLocker)
            {
                pendingEventQueue.Clear();
            }
        }

        #endregion
    }
}
