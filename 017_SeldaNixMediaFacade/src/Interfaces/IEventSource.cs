namespace SeldaNix.MediaFacade.Interfaces {
    /// <summary>
    /// Lifecycle shared by all event sources: subscribe, unsubscribe and close. The separate
    /// in-progress flags let callers tell a transition apart from a settled state, so a source
    /// reports subscribing or unsubscribing before it reports subscribed, unsubscribed or closed.
    /// </summary>
    public interface IEventSource {

        #region Public Methods

        /// <summary>
        /// Closes this event source.
        /// </summary>
        void Close();

        /// <summary>
        /// Subscribes to this event source.
        /// </summary>
        void Subscribe();

        /// <summary>
        /// Unsubscribes from this event source.
        /// </summary>
        void Unsubscribe();

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether event source is closed.
        /// </summary>
        /// <value>
        ///   if set to <c>true</c> event source is closed.
        /// </value>
        bool IsClosed { get; }

        /// <summary>
        /// Gets a value indicating whether this event source is subscribing.
        /// </summary>
        /// <value>
        ///   if set to <c>true</c> event source is subscribing.
        /// </value>
        bool IsSubscribing { get; }

        /// <summary>
        /// Gets a value indicating whether event source is subscribed.
        /// </summary>
        /// <value>
        ///   if set to <c>true</c> event source is subscribed.
        /// </value>
        bool IsSubscribed { get; }

        /// <summary>
        /// Gets a value indicating whether event source is unsubscribing.
        /// </summary>
        /// <value>
        ///   if set to <c>true</c> event source is unsubscribing.
        /// </value>
        bool IsUnsubscribing { get; }

        #endregion Public Properties
    }
}
