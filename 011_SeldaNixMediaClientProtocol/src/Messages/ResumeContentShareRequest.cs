namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;

    /// <summary>
    /// The message used to request resuming the content share.
    /// </summary>
    [Message(MessageType = MessageType.ResumeContentShareRequest)]
    public class ResumeContentShareRequest : EmptyMessage<Protobuf.ResumeContentShareRequest>
    {
    }
}
