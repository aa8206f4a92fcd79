namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using MediaSessionDisconnectedEventArgs = SeldaNix.MediaClient.Events.MediaSessionDisconnectedEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaSessionDisconnectedEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaSessionDisconnectedEvent)]
    public class MediaSessionDisconnectedEvent : Message<Protobuf.MediaSessionDisconnectedEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaSessionDisconnectedEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaSessionDisconnectedEvent MessageToProto()
        {
            // The disconnect details travel only inside the converted event args. This message
            // adds no fields of its own.
            return new Protobuf.MediaSessionDisconnectedEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaSessionDisconnectedEvent proto)
        {
            // A null proto is refused here before its EventArgs field is touched.
            AssertNotNull(proto, "proto");

            // Assigns whatever the adapter builds. Nothing from a previous read is merged into it.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
