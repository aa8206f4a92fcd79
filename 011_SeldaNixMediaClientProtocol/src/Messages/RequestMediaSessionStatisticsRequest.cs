namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;

    /// <summary>
    /// The message used to request the media session statistics, which come back as a MediaSessionStatsReceivedEvent.
    /// </summary>
    [Message(MessageType = MessageType.RequestMediaSessionStatisticsRequest)]
    public class RequestMediaSessionStatisticsRequest : EmptyMessage<Protobuf.RequestMediaSessionStatisticsRequest>
    {
    }
}
