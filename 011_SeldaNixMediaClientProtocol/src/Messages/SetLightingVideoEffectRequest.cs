/*
 * Converts a request that applies lighting video effect settings between model and protobuf form.
 * The VideoLightingEffectSettings object is converted by MediaClientModelsAdapter in each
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
    [Message(MessageType = MessageType.SetLightingVideoEffectRequest)]
    public class SetLightingVideoEffectRequest : Message<Proto.SetLightingVideoEffectRequest>
    {
        public VideoLightingEffectSettings Settings { get; set; }

        public override Proto.SetLightingVideoEffectRequest MessageToProto()
        {
            return new Proto.SetLightingVideoEffectRequest
            {
                Settings = MediaClientModelsAdapter.ToProto(Settings)
            };
        }

        public override void ProtoToMessage(Proto.SetLightingVideoEffectRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Replaces the settings with the object ToModel builds from the proto.
            this.Settings = MediaClientModelsAdapter.ToModel(proto.Settings);
        }
    }
}
