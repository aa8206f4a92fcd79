/*
 * Marks a request to clear the video frame cache; it carries no fields, and its conversion comes
 * from EmptyMessage.
 */
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;
using SeldaNix.MediaClient.Protocol.Packet;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.ClearVideoFrameCacheRequest)]
    public class ClearVideoFrameCacheRequest : EmptyMessage<Proto.ClearVideoFrameCacheRequest>
    {
    }
}
