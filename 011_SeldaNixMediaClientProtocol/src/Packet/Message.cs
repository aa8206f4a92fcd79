/*
 * Base for the protocol messages. A subclass supplies MessageToProto and ProtoToMessage; Serialize
 * packs the resulting protobuf into an Any, and Deserialize unpacks an Any back into the subclass.
 * The message kind comes from the MessageAttribute on the concrete class.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;

namespace SeldaNix.MediaClient.Protocol.Packet
{
    public abstract class Message<TProto> : IMessage, IMessageAdapter<TProto> 
        where TProto : global::Google.Protobuf.IMessage, new()
    {
        public abstract TProto MessageToProto();

        public abstract void ProtoToMessage(TProto proto);

        public MessageType MessageType
        {
            get
            {  
                // Reads only attributes declared on the concrete type, not inherited ones, and
                // falls back to MessageType.Unknown when none is found.
                foreach (var attribute in GetType().GetCustomAttributes(typeof(MessageAttribute), false))
                {
                    var messageAttribute = attribute as MessageAttribute;
                    if (messageAttribute != null)
                    {
                        return messageAttribute.MessageType;
                    }
                }
                return MessageType.Unknown;
            }
        }

        public Any Serialize()
        {
            return Any.Pack(MessageToProto());
        }

        public void Deserialize(Any message)
        {
            // A null Any is skipped silently, leaving the object unchanged. Unpack throws
            // InvalidProtocolBufferException when the Any holds a message type other than TProto.
            if (message != null)
            {
                TProto proto = message.Unpack<TProto>();                
                ProtoToMessage(proto);                
            }
        }

        protected static void AssertNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class MessageAttribute : Attribute
    {
        public MessageType MessageType {  get; set; }
    }
}
