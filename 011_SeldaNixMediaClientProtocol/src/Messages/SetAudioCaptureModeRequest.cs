/*
 * Requests a new audio capture mode, translating between the model AudioCaptureMode enum and its
 * protobuf counterpart with EnumAdapter in both directions.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.SetAudioCaptureModeRequest)]
    public class SetAudioCaptureModeRequest : EmptyMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.SetAudioCaptureModeRequest>
    {
        public AudioCaptureMode AudioCaptureMode { get; set; }

        public override Protobuf.SetAudioCaptureModeRequest MessageToProto()
        {
            return new Protobuf.SetAudioCaptureModeRequest
            {
                AudioCaptureMode = EnumAdapter.ToProto(AudioCaptureMode),
            };
        }

        public override void ProtoToMessage(Protobuf.SetAudioCaptureModeRequest proto)
        {
            // The null check comes before the mapping, so a null proto throws
            // ArgumentNullException and AudioCaptureMode stays unchanged.
            AssertNotNull(proto, "proto");

            AudioCaptureMode = EnumAdapter.ToModel(proto.AudioCaptureMode);
        }
    }
}
