/*
 * Carries the RdcRequestSettings of an RDC request, converting them with MediaClientModelsAdapter
 * into the protobuf message when sending and back into the model when receiving.
 */
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using MessageType = SeldaNix.MediaClient.Protocol.Packet.MessageType;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.RdcRequestRequest)]
    public class RdcRequestRequest : EmptyMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.RdcRequestRequest>
    {
        /// <summary>
        /// JsonIgnore leaves Settings out of Newtonsoft.Json serialization of this object, while
        /// MessageToProto and ProtoToMessage still convert it.
        /// </summary>
        [JsonIgnore]
        public RdcRequestSettings Settings { get; set; }

        public override Protobuf.RdcRequestRequest MessageToProto()
        {
            return new Protobuf.RdcRequestRequest
            {
                Settings = MediaClientModelsAdapter.ToProto(Settings)
            };
        }

        public override void ProtoToMessage(Protobuf.RdcRequestRequest proto)
        {
            AssertNotNull(proto, "proto");

            Settings = MediaClientModelsAdapter.ToModel(proto.Settings);
        }
    }
}
