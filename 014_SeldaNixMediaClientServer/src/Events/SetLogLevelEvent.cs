using Prism.Events;
using SeldaNix.Logging.Core;

namespace SeldaNix.MediaClient.Server.Events
{
    /// <summary>
    /// Event to make a request to set te logging level of the application
    /// </summary>
    public class SetLogLevelEvent : PubSubEvent<LogLevel>
    {
    }
}
