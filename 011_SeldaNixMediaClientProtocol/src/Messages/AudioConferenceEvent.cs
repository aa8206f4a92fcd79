namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using AudioConferenceEventArgs = SeldaNix.MediaClient.Events.AudioConferenceEventArgs;

    /// <summary>
    /// The message used to api an <see cref="AudioConferenceEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.AudioConferenceEvent)]
    public class AudioConferenceEvent : Message<Protobuf.AudioConferenceEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public AudioConferenceEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.AudioConferenceEvent MessageToProto()
        {
            // Only the converted event args are sent. The conference details belong to the
            // adapter's mapping.
            return new Protobuf.AudioConferenceEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.AudioConferenceEvent proto)
        {
            // Guards against a null proto before EventArgs is read.
            AssertNotNull(proto, "proto");

            // Replaces EventArgs with the adapter's model of the wire args.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
