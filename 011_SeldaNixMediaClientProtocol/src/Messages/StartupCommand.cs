/*
 * A startup command with no payload; its only content is the MessageType given by its Message
 * attribute.
 */
using Newtonsoft.Json;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.StartupCommand)]
    public class StartupCommand : EmptyMessage<Protobuf.StartupCommand>
    {
    }
}
