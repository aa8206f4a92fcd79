using Prism.Events;

namespace SeldaNix.AppUI.Events.Meetings
{
    /// <summary>
    /// Published when the meeting ends.
    /// </summary>
    public class MeetingEndedEvent : PubSubEvent
    {
    }
}
