using Prism.Events;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// Asks to open the auxiliary window of the named React component.
    /// </summary>
    public class RequestReactAuxWindowOpen : PubSubEvent<string>
    {
    }
}
