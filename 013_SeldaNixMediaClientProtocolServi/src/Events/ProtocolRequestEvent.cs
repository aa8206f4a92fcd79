/*
 * Declares the pub/sub event that carries protocol requests to subscribers.
 */
using SeldaNix.MediaClient.Protocol.Session;
using Prism.Events;

namespace SeldaNix.MediaClient.Protocol.Services.Events
{
    public sealed class ProtocolRequestEvent : PubSubEvent<ProtocolRequest>
    {
    }
}
