using SeldaNix.ReactExtensions.Events;

namespace SeldaNix.AppUI.Events.Collaboration
{
    /// <summary>
    /// A script event of the remote desktop controller view, named after its type
    /// ("rdcControllerUnloaded", "rdcControllerMessageSent").
    /// </summary>
    public class RdcControllerEvent : ReactEvent
    {
        public RdcControllerEvent(RdcControllerEventType eventType)
            : base("rdcController" + eventType)
        {
        }
    }
}
