namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;

    /// <summary>
    /// The message used to request deinitialization of the media client.
    /// </summary>
    [Message(MessageType = MessageType.DeinitializeMediaClientRequest)]
    public class DeinitializeMediaClientRequest : EmptyMessage<Protobuf.DeinitializeMediaClientRequest>
    {
    }
}
