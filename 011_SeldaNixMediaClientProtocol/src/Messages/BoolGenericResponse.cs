/*
 * Carries a boolean reply together with its result status, converting the status through
 * ResultAdapter and copying the flag as is.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.BoolGenericResponse)]
    public class BoolGenericResponse : ResponseMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.BoolGenericResponse, bool>
    {
        public override Protobuf.BoolGenericResponse MessageToProto()
        {
            return new Protobuf.BoolGenericResponse
            {
                Result = ResultAdapter.ToProto(Result),
                Value = Value
            };
        }

        public override void ProtoToMessage(Protobuf.BoolGenericResponse proto)
        {
            AssertNotNull(proto, "proto");
            // If the wire message has no result, Result becomes null and the received flag is
            // dropped; otherwise status and flag are wrapped together in a new Result<bool>.
            Result = proto.Result != null ? new Result<bool>(ResultAdapter.ToModel(proto.Result), proto.Value) : null;
        }
    }
}
