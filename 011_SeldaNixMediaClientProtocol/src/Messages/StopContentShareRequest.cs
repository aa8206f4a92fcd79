namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;

    /// <summary>
    /// The message used to request stopping the content share.
    /// </summary>
    [Message(MessageType = MessageType.StopContentShareRequest)]
    public class StopContentShareRequest : EmptyMessage<Protobuf.StopContentShareRequest>
    {
    }
}
