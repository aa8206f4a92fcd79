namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using AnalyticsDataEventArgs = SeldaNix.MediaClient.Events.AnalyticsDataEventArgs;

    /// <summary>
    /// The message used to api a <see cref="AnalyticsDataEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.AnalyticsDataEvent)]
    public class AnalyticsDataEvent : Message<Protobuf.AnalyticsDataEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public AnalyticsDataEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.AnalyticsDataEvent MessageToProto()
        {
            // Analytics data is wrapped as converted event args, built new each call.
            return new Protobuf.AnalyticsDataEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.AnalyticsDataEvent proto)
        {
            // Rejects a null proto before its field is read.
            AssertNotNull(proto, "proto");

            // EventArgs is overwritten, so earlier analytics data is not merged into the new read.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
