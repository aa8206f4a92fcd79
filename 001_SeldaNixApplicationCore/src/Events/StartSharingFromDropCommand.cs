using Prism.Events;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// Asks to share the window of the process that a dropped file was opened in.
    /// </summary>
    public class StartSharingFromDropCommand : PubSubEvent<DropToShareData>
    {
    }
}
