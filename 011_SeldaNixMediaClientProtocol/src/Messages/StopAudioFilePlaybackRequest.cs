/*
 * Declares the stop-audio-file-playback request; it adds no fields and binds its MessageType
 * through the attribute.
 */
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.StopAudioFilePlaybackRequest)]
    public class StopAudioFilePlaybackRequest : EmptyMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.StopAudioFilePlaybackRequest>
    {
    }
}
