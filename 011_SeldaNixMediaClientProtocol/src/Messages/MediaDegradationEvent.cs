namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using MediaDegradationEventArgs = SeldaNix.MediaClient.Events.MediaDegradationEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaDegradationEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaDegradationEvent)]
    public class MediaDegradationEvent : Message<Protobuf.MediaDegradationEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaDegradationEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaDegradationEvent MessageToProto()
        {
            // Degradation details travel inside the converted event args. Any new field must be
            // added in the adapter.
            return new Protobuf.MediaDegradationEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaDegradationEvent proto)
        {
            // Guards against a null proto before reading its EventArgs.
            AssertNotNull(proto, "proto");

            // EventArgs is rebuilt from the wire form and not merged with any earlier value.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
