namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;

    /// <summary>
    /// The message used to request deactivation of hardware device.
    /// </summary>
    [Message(MessageType = MessageType.DeactivateHardwareDeviceRequest)]
    public class DeactivateHardwareDeviceRequest : EmptyMessage<Protobuf.DeactivateHardwareDeviceRequest>
    {
    }
}
