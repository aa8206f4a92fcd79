namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using HardwareAudioOffHookEventArgs = SeldaNix.MediaClient.Events.HardwareAudioOffHookEventArgs;

    /// <summary>
    /// The message used to api a <see cref="HardwareAudioOffHookEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.HardwareAudioOffHookEvent)]
    public class HardwareAudioOffHookEvent : Message<Protobuf.HardwareAudioOffHookEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public HardwareAudioOffHookEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.HardwareAudioOffHookEvent MessageToProto()
        {
            // The mapping goes through the shared events adapter, so a change to the off-hook args
            // shape belongs there rather than in this class.
            return new Protobuf.HardwareAudioOffHookEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.HardwareAudioOffHookEvent proto)
        {
            // Guards against a null proto before its EventArgs field is dereferenced.
            AssertNotNull(proto, "proto");

            // Assigns a new model each time, so a message object read twice reflects only the
            // latest proto.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
