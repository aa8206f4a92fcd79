/*
 * Maps the revoke-token response to and from its protobuf form. The outcome goes through
 * ResultAdapter, and the bool travels beside it as a plain field.
 */
namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using DTO = SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// Response whose bool value tells whether the collaboration token was revoked.
    /// </summary>
    [Message(MessageType = MessageType.RevokeCollaborationTokenResponse)]
    public class RevokeCollaborationTokenResponse : ResponseMessage<Protobuf.RevokeCollaborationTokenResponse, bool>
    {
        public override Protobuf.RevokeCollaborationTokenResponse MessageToProto()
        {
            return new Protobuf.RevokeCollaborationTokenResponse
            {
                Result = ResultAdapter.ToProto(this.Result),
                Value = this.Value
            };
        }

        public override void ProtoToMessage(Protobuf.RevokeCollaborationTokenResponse proto)
        {
            AssertNotNull(proto, "proto");
            // Outcome and bool are set together by building one new Result<bool>. Nothing else on
            // the message is assigned here.
            this.Result = new DTO.Result<bool>(ResultAdapter.ToModel(proto.Result), proto.Value);
        }
    }
}
