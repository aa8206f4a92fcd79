using Prism.Events;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// Asks to turn drop-to-share on (true) or off.
    /// </summary>
    public class SetDropToShareState : PubSubEvent<bool>
    {
    }
}
