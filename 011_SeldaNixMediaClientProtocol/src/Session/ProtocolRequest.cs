/*
 * Pairs a request message with its RequestId. MessageDispatcher builds one per incoming request,
 * and a handler answers by sending a response with that id.
 */
using System;
using SeldaNix.MediaClient.Protocol.Packet;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Protocol.Session
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProtocolRequest : ProtocolMessage
    {
        public long RequestId { get; }

        public ProtocolRequest(long requestId, IMessage message) : base(message)
        {
            RequestId = requestId;
        }
    }
}
