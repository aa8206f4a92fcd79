/*
 * Carries a single VideoView between its model form and its protobuf form. MessageToProto converts
 * the property through VideoViewAdapter.ToProto, and ProtoToMessage calls AssertNotNull on the
 * incoming proto and then fills the property back through VideoViewAdapter.ToModel.
 */
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.DTOs;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.AddVideoViewCommand)]
    public class AddVideoViewCommand : Message<Protobuf.AddVideoViewCommand>
    {
        public VideoView VideoView { get; set; }

        public override Protobuf.AddVideoViewCommand MessageToProto()
        {
            return new Protobuf.AddVideoViewCommand
            {
                VideoView = VideoViewAdapter.ToProto(this.VideoView)
            };
        }

        public override void ProtoToMessage(Protobuf.AddVideoViewCommand proto)
        {
            AssertNotNull(proto, "proto");

            this.VideoView = VideoViewAdapter.ToModel(proto.VideoView);
        }
    }
}
