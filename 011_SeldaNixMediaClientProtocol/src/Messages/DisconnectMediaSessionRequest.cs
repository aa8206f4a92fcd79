namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;

    /// <summary>
    /// The message used to api a <see cref="DisconnectMediaSessionRequest"/> event.
    /// </summary>
    [Message(MessageType = MessageType.DisconnectMediaSessionRequest)]
    public class DisconnectMediaSessionRequest : EmptyMessage<Protobuf.DisconnectMediaSessionRequest>
    {
    }
}
