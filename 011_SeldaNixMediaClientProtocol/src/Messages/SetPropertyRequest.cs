/*
 * Converts a request that sets a property between model and protobuf form. The PropertyObject is
 * converted by MediaClientModelsAdapter in each direction.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.SetPropertyRequest)]
    public class SetPropertyRequest : Message<Proto.SetPropertyRequest>
    {
        public PropertyObject PropertyObject { get; set; }

        public override Proto.SetPropertyRequest MessageToProto()
        {
            return new Proto.SetPropertyRequest
            {
                PropertyObject = MediaClientModelsAdapter.ToProto(PropertyObject),
            };
        }

        public override void ProtoToMessage(Proto.SetPropertyRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Replaces the property object with the one ToModel builds from the proto.
            PropertyObject = MediaClientModelsAdapter.ToModel(proto.PropertyObject);
        }
    }
}
