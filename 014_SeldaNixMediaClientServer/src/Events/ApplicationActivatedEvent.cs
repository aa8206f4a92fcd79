using Prism.Events;

namespace SeldaNix.MediaClient.Server.Events
{
    /// <summary>
    /// Definition of an event that is fired whenever the application goes into
    /// active state
    /// </summary>
    public class ApplicationActivatedEvent : PubSubEvent
    {
    }
}
