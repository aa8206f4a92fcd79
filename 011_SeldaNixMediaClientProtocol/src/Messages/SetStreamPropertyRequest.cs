/*
 * Sends one property container to one media stream and returns whether the change was handled. The
 * request converts both its key and its PropertyObject through MediaClientModelsAdapter. The
 * response is a ResponseMessage whose value is a plain bool, exposed as Handled.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.SetStreamPropertyRequest)]
    public class SetStreamPropertyRequest : Message<Protobuf.SetStreamPropertyRequest>
    {

        /// <summary>
        /// identifier of the target media stream
        /// </summary>
        public MediaStreamKey MediaStreamKey { get; set; }

        /// <summary>
        /// a key-value pair property container
        /// </summary>
        public PropertyObject PropertyObject { get; set; }


        public override Protobuf.SetStreamPropertyRequest MessageToProto()
        {
            // The proto names the key field StreamKey while the model calls it MediaStreamKey;
            // ProtoToMessage reads the same StreamKey field.
            return new Protobuf.SetStreamPropertyRequest
            {
                StreamKey         = MediaClientModelsAdapter.ToProto(this.MediaStreamKey),
                PropertyObject    = MediaClientModelsAdapter.ToProto(this.PropertyObject)
            };
        }

        public override void ProtoToMessage(Protobuf.SetStreamPropertyRequest proto)
        {
            AssertNotNull(proto, "proto");

            this.MediaStreamKey = MediaClientModelsAdapter.ToModel(proto.StreamKey);
            this.PropertyObject = MediaClientModelsAdapter.ToModel(proto.PropertyObject);
        }
    }

    [Message(MessageType = MessageType.SetStreamPropertyResponse)]
    public class SetStreamPropertyResponse : ResponseMessage<Protobuf.SetStreamPropertyResponse, bool>
    {
        /// <summary>
        /// A named view of the base Value, which gives the bool its meaning for callers.
        /// </summary>
        public bool Handled
        {
            get
            {
                return this.Value;
            }
        }

        /// <summary>
        /// Handled is written as its own field next to Result, so both are sent even when the
        /// outcome is a failure.
        /// </summary>
        public override Protobuf.SetStreamPropertyResponse MessageToProto()
        {
            return new Protobuf.SetStreamPropertyResponse
            {
                Result  = ResultAdapter.ToProto(this.Result),
                Handled = this.Handled
            };
        }

        public override void ProtoToMessage(Protobuf.SetStreamPropertyResponse proto)
        {
            AssertNotNull(proto, "proto");

            // The decoded outcome and the proto's Handled flag are stored together as a new
            // Result<bool>, which replaces any earlier Result.
            this.Result = new Result<bool>(
                ResultAdapter.ToModel(proto.Result),
                proto.Handled);
        }
    }
}
