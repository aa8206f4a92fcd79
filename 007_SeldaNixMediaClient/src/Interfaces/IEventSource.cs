/*
 * Defines a subscribable event source whose flags report closed, subscribing, subscribed and
 * unsubscribing states, changed through Close, Subscribe and Unsubscribe.
 */
namespace SeldaNix.MediaClient.Interfaces
{
    public interface IEventSource
    {
        bool IsClosed { get; }

        bool IsSubscribing { get; }

        bool IsSubscribed { get; }

        bool IsUnsubscribing { get; }
        
        void Close();

        void Subscribe();

        void Unsubscribe();
    }
}
