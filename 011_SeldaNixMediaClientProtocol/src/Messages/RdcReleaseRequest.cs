/*
 * Carries the identifier string of an RDC release request, copied unchanged between the property
 * and the protobuf field in both directions.
 */
using SeldaNix.MediaClient.Protocol.Packet;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.RdcReleaseRequest)]
    public class RdcReleaseRequest : EmptyMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.RdcReleaseRequest>
    {
        /// <summary>
        /// JsonIgnore excludes this from Newtonsoft.Json output; the protobuf conversion below
        /// still copies it.
        /// </summary>
        [JsonIgnore]
        public string Guid { get; set; }

        public override Protobuf.RdcReleaseRequest MessageToProto()
        {
            return new Protobuf.RdcReleaseRequest
            {
                Guid = Guid
            };
        }

        public override void ProtoToMessage(Protobuf.RdcReleaseRequest proto)
        {
            AssertNotNull(proto, "proto");

            Guid = proto.Guid;
        }
    }
}
