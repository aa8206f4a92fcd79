namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using HardwareAudioMuteEventArgs = SeldaNix.MediaClient.Events.HardwareAudioMuteEventArgs;

    /// <summary>
    /// The message used to api a <see cref="HardwareAudioMuteEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.HardwareAudioMuteEvent)]
    public class HardwareAudioMuteEvent : Message<Protobuf.HardwareAudioMuteEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public HardwareAudioMuteEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.HardwareAudioMuteEvent MessageToProto()
        {
            // The wire form holds only the converted event args. Any mute detail travels inside
            // them, not as a field of this message.
            return new Protobuf.HardwareAudioMuteEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.HardwareAudioMuteEvent proto)
        {
            // A null proto is refused here instead of failing later on the field access.
            AssertNotNull(proto, "proto");

            // Overwrites EventArgs outright. Whatever the adapter returns for an unset wire field
            // is what callers receive.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
