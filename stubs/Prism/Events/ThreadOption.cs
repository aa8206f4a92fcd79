// Stand-in for Prism.Events.ThreadOption (Prism library, not served by any registry).
namespace Prism.Events
{
    /// <summary>
    /// The thread on which a subscriber receives a published event.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>On the thread that publishes.</summary>
        PublisherThread,

        /// <summary>On the UI thread, through the synchronization context the aggregator was made on.</summary>
        UIThread,

        /// <summary>On a thread-pool thread.</summary>
        BackgroundThread
    }
}
