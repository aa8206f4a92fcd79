using System;

namespace SeldaNix.MediaClient.Utilities
{
    /// <summary>
    /// Internal class for managing the production of weak events.
    /// </summary>
    internal interface IWeakEventListener
    {
        /// <summary>
        /// Determines whether the underlying listener is still alive
        /// (i.e. the source has not yet been completely garbage collected).
        /// </summary>
        bool IsAlive { get; }

        /// <summary>
        /// Weak reference to the original source of the event.
        /// </summary>
        /// <remarks>
        /// Not only does this property return a weak reference to the event source,
        /// once you have executed StopListening() this property begints to hold null
        /// </remarks>
        object Source { get; }

        /// <summary>
        /// Delegate to invoke to relay the weak event.
        /// </summary>
        Delegate Handler { get; }

        /// <summary>
        /// Causes the listener to stop listening to this source for this event and unregister itself.
        /// </summary>
        void StopListening();
    }
}
