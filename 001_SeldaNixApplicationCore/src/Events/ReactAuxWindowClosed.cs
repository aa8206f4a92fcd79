using Prism.Events;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// Tells that the auxiliary window of the named React component was closed.
    /// </summary>
    public class ReactAuxWindowClosed : PubSubEvent<string>
    {
    }
}
