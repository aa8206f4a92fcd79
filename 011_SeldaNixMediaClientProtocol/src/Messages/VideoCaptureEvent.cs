namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using VideoCaptureEventArgs = SeldaNix.MediaClient.Events.VideoCaptureEventArgs;

    /// <summary>
    /// The message used to api a <see cref="VideoCaptureEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.VideoCaptureEvent)]
    public class VideoCaptureEvent : Message<Protobuf.VideoCaptureEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public VideoCaptureEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.VideoCaptureEvent MessageToProto()
        {
            return new Protobuf.VideoCaptureEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.VideoCaptureEvent proto)
        {
            AssertNotNull(proto, "proto");
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
