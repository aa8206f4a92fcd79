/*
 * Requests the start of a content share, carrying ContentShareSettings that
 * MediaClientModelsAdapter turns into the protobuf form on send and back into the model on
 * receipt.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.StartContentShareRequest)]
    public class StartContentShareRequest : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.StartContentShareRequest>
    {
        public ContentShareSettings Settings { get; set; }

        public override Protobuf.StartContentShareRequest MessageToProto()
        {
            return new Protobuf.StartContentShareRequest
            {
                Settings = MediaClientModelsAdapter.ToProto(Settings),
            };
        }

        public override void ProtoToMessage(Protobuf.StartContentShareRequest proto)
        {
            // Rejects a null proto with ArgumentNullException, so the adapter is never handed a
            // missing message.
            AssertNotNull(proto, "proto");

            Settings = MediaClientModelsAdapter.ToModel(proto.Settings);
        }
    }
}
