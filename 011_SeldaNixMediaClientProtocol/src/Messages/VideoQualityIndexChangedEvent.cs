namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using VideoQualityIndexChangedEventArgs = SeldaNix.MediaClient.Events.VideoQualityIndexChangedEventArgs;

    /// <summary>
    /// The message used to api a <see cref="VideoQualityIndexChangedEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.VideoQualityIndexChangedEvent)]
    public class VideoQualityIndexChangedEvent : Message<Protobuf.VideoQualityIndexChangedEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public VideoQualityIndexChangedEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.VideoQualityIndexChangedEvent MessageToProto()
        {
            // The quality index travels inside the event args and is mapped by the shared adapter.
            // Changing its range or type means changing it there.
            return new Protobuf.VideoQualityIndexChangedEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.VideoQualityIndexChangedEvent proto)
        {
            // Guards the EventArgs read below against a null proto.
            AssertNotNull(proto, "proto");

            // Assigns the converted args outright. A reused message carries no earlier index.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
