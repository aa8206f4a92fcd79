/*
 * Converts a request that updates video frame cache settings between model and protobuf form. The
 * VideoFrameCacheSettings object is converted by MediaClientModelsAdapter in each direction.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.UpdateVideoFrameCacheSettingsRequest)]
    public class UpdateVideoFrameCacheSettingsRequest : Message<Proto.UpdateVideoFrameCacheSettingsRequest>
    {
        public VideoFrameCacheSettings VideoFrameCacheSettings { get; set; }

        public override Proto.UpdateVideoFrameCacheSettingsRequest MessageToProto()
        {
            return new Proto.UpdateVideoFrameCacheSettingsRequest()
            {
                VideoFrameCacheSettings = MediaClientModelsAdapter.ToProto(VideoFrameCacheSettings)
            };
        }

        public override void ProtoToMessage(Proto.UpdateVideoFrameCacheSettingsRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Replaces the settings with the object ToModel builds from the proto.
            VideoFrameCacheSettings = MediaClientModelsAdapter.ToModel(proto.VideoFrameCacheSettings);
        }
    }
}
