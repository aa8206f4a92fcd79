/*
 * Converts a request for the latest frame of one participant between model and protobuf form. The
 * participant is named by a key typed as CSRCKey, converted by MediaClientModelsAdapter in each
 * direction.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.GetLastFrameForParticipantRequest)]
    public class GetLastFrameForParticipantRequest : Message<Proto.GetLastFrameForParticipantRequest>
    {
        public CSRCKey ParticipantKey { get; set; }

        public override Proto.GetLastFrameForParticipantRequest MessageToProto()
        {
            return new Proto.GetLastFrameForParticipantRequest
            {
                ParticipantKey = MediaClientModelsAdapter.ToProto(ParticipantKey)
            };
        }

        public override void ProtoToMessage(Proto.GetLastFrameForParticipantRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Overwrites any key set before decoding with the key built from the proto's
            // ParticipantKey field.
            ParticipantKey = MediaClientModelsAdapter.ToModel(proto.ParticipantKey);
        }
    }
}
