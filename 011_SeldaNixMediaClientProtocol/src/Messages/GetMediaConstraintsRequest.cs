/*
 * Pairs a request that names a media architecture with a response that returns media constraints.
 * The request converts its single value through EnumAdapter. The response keeps its outcome and
 * its constraints together as a Result<MediaConstraints>, and when serialized it splits them into
 * the proto's Result and MediaConstraints fields through ResultAdapter and
 * MediaClientModelsAdapter.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.GetMediaConstraintsRequest)]
    public class GetMediaConstraintsRequest : Message<Protobuf.GetMediaConstraintsRequest>
    {
        public MediaArchitectureType MediaArchitecture { get; set; }

        public override string ToString()
        {
            // GetType().Name takes the runtime class name, so the text reads
            // GetMediaConstraintsRequest[MediaArchitecture = ...] with the value's ToString text
            // inside.
            return GetType().Name + "[MediaArchitecture = " + this.MediaArchitecture.ToString() + "]";
        }

        public override Protobuf.GetMediaConstraintsRequest MessageToProto()
        {
            Protobuf.MediaArchitectureType mediaArchitectureProto = EnumAdapter.ToProto(this.MediaArchitecture);

            return new Protobuf.GetMediaConstraintsRequest
            {
                MediaArchitecture = mediaArchitectureProto
            };
        }

        public override void ProtoToMessage(Protobuf.GetMediaConstraintsRequest proto)
        {
            AssertNotNull(proto, "proto");

            this.MediaArchitecture    = EnumAdapter.ToModel(proto.MediaArchitecture);
        }
    }

    [Message(MessageType = MessageType.GetMediaConstraintsResponse)]
    public class GetMediaConstraintsResponse 
        : ResponseMessage<Protobuf.GetMediaConstraintsResponse, MediaConstraints>
    {
        public MediaConstraints MediaConstraints
        {
            get
            {
                // A read-only, named view of the base Value, so callers need not know the generic
                // parameter.
                return this.Value;
            }
        }

        public override Protobuf.GetMediaConstraintsResponse MessageToProto()
        {
            return new Protobuf.GetMediaConstraintsResponse
            {
                Result              = ResultAdapter.ToProto(this.Result),
                MediaConstraints    = MediaClientModelsAdapter.ToProto(this.MediaConstraints)
            };
        }

        public override void ProtoToMessage(Protobuf.GetMediaConstraintsResponse proto)
        {
            AssertNotNull(proto, "proto");

            // The outcome and the constraints are decoded separately and joined into a new Result,
            // which replaces any earlier Result as a whole.
            this.Result = new Result<MediaConstraints>(
                ResultAdapter.ToModel(proto.Result),
                MediaClientModelsAdapter.ToModel(proto.MediaConstraints));
        }

    }
}
