/*
 * Sends new video stream layout settings as a single object. The model property
 * VideoStreamLayoutSettings maps to a proto field named Settings, and both directions go through
 * MediaClientModelsAdapter. ProtoToMessage calls AssertNotNull on the proto before it overwrites
 * the property.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.UpdateVideoStreamLayoutSettingsRequest)]
    public class UpdateVideoStreamLayoutSettingsRequest : Message<Protobuf.UpdateVideoStreamLayoutSettingsRequest>
    {
        /// <summary>
        /// Used to update video stream layout settings,
        /// such as using of VNFs and so on.
        /// </summary>
        public VideoStreamLayoutSettings VideoStreamLayoutSettings { get; set; }

        public override Protobuf.UpdateVideoStreamLayoutSettingsRequest MessageToProto()
        {
            return new Protobuf.UpdateVideoStreamLayoutSettingsRequest
            {
                Settings = MediaClientModelsAdapter.ToProto(VideoStreamLayoutSettings)
            };
        }

        public override void ProtoToMessage(Protobuf.UpdateVideoStreamLayoutSettingsRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Replaces the whole settings object; it does not merge into the existing one.
            this.VideoStreamLayoutSettings = MediaClientModelsAdapter.ToModel(proto.Settings);
        }
    }
}
