using Prism.Events;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// Asks the owner of the drop-to-share state to send it again, as a drag enters the main window.
    /// </summary>
    public class DropToShareStateRequest : PubSubEvent
    {
    }
}
