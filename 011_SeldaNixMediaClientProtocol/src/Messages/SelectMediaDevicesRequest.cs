namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Adapters;
    using DTO = SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// The message used to api a <see cref="SelectMediaDevicesRequest"/> event.
    /// </summary>
    [Message(MessageType = MessageType.SelectMediaDevicesRequest)]
    public class SelectMediaDevicesRequest : Message<Protobuf.SelectMediaDevicesRequest>
    {
        /// <summary>
        /// The event args of Selection.
        /// </summary>
        public DTO.MediaDeviceSelection Selection { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.SelectMediaDevicesRequest MessageToProto()
        {
            // Selection goes through the models adapter, not the events adapter, because it is a
            // DTO rather than event args.
            return new Protobuf.SelectMediaDevicesRequest
            {
                MediaDeviceSelection = MediaClientModelsAdapter.ToProto(this.Selection),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.SelectMediaDevicesRequest proto)
        {
            // The null check has to come first, since the next line reads a field of proto.
            AssertNotNull(proto, "proto");
            // Overwrites any earlier selection with the one decoded from the wire.
            this.Selection = MediaClientModelsAdapter.ToModel(proto.MediaDeviceSelection);
        }
    }
}
