namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using MediaDeviceAttachedEventArgs = SeldaNix.MediaClient.Events.MediaDeviceAttachedEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaDeviceAttachedEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaDeviceAttachedEvent)]
    public class MediaDeviceAttachedEvent : Message<Protobuf.MediaDeviceAttachedEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaDeviceAttachedEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaDeviceAttachedEvent MessageToProto()
        {
            // The attached-device details are mapped by the shared events adapter. This message
            // only wraps them.
            return new Protobuf.MediaDeviceAttachedEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaDeviceAttachedEvent proto)
        {
            // A null proto is refused before its field is dereferenced.
            AssertNotNull(proto, "proto");

            // Replaces EventArgs with a freshly converted model on every read.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
