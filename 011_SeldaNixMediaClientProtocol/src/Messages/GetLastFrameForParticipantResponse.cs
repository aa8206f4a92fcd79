/*
 * Converts the latest-frame response for a participant to and from protobuf. Encoding writes the
 * status through ResultAdapter and the frame through MediaClientModelsAdapter; decoding rebuilds
 * both into a single Result<VideoFrameData>.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.GetLastFrameForParticipantResponse)]
    public class GetLastFrameForParticipantResponse : ResponseMessage<Proto.GetLastFrameForParticipantResponse, VideoFrameData>
    {
        /// <summary>
        /// This class gives the frame no setter; it reads the inherited Value.
        /// </summary>
        public VideoFrameData VideoFrameData { get { return this.Value; } }

        public override Proto.GetLastFrameForParticipantResponse MessageToProto()
        {
            return new Proto.GetLastFrameForParticipantResponse
            {
                Result = ResultAdapter.ToProto(this.Result),
                VideoFrameData = MediaClientModelsAdapter.ToProto(VideoFrameData)
            };
        }

        public override void ProtoToMessage(Proto.GetLastFrameForParticipantResponse proto)
        {
            AssertNotNull(proto, "proto");

            // Status and frame are set together through a new Result, so a decoded message never
            // mixes them with earlier values.
            Result = new Result<VideoFrameData>(ResultAdapter.ToModel(proto.Result), MediaClientModelsAdapter.ToModel(proto.VideoFrameData));
        }
    }
}
