namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using ContentStreamEventArgs = SeldaNix.MediaClient.Events.ContentStreamEventArgs;

    /// <summary>
    /// The message used to api a <see cref="ContentStreamEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.ContentStreamEvent)]
    public class ContentStreamEvent : Message<Protobuf.ContentStreamEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public ContentStreamEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.ContentStreamEvent MessageToProto()
        {
            return new Protobuf.ContentStreamEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.ContentStreamEvent proto)
        {
            AssertNotNull(proto, "proto");
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
