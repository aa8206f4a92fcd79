using SeldaNix.MediaClient.Extensions;
using SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Utilities;
using Google.Protobuf;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using static SeldaNix.MediaClient.Protocol.Protobuf.PacketPayload.Types;

namespace SeldaNix.MediaClient.Protocol.Packet
{
    /// <summary>
    /// Represents a packet payload.
    /// </summary>
    public class PacketPayload
    {
        #region Public Properties

        /// <summary>
        /// The session ID of the associated packet payload.
        /// </summary>
        public string SessionID
        {
            get { return protoPayload.SessionId; }
            set { protoPayload.SessionId = value.Safe(); }
        }

        /// <summary>
        /// The packet type.
        /// </summary>
        public PacketType PacketType
        {
            get { return ConvertPacketType(protoPayload.PacketType); }
            set { protoPayload.PacketType = ConvertPacketType(value); }
        }

        /// <summary>
        /// The message's unique (per session) request ID.
        /// </summary>
        public long RequestID
        {
            get { return protoPayload.RequestId; }
            set { protoPayload.RequestId = value; }
        }

        /// <summary>
        /// String representing the message type.
        /// </summary>
        public MessageType MessageType =>
                System.Enum.TryParse(protoPayload.MessageType, out MessageType messageType) ?
                messageType : MessageType.Unknown;

        /// <summary>
        /// String representing the original message type string.
        /// </summary>
        [JsonIgnore]
        public string MessageTypeString => protoPayload.MessageType;

        /// <summary>
        /// The message.
        /// </summary>
        public IMessage Message
        {
            get
            {
                // An unknown or empty message type string gives null rather than throwing.
                if (!System.Enum.TryParse(protoPayload.MessageType, out MessageType messageType))
                {
                    return null;
                }

                // The concrete class is found through its MessageAttribute; only types
                // implementing IMessage are in the map.
                Type messageClass = TypeMap.FindType(x => x.MessageType == messageType);

                // A missing body also yields null, even when the type is known.
                if ((messageClass == null) || (protoPayload.Message == null))
                {
                    return null;
                }

                // Activator needs a public parameterless constructor on the message class.
                IMessage message = Activator.CreateInstance(messageClass) as IMessage;
                if (message != null)
                {
                    message.Deserialize(protoPayload.Message);
                }
                return message;
            }
            // A null message, or one whose MessageType is the default value, clears both the type
            // string and the body, so the two never disagree.
            set
            {
                // make sure we have a valid value...
                MessageType messageType = value != null ? value.MessageType : default(MessageType);

                // convert the invalid value to an empty string...
                if ((messageType == default(MessageType)) ||
                    (value == null))
                {
                    // not valid...
                    protoPayload.MessageType = string.Empty;
                    protoPayload.Message = null;

                    return;
                }

                // convert the valid value to a string...
                protoPayload.MessageType = messageType.ToString();
                // Type string and body are always set together; the getter needs both to rebuild
                // the message.
                protoPayload.Message = value.Serialize();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Serializes the packet payload into a byte array.
        /// </summary>
        /// <returns>Returns a byte array containing the serialized packet payload.</returns>
        public byte[] Serialize()
        {
            // create a new byte array to receive the packet...
            byte[] buffer = new byte[protoPayload.CalculateSize()];

            // The buffer is sized exactly by CalculateSize, so the stream writes into it without
            // growing.
            using (CodedOutputStream codedOutputStream = new CodedOutputStream(buffer))
            {
                // serialize the task request...
                protoPayload.WriteTo(codedOutputStream);
            }

            return buffer;
        }

        /// <summary>
        /// Deserializes a packet payload and returns an instance of the object.
        /// </summary>
        /// <param name="buffer">The buffer containing the serialized object.</param>
        public static PacketPayload Deserialize(byte[] buffer)
        {
            PacketPayload packetPayload = new PacketPayload();

            // A parse failure throws from the protobuf parser, so no partly built payload is
            // returned.
            using (CodedInputStream codedInputStream = new CodedInputStream(buffer))
            {
                // deserialize the protobuf packet payload object...
                packetPayload.protoPayload = Protobuf.PacketPayload.Parser.ParseFrom(codedInputStream);
            }

            return packetPayload;
        }

        /// <summary>
        /// Overrides the standard ToString method to represent packet payload in JSON.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, JsonSerializerSettings);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Converts an instance of the <see cref="PacketType"/> class to the corresponding Protobuf value.
        /// </summary>
        /// <param name="type">The <see cref="PacketType"/> value.</param>
        /// <returns>Returns a <see cref="Protobuf.PacketPayload.Types.PacketType"/> value.</returns>
        private static global::SeldaNix.MediaClient.Protocol.Protobuf.PacketPayload.Types.PacketType ConvertPacketType(PacketType type)
        {
            // Any value other than Request, Response or Notify becomes Invalid, in both
            // directions.
            switch (type)
            {
                case PacketType.Request: return global::SeldaNix.MediaClient.Protocol.Protobuf.PacketPayload.Types.PacketType.Request;
                case PacketType.Response: return global::SeldaNix.MediaClient.Protocol.Protobuf.PacketPayload.Types.PacketType.Response;
                case PacketType.Notify: return global::SeldaNix.MediaClient.Protocol.Protobuf.PacketPayload.Types.PacketType.Notify;
                default: return global::SeldaNix.MediaClient.Protocol.Protobuf.PacketPayload.Types.PacketType.Invalid;
            }
        }

        /// <summary>
        /// Converts an instance of the <see cref="Protobuf.PacketPayload.Types.PacketType"/> class into the corresponding <see cref="PacketType"/> value.
        /// </summary>
        /// <param name="type">The <see cref="Protobuf.PacketPayload.Types.PacketType"/> value.</param>
        /// <returns>Returns an instance of the <see cref="SeldaNix.MediaClient.Protocol.Packet.PacketType"/> class.</returns>
        private static PacketType ConvertPacketType(global::SeldaNix.MediaClient.Protocol.Protobuf.PacketPayload.Types.PacketType type)
        {
            switch (type)
            {
                case global::SeldaNix.MediaClient.Protocol.Protobuf.PacketPayload.Types.PacketType.Request: return PacketType.Request;
                case global::SeldaNix.MediaClient.Protocol.Protobuf.PacketPayload.Types.PacketType.Response: return PacketType.Response;
                case global::SeldaNix.MediaClient.Protocol.Protobuf.PacketPayload.Types.PacketType.Notify: return PacketType.Notify;
                default: return PacketType.Invalid;
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Null properties, such as a missing Message, still appear in the JSON output.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Include,

            // NOTE: Add a custom contract resolver to ignore fields that are annotated
            // with the [SensitiveData] annotation.
            ContractResolver = new SensitiveDataResolver()
        };

        /// <summary>
        /// Built once when the class is first used; a duplicate MessageAttribute in the assembly
        /// makes this initializer throw, which surfaces as a TypeInitializationException.
        /// </summary>
        private static readonly AttributeTypeMap<IMessage, MessageAttribute> TypeMap = new AttributeTypeMap<IMessage, MessageAttribute>();
        /// <summary>
        /// Every instance starts with an empty protobuf payload, so the getters work before any
        /// setter has run.
        /// </summary>
        private Protobuf.PacketPayload protoPayload = new Protobuf.PacketPayload();

        #endregion



        #region Public Static Methods

        /// <summary>
        /// Gets a new unique request ID.
        /// </summary>
        public static long GetUniqueRequestID()
        {
            // The counter starts at zero, so the first ID returned is 1.
            return ++uniqueID;
        }

        /// <summary>
        /// Gets a new unique session ID.
        /// </summary>
        public static string GetUniqueSessionID()
        {
            // A fresh GUID string on each call, independent of the request counter.
            return Guid.NewGuid().ToString();
        }

        #endregion

        #region Private Static Members

        private static long uniqueID = 0;

        #endregion
    }
}
