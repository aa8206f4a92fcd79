namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;

    /// <summary>
    /// The message used to request pausing the content share.
    /// </summary>
    [Message(MessageType = MessageType.PauseContentShareRequest)]
    public class PauseContentShareRequest : EmptyMessage<Protobuf.PauseContentShareRequest>
    {
    }
}
