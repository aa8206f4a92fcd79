namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using MediaSessionConnectedEventArgs = SeldaNix.MediaClient.Events.MediaSessionConnectedEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaSessionConnectedEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaSessionConnectedEvent)]
    public class MediaSessionConnectedEvent : Message<Protobuf.MediaSessionConnectedEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaSessionConnectedEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaSessionConnectedEvent MessageToProto()
        {
            // Wraps the converted event args in a new wire object on each call. This class keeps
            // no reference to it.
            return new Protobuf.MediaSessionConnectedEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaSessionConnectedEvent proto)
        {
            // Fails fast on a null proto, which keeps the EventArgs read below from dereferencing
            // null.
            AssertNotNull(proto, "proto");

            // EventArgs is replaced entirely, so state from an earlier read never leaks into this
            // one.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
