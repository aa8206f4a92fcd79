namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using LocalVideoEventArgs = SeldaNix.MediaClient.Events.LocalVideoEventArgs;

    /// <summary>
    /// The message used to api a <see cref="LocalVideoEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.LocalVideoEvent)]
    public class LocalVideoEvent : Message<Protobuf.LocalVideoEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public LocalVideoEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.LocalVideoEvent MessageToProto()
        {
            return new Protobuf.LocalVideoEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.LocalVideoEvent proto)
        {
            AssertNotNull(proto, "proto");
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
