/*
 * Covers video receive quality: one request that sets it, and a request and response pair that
 * asks for the maximum quality index. Both values, VideoQuality and VideoQualityIndex, pass
 * between model and proto only through EnumAdapter. The response carries its index inside a
 * Result<VideoQualityIndex> together with the outcome.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.SetVideoReceiveQualityRequest)]
    public class SetVideoReceiveQualityRequest : Message<Protobuf.SetVideoReceiveQualityRequest>
    {
        /// <summary>
        /// Receive video quality.
        /// </summary>
        public VideoQuality VideoReceiveQuality { get; set; }

        public override string ToString()
        {
            // The output reads SetVideoReceiveQualityRequest[VideoReceiveQuality = ...] with the
            // value's ToString text inside; the type name comes from the runtime type.
            return GetType().Name + "[VideoReceiveQuality = " + this.VideoReceiveQuality.ToString() + "]";
        }

        public override Protobuf.SetVideoReceiveQualityRequest MessageToProto()
        {
            Protobuf.VideoQuality videoQualityProto = EnumAdapter.ToProto(this.VideoReceiveQuality);

            return new Protobuf.SetVideoReceiveQualityRequest
            {
                VideoQuality = videoQualityProto
            };
        }

        public override void ProtoToMessage(Protobuf.SetVideoReceiveQualityRequest proto)
        {
            AssertNotNull(proto, "proto");

            this.VideoReceiveQuality    = EnumAdapter.ToModel(proto.VideoQuality);
        }
    }

    /// <summary>
    /// The query has no fields; the response below carries the answer.
    /// </summary>
    [Message(MessageType = MessageType.GetMaxVideoQualityIndexRequest)]
    public class GetMaxVideoQualityIndexRequest : EmptyMessage<Protobuf.GetMaxVideoQualityIndexRequest>
    {
    }

    [Message(MessageType = MessageType.GetMaxVideoQualityIndexResponse)]
    public class GetMaxVideoQualityIndexResponse 
        : ResponseMessage<Protobuf.GetMaxVideoQualityIndexResponse, VideoQualityIndex>
    {
        /// <summary>
        /// A named view of the base Value, so callers can read the index without knowing the
        /// generic parameter.
        /// </summary>
        public VideoQualityIndex VideoQualityIndex
        {
            get
            {
                return this.Value;
            }
        }

        public override Protobuf.GetMaxVideoQualityIndexResponse MessageToProto()
        {
            return new Protobuf.GetMaxVideoQualityIndexResponse
            {
                Result              = ResultAdapter.ToProto(this.Result),
                VideoQualityIndex   = EnumAdapter.ToProto(this.VideoQualityIndex)
            };
        }

        public override void ProtoToMessage(Protobuf.GetMaxVideoQualityIndexResponse proto)
        {
            AssertNotNull(proto, "proto");

            // The index is decoded through EnumAdapter and stored with the outcome as a new
            // Result, which replaces any earlier one.
            this.Result = new Result<VideoQualityIndex>(
                ResultAdapter.ToModel(proto.Result),
                EnumAdapter.ToModel(proto.VideoQualityIndex));
        }

    }
}
