using Newtonsoft.Json;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    /// <summary>
    /// Ping is a request to verify connection with the media client. the response to ping is represented in ACK package.
    /// It does not matter which value to choose for the "responseToIdentifier"
    /// </summary>
    [Message(MessageType = MessageType.PingRequest)]
    public class PingRequest : EmptyMessage<Protobuf.PingRequest>
    {
    }
}
