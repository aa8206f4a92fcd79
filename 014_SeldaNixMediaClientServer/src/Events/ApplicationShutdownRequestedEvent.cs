using Prism.Events;

namespace SeldaNix.MediaClient.Server.Events
{
    /// <summary>
    /// Definition of an event that is fired whenever the application gets a message to
    /// request orderly shutdown.
    /// This event is published by the AppService through the AppController.
    /// </summary>
    public class ApplicationShutdownRequestedEvent : PubSubEvent
    {
    }
}
