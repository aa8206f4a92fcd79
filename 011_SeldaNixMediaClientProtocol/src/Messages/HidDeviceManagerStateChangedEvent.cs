namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using HidDeviceManagerStateChangedEventArgs = SeldaNix.MediaClient.Events.HidDeviceManagerStateChangedEventArgs;

    /// <summary>
    /// The message used to api a <see cref="HidDeviceManagerStateChangedEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.HidDeviceManagerStateChangedEvent)]
    public class HidDeviceManagerStateChangedEvent : Message<Protobuf.HidDeviceManagerStateChangedEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public HidDeviceManagerStateChangedEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.HidDeviceManagerStateChangedEvent MessageToProto()
        {
            // Only the event args are carried, so the class name and the message type attribute
            // are what tell this event apart from the other event messages on the channel.
            return new Protobuf.HidDeviceManagerStateChangedEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.HidDeviceManagerStateChangedEvent proto)
        {
            // A null proto is rejected up front so the conversion below always has a message to
            // read from.
            AssertNotNull(proto, "proto");

            // Replaces EventArgs entirely. The model is rebuilt by the shared adapter rather than
            // copied field by field here.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
