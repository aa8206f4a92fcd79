using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaFacade.Interop;

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// Represents an RDC event source
    /// </summary>
    [Logger(Name = "RdcEventSource")]
    internal class RdcEventSource : RdcEventSourceBase
    {
        /// <summary>
        /// The fiber callback
        /// </summary>
        public RdcEventCallback FiberCallback { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RdcEventSource" /> class.
        /// </summary>
        public RdcEventSource() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RdcEventSource" /> class.
        /// </summary>
        /// <param name="loggerFacade">The logger facade.</param>
        public RdcEventSource(ILoggerFacade loggerFacade)
        {
            // The delegate is kept in a property so it lives as long as this instance; a delegate
            // handed to native code must not be collected while the native side can still call it.
            this.FiberCallback = this.OnRdcEventCallback;
            this.Logger = new SeldaNix.Logging.LazyLogger<RdcEventSource>(loggerFacade);

            this.Logger.Trace("Created");
        }

        /// <summary>
        /// Called when a media object is subscribed.
        /// </summary>
        protected override void OnSubscribe()
        {
        }

        /// <summary>
        /// Called when a media object is unsubscribed.
        /// </summary>
        protected override void OnUnsubscribe()
        {
        }

        /// <summary>
        /// Called when [RDC event callback].
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="data">The data.</param>
        private void OnRdcEventCallback(int messageType, string data)
        {
            // Native callbacks can arrive after unsubscribe or dispose; the base class decides
            // whether raising is still allowed, and such messages are dropped silently.
            if (!this.CanRaiseEvent())
            {
                return;
            }

            // The message type and data are passed through unchanged; any parsing is left to
            // subscribers.
            this.RaiseRdcEventCallback(messageType, data);
        }
    }
}
