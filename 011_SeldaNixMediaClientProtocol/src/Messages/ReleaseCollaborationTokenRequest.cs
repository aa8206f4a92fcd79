namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;

    /// <summary>
    /// The message used to request release of the collaboration token.
    /// </summary>
    [Message(MessageType = MessageType.ReleaseCollaborationTokenRequest)]
    public class ReleaseCollaborationTokenRequest : EmptyMessage<Protobuf.ReleaseCollaborationTokenRequest>
    {
    }
}
