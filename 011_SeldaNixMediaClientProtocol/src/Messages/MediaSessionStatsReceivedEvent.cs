namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using MediaSessionStatisticsEventArgs = SeldaNix.MediaClient.Events.MediaSessionStatisticsEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaSessionStatsReceivedEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaSessionStatsReceivedEvent)]
    public class MediaSessionStatsReceivedEvent : Message<Protobuf.MediaSessionStatsReceivedEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaSessionStatisticsEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaSessionStatsReceivedEvent MessageToProto()
        {
            return new Protobuf.MediaSessionStatsReceivedEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaSessionStatsReceivedEvent proto)
        {
            AssertNotNull(proto, "proto");
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
