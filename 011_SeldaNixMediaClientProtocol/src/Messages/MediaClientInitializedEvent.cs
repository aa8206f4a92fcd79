namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using MediaClientInitializedEventArgs = SeldaNix.MediaClient.Events.MediaClientInitializedEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaClientInitializedEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaClientInitializedEvent)]
    public class MediaClientInitializedEvent : Message<Protobuf.MediaClientInitializedEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaClientInitializedEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaClientInitializedEvent MessageToProto()
        {
            return new Protobuf.MediaClientInitializedEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaClientInitializedEvent proto)
        {
            AssertNotNull(proto, "proto");
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
