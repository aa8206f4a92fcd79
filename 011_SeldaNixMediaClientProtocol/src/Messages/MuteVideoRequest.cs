namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;

    /// <summary>
    /// The message used to api a <see cref="MuteVideoRequest"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MuteVideoRequest)]
    public class MuteVideoRequest : Message<Protobuf.MuteVideoRequest>
    {
        /// <summary>
        /// Whether or not the video is muted.
        /// </summary>
        public bool Mute { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MuteVideoRequest MessageToProto()
        {
            // Like the audio request, only the flag is sent, and false is also the wire default.
            return new Protobuf.MuteVideoRequest
            {
                Mute = this.Mute,
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MuteVideoRequest proto)
        {
            // Guards the flag read below against a null proto.
            AssertNotNull(proto, "proto");

            // Direct copy. A missing field reads as false, so video is treated as unmuted.
            this.Mute = proto.Mute;
        }
    }
}
