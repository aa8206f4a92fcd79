/*
 * Requests playback of an audio file, converting AudioFilePlaybackSettings into the protobuf
 * message and back with MediaClientModelsAdapter; it derives directly from Message<TProto>.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.StartAudioFilePlaybackRequest)]
    public class StartAudioFilePlaybackRequest : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.StartAudioFilePlaybackRequest>
    {
        public AudioFilePlaybackSettings AudioFilePlaybackSettings { get; set; }

        public override Protobuf.StartAudioFilePlaybackRequest MessageToProto()
        {
            return new Protobuf.StartAudioFilePlaybackRequest
            {
                AudioFilePlaybackSettings = MediaClientModelsAdapter.ToProto(AudioFilePlaybackSettings),
            };
        }

        public override void ProtoToMessage(Protobuf.StartAudioFilePlaybackRequest proto)
        {
            // A null proto throws ArgumentNullException before the settings are converted, leaving
            // the previous settings in place.
            AssertNotNull(proto, "proto");

            AudioFilePlaybackSettings = MediaClientModelsAdapter.ToModel(proto.AudioFilePlaybackSettings);
        }
    }
}
