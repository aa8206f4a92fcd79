namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;

    /// <summary>
    /// The message used to api a <see cref="MuteAudioRequest"/> event.
    /// </summary>
    [Message(MessageType = MessageType.MuteAudioRequest)]
    public class MuteAudioRequest : Message<Protobuf.MuteAudioRequest>
    {
        /// <summary>
        /// Whether or not the audio is muted.
        /// </summary>
        public bool Mute { get; set; }

        /// <summary>
        /// Converts this object to a string.
        /// </summary>
        /// <returns>This object as a string.</returns>
        public override string ToString()
        {
            // Shows the runtime type name, so a subclass reports its own name. The flag prints as
            // True or False.
            return GetType().Name + "[Mute = " + this.Mute + "]";
        }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.MuteAudioRequest MessageToProto()
        {
            // A single bool is sent. A receiver reads false both for "unmute" and for a field that
            // was never set.
            return new Protobuf.MuteAudioRequest
            {
                Mute = this.Mute,
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.MuteAudioRequest proto)
        {
            // Rejects a null proto before the flag is read.
            AssertNotNull(proto, "proto");

            // Copied directly. An unset wire field yields false, which means unmuted.
            this.Mute = proto.Mute;
        }
    }
}
