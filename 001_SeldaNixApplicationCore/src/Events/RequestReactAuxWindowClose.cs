using Prism.Events;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// Asks to close the auxiliary window of the named React component.
    /// </summary>
    public class RequestReactAuxWindowClose : PubSubEvent<string>
    {
    }
}
