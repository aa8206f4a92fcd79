using System;
using SeldaNix.MediaClient.Protocol.Packet;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Protocol.DTOs
{
    /// <summary>
    /// RecordId has only a getter, so it is set only by the constructor that takes an id. The
    /// parameterless constructor leaves both RecordId and RequestId at 0.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ProtocolRecord : IProtocolRecord
    {
        /// <summary>
        /// Unique record ID.
        /// </summary>
        public UInt32 RecordId { get; }

        /// <summary>
        /// Gets or sets the record status.
        /// </summary>
        public ProtocolRecordStatus RecordStatus { get; set; }

        /// <summary>
        /// Gets or sets the record type.
        /// </summary>
        public ProtocolRecordType RecordType { get; set; }

        /// <summary>
        /// Gets or sets the protocol request direction.
        /// </summary>
        public ProtocolDirection Direction { get; set; }

        /// <summary>
        /// Gets or sets the MessageType.
        /// </summary>
        public MessageType MessageType { get; set; }

        /// <summary>
        /// Gets or sets the request id.
        /// </summary>
        public Int64 RequestId { get; set; }

        /// <summary>
        /// Gets or sets the request message.
        /// </summary>
        public string RequestMessage { get; set; }

        /// <summary>
        /// Gets or sets the response message.
        /// </summary>
        public string ResponseMessage { get; set; }

        /// <summary>
        /// Gets or sets the notification message.
        /// </summary>
        public string NotificationMessage { get; set; }

        public ProtocolRecord() { }

        public ProtocolRecord(UInt32 recordId)
        {
            this.RecordId = recordId;
            // The request id starts equal to the record id. It is Int64 and has a setter, so it
            // can be changed later, unlike the record id.
            this.RequestId = recordId;
        }
    }
}
