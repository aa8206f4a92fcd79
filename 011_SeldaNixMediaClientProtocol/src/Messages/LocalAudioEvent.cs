namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using LocalAudioEventArgs = SeldaNix.MediaClient.Events.LocalAudioEventArgs;

    /// <summary>
    /// The message used to api a <see cref="LocalAudioEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.LocalAudioEvent)]
    public class LocalAudioEvent : Message<Protobuf.LocalAudioEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public LocalAudioEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.LocalAudioEvent MessageToProto()
        {
            return new Protobuf.LocalAudioEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.LocalAudioEvent proto)
        {
            AssertNotNull(proto, "proto");
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
