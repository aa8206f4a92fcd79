namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;

    /// <summary>
    /// The message used to request muting of hardware device.
    /// </summary>
    [Message(MessageType = MessageType.MuteHardwareDeviceRequest)]
    public class MuteHardwareDeviceRequest : Message<Protobuf.MuteHardwareDeviceRequest>
    {
        /// <summary>
        /// The mute state.
        /// </summary>
        public bool MuteState { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MuteHardwareDeviceRequest MessageToProto()
        {
            // Sends only the mute flag, and false is also what a receiver reads when the field was
            // never set.
            return new Protobuf.MuteHardwareDeviceRequest
            {
                MuteState = this.MuteState,
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MuteHardwareDeviceRequest proto)
        {
            // Rejects a null proto before the flag is read.
            AssertNotNull(proto, "proto");
            // Direct copy. A missing wire field comes through as false under protobuf's default.
            this.MuteState = proto.MuteState;
        }
    }
}
