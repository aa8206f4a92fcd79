namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;

    /// <summary>
    /// The message used to request the start of the content share reflection.
    /// </summary>
    [Message(MessageType = MessageType.StartContentShareReflectionRequest)]
    public class StartContentShareReflectionRequest : EmptyMessage<Protobuf.StartContentShareReflectionRequest>
    {
    }
}
