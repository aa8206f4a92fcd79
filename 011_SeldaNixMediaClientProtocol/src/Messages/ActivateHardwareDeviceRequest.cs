namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;

    /// <summary>
    /// The message used to request activation of hardware device.
    /// </summary>
    [Message(MessageType = MessageType.ActivateHardwareDeviceRequest)]
    public class ActivateHardwareDeviceRequest : Message<Protobuf.ActivateHardwareDeviceRequest>
    {
        /// <summary>
        /// The mute state for activation.
        /// </summary>
        public bool MuteState { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.ActivateHardwareDeviceRequest MessageToProto()
        {
            // A plain bool maps one to one. An unset wire field reads back as false under
            // protobuf's default.
            return new Protobuf.ActivateHardwareDeviceRequest
            {
                MuteState = this.MuteState,
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.ActivateHardwareDeviceRequest proto)
        {
            // Guards the field read below against a null proto.
            AssertNotNull(proto, "proto");
            // Copied straight across. Protobuf cannot tell false from unset, so both give false
            // here.
            this.MuteState = proto.MuteState;
        }
    }
}
