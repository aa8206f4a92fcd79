namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using VideoResourcesLimitedEventArgs = SeldaNix.MediaClient.Events.VideoResourcesLimitedEventArgs;

    /// <summary>
    /// The message used to api a <see cref="VideoResourcesLimitedEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.VideoResourcesLimitedEvent)]
    public class VideoResourcesLimitedEvent : Message<Protobuf.VideoResourcesLimitedEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public VideoResourcesLimitedEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.VideoResourcesLimitedEvent MessageToProto()
        {
            // Carries only the converted event args. Any extra detail about the limit must be
            // added through the adapter.
            return new Protobuf.VideoResourcesLimitedEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.VideoResourcesLimitedEvent proto)
        {
            // A null proto fails here rather than on the field access below.
            AssertNotNull(proto, "proto");

            // Replaces EventArgs with the model rebuilt from the wire form.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
