namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using RemoteVideoEventArgs = SeldaNix.MediaClient.Events.RemoteVideoEventArgs;

    /// <summary>
    /// The message used to api a <see cref="RemoteVideoEvent"/> event.
    /// </summary>
    [Message(MessageType = MessageType.RemoteVideoEvent)]
    public class RemoteVideoEvent : Message<Protobuf.RemoteVideoEvent>
    {
        /// <summary>
        /// The event args.
        /// </summary>
        public RemoteVideoEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.RemoteVideoEvent MessageToProto()
        {
            return new Protobuf.RemoteVideoEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.RemoteVideoEvent proto)
        {
            AssertNotNull(proto, "proto");
            this.EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
