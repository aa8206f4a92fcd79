/*
 * Describes one recorded protocol exchange: its id, status, kind, direction, message type, request
 * id and the request, response or notification text. The interface is marked for camelCase
 * property names. Its three enums serialize as camelCase strings, so Direction Receiving appears
 * as "receiving".
 */
using SeldaNix.MediaClient.Protocol.Packet;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Protocol.DTOs
{
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public interface IProtocolRecord
    {
        uint RecordId { get; }

        ProtocolRecordStatus RecordStatus { get; }

        ProtocolRecordType RecordType { get; }

        ProtocolDirection Direction { get; }

        MessageType MessageType { get; }

        /// <summary>
        /// RequestId is a long, the same type as the request IDs taken by SendResponse and
        /// ExpireHandler.
        /// </summary>
        long RequestId { get; }

        string RequestMessage { get; }

        string ResponseMessage { get; }

        string NotificationMessage { get; }
    }

    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ProtocolDirection
    {
        None = 0,
        Receiving = 1,
        Sending = 2,
    }

    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ProtocolRecordStatus
    {
        None = 0,
        Pending = 1,
        Completed = 2,
        Failed = 3,
    }

    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ProtocolRecordType
    {
        None = 0,
        Request = 1,
        Response = 2,
        Notification = 3,
    }
}
