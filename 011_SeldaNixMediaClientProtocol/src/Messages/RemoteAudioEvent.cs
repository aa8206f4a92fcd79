namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using RemoteAudioEventArgs = SeldaNix.MediaClient.Events.RemoteAudioEventArgs;

    /// <summary>
    /// The message used to api a <see cref="RemoteAudioEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.RemoteAudioEvent)]
    public class RemoteAudioEvent : Message<Protobuf.RemoteAudioEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public RemoteAudioEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.RemoteAudioEvent MessageToProto()
        {
            return new Protobuf.RemoteAudioEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.RemoteAudioEvent proto)
        {
            AssertNotNull(proto, "proto");
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
