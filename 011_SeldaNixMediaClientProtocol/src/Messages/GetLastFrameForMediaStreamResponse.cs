/*
 * Converts the latest-frame response for a media stream to and from protobuf. Encoding writes the
 * status through ResultAdapter and the frame through MediaClientModelsAdapter; decoding combines
 * both into one Result<VideoFrameData> assigned to Result.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.GetLastFrameForMediaStreamResponse)]
    public class GetLastFrameForMediaStreamResponse : ResponseMessage<Proto.GetLastFrameForMediaStreamResponse, VideoFrameData>
    {
        /// <summary>
        /// This class gives the frame no setter; it reads the inherited Value.
        /// </summary>
        public VideoFrameData VideoFrameData { get { return this.Value; } }

        public override Proto.GetLastFrameForMediaStreamResponse MessageToProto()
        {
            return new Proto.GetLastFrameForMediaStreamResponse
            {
                Result = ResultAdapter.ToProto(this.Result),
                VideoFrameData = MediaClientModelsAdapter.ToProto(VideoFrameData)
            };
        }

        public override void ProtoToMessage(Proto.GetLastFrameForMediaStreamResponse proto)
        {
            AssertNotNull(proto, "proto");

            // Status and frame are decoded together into a new Result, so they always come from
            // the same proto.
            Result = new Result<VideoFrameData>(ResultAdapter.ToModel(proto.Result), MediaClientModelsAdapter.ToModel(proto.VideoFrameData));
        }
    }
}
