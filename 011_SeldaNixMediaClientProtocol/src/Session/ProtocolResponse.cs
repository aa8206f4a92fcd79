/*
 * Pairs a response message with the RequestId of the request it answers. Unlike ProtocolRequest,
 * this class is sealed.
 */
using System;
using SeldaNix.MediaClient.Protocol.Packet;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Protocol.Session
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ProtocolResponse : ProtocolMessage
    {
        public long RequestId { get; }

        public ProtocolResponse(long requestId, IMessage message) : base(message)
        {
            RequestId = requestId;
        }
    }
}
