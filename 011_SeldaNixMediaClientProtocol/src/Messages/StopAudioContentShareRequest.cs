namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;

    /// <summary>
    /// The message used to request stopping the audio content share.
    /// </summary>
    [Message(MessageType = MessageType.StopAudioContentShareRequest)]
    public class StopAudioContentShareRequest : EmptyMessage<Protobuf.StopAudioContentShareRequest>
    {
    }
}
