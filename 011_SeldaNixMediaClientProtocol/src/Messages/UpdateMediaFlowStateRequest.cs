/*
 * Sends a complete MediaFlowState in one request. The state passes through
 * MediaClientModelsAdapter in both directions, so only what that adapter maps survives a round
 * trip. ProtoToMessage calls AssertNotNull on the proto before it replaces the current state.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Extensions;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.UpdateMediaFlowStateRequest)]
    public class UpdateMediaFlowStateRequest : Message<Protobuf.UpdateMediaFlowStateRequest>
    {
        /// <summary>
        /// A single object holds the whole state; the request has no separate fields.
        /// </summary>
        public
        MediaFlowState MediaFlowState { get; set; }

        public override Protobuf.UpdateMediaFlowStateRequest MessageToProto()
        {
            return new Protobuf.UpdateMediaFlowStateRequest
            {
                MediaFlowState = MediaClientModelsAdapter.ToProto(MediaFlowState)
            };
        }

        public override void ProtoToMessage(Protobuf.UpdateMediaFlowStateRequest proto)
        {
            AssertNotNull(proto, "proto");

            MediaFlowState = MediaClientModelsAdapter.ToModel(proto.MediaFlowState);
        }
    }
}
