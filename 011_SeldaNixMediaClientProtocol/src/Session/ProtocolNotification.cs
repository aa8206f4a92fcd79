/*
 * Notification wrapper that also records its direction. The one-argument constructor marks it
 * Sending, while MessageDispatcher builds received notifications with Receiving.
 */
using System;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Packet;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Protocol.Session
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ProtocolNotification : ProtocolMessage
    {
        public ProtocolDirection Direction { get; }

        public ProtocolNotification(IMessage message)
            : this(message, ProtocolDirection.Sending)
        {
        }

        public ProtocolNotification(IMessage message, ProtocolDirection direction) : base(message)
        {
            Direction = direction;
        }
    }
}
