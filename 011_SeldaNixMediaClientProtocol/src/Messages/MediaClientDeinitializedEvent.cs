namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using MediaClientDeinitializedEventArgs = SeldaNix.MediaClient.Events.MediaClientDeinitializedEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaClientDeinitializedEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaClientDeinitializedEvent)]
    public class MediaClientDeinitializedEvent : Message<Protobuf.MediaClientDeinitializedEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaClientDeinitializedEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaClientDeinitializedEvent MessageToProto()
        {
            return new Protobuf.MediaClientDeinitializedEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaClientDeinitializedEvent proto)
        {
            AssertNotNull(proto, "proto");
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
