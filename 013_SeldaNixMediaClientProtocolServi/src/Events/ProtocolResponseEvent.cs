/*
 * Declares the pub/sub event that carries protocol responses to subscribers.
 */
using SeldaNix.MediaClient.Protocol.Session;
using Prism.Events;

namespace SeldaNix.MediaClient.Protocol.Services.Events
{
    public class ProtocolResponseEvent : PubSubEvent<ProtocolResponse>
    {
    }
}
