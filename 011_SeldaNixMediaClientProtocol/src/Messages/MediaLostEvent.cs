namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using MediaLostEventArgs = SeldaNix.MediaClient.Events.MediaLostEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaLostEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaLostEvent)]
    public class MediaLostEvent : Message<Protobuf.MediaLostEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaLostEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaLostEvent MessageToProto()
        {
            // The payload is just the converted event args, built new on each call through the
            // shared adapter.
            return new Protobuf.MediaLostEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaLostEvent proto)
        {
            // Ensures proto is present before its field is read below.
            AssertNotNull(proto, "proto");

            // Replaces EventArgs with the adapter's model of the wire args.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
