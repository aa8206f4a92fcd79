namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using MediaDeviceEventArgs = SeldaNix.MediaClient.Events.MediaDeviceEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaDeviceEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaDeviceEvent)]
    public class MediaDeviceEvent : Message<Protobuf.MediaDeviceEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaDeviceEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaDeviceEvent MessageToProto()
        {
            // Builds a fresh wire object on every call, so nothing here holds on to the proto
            // after it returns. The event args pass through the shared events adapter, which keeps
            // this message and the other event messages on one mapping.
            return new Protobuf.MediaDeviceEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaDeviceEvent proto)
        {
            // Rejects a missing proto before any field is read, so the read below never touches a
            // null message.
            AssertNotNull(proto, "proto");

            // Replaces the whole EventArgs, so a reused message keeps nothing from the previous
            // read.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
