namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;

    /// <summary>
    /// The message used to request revocation of the collaboration token; the answer is a RevokeCollaborationTokenResponse.
    /// </summary>
    [Message(MessageType = MessageType.RevokeCollaborationTokenRequest)]
    public class RevokeCollaborationTokenRequest : EmptyMessage<Protobuf.RevokeCollaborationTokenRequest>
    {
    }
}
