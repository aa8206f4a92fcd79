/*
 * Converts the response to a set-property request, a status plus a Handled flag, to and from
 * protobuf. Decoding packs both into one Result<bool>.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.SetPropertyResponse)]
    public class SetPropertyResponse : ResponseMessage<Proto.SetPropertyResponse, bool>
    {
        public bool Handled { get { return this.Value; } }

        public override Proto.SetPropertyResponse MessageToProto()
        {
            return new Proto.SetPropertyResponse
            {
                Result = ResultAdapter.ToProto(this.Result),
                Handled = this.Handled
            };
        }

        public override void ProtoToMessage(Proto.SetPropertyResponse proto)
        {
            AssertNotNull(proto, "proto");

            // Status and flag are decoded into one new Result, which is where Handled then reads
            // its value.
            Result = new Result<bool>(ResultAdapter.ToModel(proto.Result), proto.Handled);
        }
    }
}
