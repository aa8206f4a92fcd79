using System;
using SeldaNix.MediaFacade.Interfaces;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    /// Event source for RDC callbacks. The callback is a delegate property, not an event, so it has
    /// a single target.
    /// </summary>
    public class RdcEventSourceBase : EventSourceBase, IRdcEventSource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RdcEventSourceBase"/> class.
        /// </summary>
        protected RdcEventSourceBase()
        {
        }

        #region IEventSource

        /// <inheritdoc />
        protected override void OnSubscribe()
        {
        }

        /// <inheritdoc />
        protected override void OnUnsubscribe()
        {
        }

        #endregion

        #region IRdcEventEmitter

        /// <summary>
        /// Incoming RDC callback event for the JS client
        /// </summary>
        public Action<int, string> RdcEventCallback { get; set; }

        /// <summary>
        /// Raises the Platform API event.
        /// </summary>
        /// <param name="messageType"></param>
        /// <param name="data"></param>
        public virtual void RaiseRdcEventCallback(int messageType, string data)
        {
            // The callback runs directly and ignores the subscription state, unlike the RaiseEvent
            // path in EventSourceBase.
            RdcEventCallback?.Invoke(messageType, data);
        }

        #endregion
    }
}
