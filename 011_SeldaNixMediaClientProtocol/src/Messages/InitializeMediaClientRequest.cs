namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using DTO = SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// The message used to api a <see cref="InitializeMediaClientRequest"/> request.
    /// </summary>
    [Message(MessageType = MessageType.InitializeMediaClientRequest)]
    public class InitializeMediaClientRequest : Message<Protobuf.InitializeMediaClientRequest>
    {
        /// <summary>
        /// The settings for the request.
        /// </summary>
        public DTO.MediaClientInitializationSettings Settings { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.InitializeMediaClientRequest MessageToProto()
        {
            return new Protobuf.InitializeMediaClientRequest
            {
                MediaClientInitializationSettings = MediaClientModelsAdapter.ToProto(this.Settings),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.InitializeMediaClientRequest proto)
        {
            AssertNotNull(proto, "proto");
            this.Settings = MediaClientModelsAdapter.ToModel(proto.MediaClientInitializationSettings);
        }
    }
}
