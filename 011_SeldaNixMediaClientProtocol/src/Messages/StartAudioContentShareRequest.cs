namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using DTO = SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// The message used to api a <see cref="StartAudioContentShareRequest"/> request.
    /// </summary>
    [Message(MessageType = MessageType.StartAudioContentShareRequest)]
    public class StartAudioContentShareRequest : Message<Protobuf.StartAudioContentShareRequest>
    {
        /// <summary>
        /// The settings for the request.
        /// </summary>
        public DTO.AudioContentShareSettings Settings { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.StartAudioContentShareRequest MessageToProto()
        {
            return new Protobuf.StartAudioContentShareRequest
            {
                Settings = MediaClientModelsAdapter.ToProto(this.Settings),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.StartAudioContentShareRequest proto)
        {
            AssertNotNull(proto, "proto");
            this.Settings = MediaClientModelsAdapter.ToModel(proto.Settings);
        }
    }
}
