namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;

    /// <summary>
    /// The message used to request the stop of the content share reflection.
    /// </summary>
    [Message(MessageType = MessageType.StopContentShareReflectionRequest)]
    public class StopContentShareReflectionRequest : EmptyMessage<Protobuf.StopContentShareReflectionRequest>
    {
    }
}
