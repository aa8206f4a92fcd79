/*
 * Base for the request, response and notification wrappers. It holds an IMessage and copies its
 * MessageType at construction, and GetMessage<T> casts the held message back to a concrete type.
 * The Newtonsoft.Json attribute gives the properties camel-case names when serialized.
 */
using System;
using SeldaNix.MediaClient.Protocol.Packet;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Protocol.Session
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public abstract class ProtocolMessage
    {
        public MessageType MessageType { get; }

        public IMessage Message { get; }

        protected ProtocolMessage(IMessage message)
        {
            // A null message throws, so every instance has a non-null Message and a MessageType
            // taken from it.
            Message = message ?? throw new ArgumentNullException(nameof(message), "Message argument is required!");
            MessageType = message.MessageType;
        }
    }

    public static class ProtocolMessageExtensions
    {
        public static T GetMessage<T>(this ProtocolMessage protocolMessage) where T : class, IMessage
        {
            if (protocolMessage == null)
            {
                throw new ArgumentNullException(nameof(protocolMessage), "ProtocolMessage argument is required");
            }

            // A message of any other type throws ArgumentException instead of returning null.
            if (!(protocolMessage.Message is T requestedMessage))
            {
                throw new ArgumentException(
                    "ProtocolMessage argument contains an unexpected message type",
                    nameof(protocolMessage));
            }

            return requestedMessage;
        }
    }
}
