/*
 * Describes a frame arrival with three fields: a stream key, a video frame format and a
 * contributing source number. MessageToProto and ProtoToMessage mirror each other: the two
 * structured fields go through MediaClientModelsAdapter and ContributingSource is copied
 * unchanged, so a field added here needs a matching line in both methods.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.FrameArrivedEvent)]
    public class FrameArrivedEvent : Message<Protobuf.FrameArrivedEvent>
    {
        public MediaStreamKey            MediaStreamKey { get; set; }
        public VideoFrameFormat          VideoFrameFormat { get; set; }
        /// <summary>
        /// An unsigned 32-bit value copied as is in both directions, with no adapter between model
        /// and proto.
        /// </summary>
        public uint                      ContributingSource { get; set; }

        public override Protobuf.FrameArrivedEvent MessageToProto()
        {
            return new Protobuf.FrameArrivedEvent
            {
                MediaStreamKey      = MediaClientModelsAdapter.ToProto(MediaStreamKey),
                VideoFrameFormat    = MediaClientModelsAdapter.ToProto(VideoFrameFormat),
                ContributingSource  = ContributingSource
            };
        }

        public override void ProtoToMessage(Protobuf.FrameArrivedEvent proto)
        {
            AssertNotNull(proto, "proto");

            this.MediaStreamKey     = MediaClientModelsAdapter.ToModel(proto.MediaStreamKey);
            this.VideoFrameFormat   = MediaClientModelsAdapter.ToModel(proto.VideoFrameFormat);
            this.ContributingSource = proto.ContributingSource;
        }
    }
}
