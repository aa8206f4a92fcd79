namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using DTO = SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// The message which holds the StartContentShareResponse data.
    /// </summary>
    [Message(MessageType = MessageType.StartContentShareResponse)]
    public class StartContentShareResponse : ResponseMessage<Protobuf.StartContentShareResponse, DTO.ContentShareInfo>
    {
        /// <summary>
        /// Gets the content share info.
        /// </summary>
        public DTO.ContentShareInfo ContentShareInfo => Value;

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.StartContentShareResponse MessageToProto()
        {
            return new Protobuf.StartContentShareResponse
            {
                Result = ResultAdapter.ToProto(this.Result),
                ContentShareInfo = MediaClientModelsAdapter.ToProto(ContentShareInfo),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto"> The proto object.</param>
        public override void ProtoToMessage(Protobuf.StartContentShareResponse proto)
        {
            AssertNotNull(proto, "proto");
            this.Result = new DTO.Result<DTO.ContentShareInfo>(ResultAdapter.ToModel(proto.Result), MediaClientModelsAdapter.ToModel(proto.ContentShareInfo));
        }
    }
}
