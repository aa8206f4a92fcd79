/*
 * Carries the RdcGrantSettings of an RDC grant status request and maps them to and from the
 * protobuf type with MediaClientModelsAdapter. It overrides both conversion methods of its
 * EmptyMessage base.
 */
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using MessageType = SeldaNix.MediaClient.Protocol.Packet.MessageType;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.RdcGrantStatusRequest)]
    public class RdcGrantStatusRequest : EmptyMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.RdcGrantStatusRequest>
    {
        /// <summary>
        /// JsonIgnore keeps Settings out of Newtonsoft.Json serialization of this object; the
        /// protobuf conversion below still carries it.
        /// </summary>
        [JsonIgnore]
        public RdcGrantSettings Settings { get; set; }

        public override Protobuf.RdcGrantStatusRequest MessageToProto()
        {
            return new Protobuf.RdcGrantStatusRequest
            {
                Settings = MediaClientModelsAdapter.ToProto(Settings)
            };
        }

        public override void ProtoToMessage(Protobuf.RdcGrantStatusRequest proto)
        {
            AssertNotNull(proto, "proto");

            Settings = MediaClientModelsAdapter.ToModel(proto.Settings);
        }
    }
}
