namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using MediaRecoveredEventArgs = SeldaNix.MediaClient.Events.MediaRecoveredEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaRecoveredEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaRecoveredEvent)]
    public class MediaRecoveredEvent : Message<Protobuf.MediaRecoveredEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaRecoveredEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaRecoveredEvent MessageToProto()
        {
            // Mirrors the lost-media message: only the converted event args are sent.
            return new Protobuf.MediaRecoveredEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaRecoveredEvent proto)
        {
            // Rejects a null proto before any field access.
            AssertNotNull(proto, "proto");

            // Overwrites EventArgs, so reusing this instance keeps only the latest recovery data.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
