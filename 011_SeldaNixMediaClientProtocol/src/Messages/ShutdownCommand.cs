/*
 * A shutdown command with no payload: EmptyMessage supplies the body and the Message attribute
 * binds its MessageType.
 */
using Newtonsoft.Json;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.ShutdownCommand)]
    public class ShutdownCommand : EmptyMessage<Protobuf.ShutdownCommand>
    {
    }
}
