/*
 * Converts a request that sets the mirror mode of the video preview between model and protobuf
 * form. The MirrorViewMode enum is mapped through EnumAdapter in each direction. ToString adds the
 * mode for logging.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.SetVideoPreviewMirrorModeRequest)]
    public class SetVideoPreviewMirrorModeRequest : Message<Proto.SetVideoPreviewMirrorModeRequest>
    {
        public MirrorViewMode MirrorViewMode { get; set; }

        /// <summary>
        /// The enum is appended by its member name; with a member named Mirrored the result would
        /// be "SetVideoPreviewMirrorModeRequest[MirrorViewMode = Mirrored]".
        /// </summary>
        public override string ToString()
        {
            return GetType().Name + "[MirrorViewMode = " + MirrorViewMode + "]";
        }

        public override Proto.SetVideoPreviewMirrorModeRequest MessageToProto()
        {
            return new Proto.SetVideoPreviewMirrorModeRequest
            {
                MirrorViewMode = EnumAdapter.ToProto(MirrorViewMode)
            };
        }

        public override void ProtoToMessage(Proto.SetVideoPreviewMirrorModeRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Uses EnumAdapter rather than a cast, so the model and proto enums are matched by
            // that mapping, not by numeric value.
            MirrorViewMode = EnumAdapter.ToModel(proto.MirrorViewMode);
        }
    }
}
