/*
 * Converts the response to a lighting effect request, a status plus a Handled flag, to and from
 * protobuf. Encoding writes both fields; decoding packs them into a new Result<bool>.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.SetLightingVideoEffectResponse)]
    public class SetLightingVideoEffectResponse : ResponseMessage<Proto.SetLightingVideoEffectResponse, bool>
    {
        /// <summary>
        /// This class gives Handled no setter; it reads the inherited Value, which here is filled
        /// through Result.
        /// </summary>
        public bool Handled { get { return this.Value; } }

        public override Proto.SetLightingVideoEffectResponse MessageToProto()
        {
            return new Proto.SetLightingVideoEffectResponse
            {
                Result = ResultAdapter.ToProto(this.Result),
                Handled = this.Handled
            };
        }

        public override void ProtoToMessage(Proto.SetLightingVideoEffectResponse proto)
        {
            AssertNotNull(proto, "proto");

            Result = new Result<bool>(ResultAdapter.ToModel(proto.Result), proto.Handled);
        }
    }
}
