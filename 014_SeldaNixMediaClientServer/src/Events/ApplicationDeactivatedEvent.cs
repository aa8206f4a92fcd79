using Prism.Events;

namespace SeldaNix.MediaClient.Server.Events
{
    /// <summary>
    /// Definition of an event that is fired whenever the application goes into
    /// dormant state
    /// </summary>
    public class ApplicationDeactivatedEvent : PubSubEvent
    {
    }
}
