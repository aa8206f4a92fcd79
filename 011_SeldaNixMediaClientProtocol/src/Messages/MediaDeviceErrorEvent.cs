namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using SeldaNix.MediaClient.Events;
    using MediaDeviceErrorEventArgs = SeldaNix.MediaClient.Events.MediaDeviceErrorEventArgs;

    /// <summary>
    /// The message used to api a <see cref="MediaDeviceErrorEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MediaDeviceErrorEvent)]
    public class MediaDeviceErrorEvent : Message<Protobuf.MediaDeviceErrorEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public MediaDeviceErrorEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MediaDeviceErrorEvent MessageToProto()
        {
            // The error details live only in the converted event args, built new each call.
            return new Protobuf.MediaDeviceErrorEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MediaDeviceErrorEvent proto)
        {
            // Rejects a null proto up front so the read below can rely on it.
            AssertNotNull(proto, "proto");

            // Overwrites EventArgs, so stale error data from a reused instance is never kept.
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
