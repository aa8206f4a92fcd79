namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using DTO = SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// The message used to api a <see cref="CreateMediaClientRequest"/> request.
    /// </summary>
    [Message(MessageType = MessageType.CreateMediaClientRequest)]
    public class CreateMediaClientRequest : Message<Protobuf.CreateMediaClientRequest>
    {
        /// <summary>
        /// The settings for the request.
        /// </summary>
        public DTO.MediaClientSettings Settings { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.CreateMediaClientRequest MessageToProto()
        {
            return new Protobuf.CreateMediaClientRequest
            {
                MediaClientSettings = MediaClientModelsAdapter.ToProto(this.Settings),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.CreateMediaClientRequest proto)
        {
            AssertNotNull(proto, "proto");
            this.Settings = MediaClientModelsAdapter.ToModel(proto.MediaClientSettings);
        }
    }
}
