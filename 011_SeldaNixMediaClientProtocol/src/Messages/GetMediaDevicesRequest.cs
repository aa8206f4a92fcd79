namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;

    /// <summary>
    /// The message used to request the media device collection avaialable on the system.
    /// </summary>
    [Message(MessageType = MessageType.GetMediaDevicesRequest)]
    public class GetMediaDevicesRequest : EmptyMessage<Protobuf.GetMediaDevicesRequest>
    {
    }
}
