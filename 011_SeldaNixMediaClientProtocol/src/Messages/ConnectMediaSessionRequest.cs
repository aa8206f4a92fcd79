namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Adapters;
    using DTO = SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// The message used to api a <see cref="ConnectMediaSessionRequest"/> event.
    /// </summary>
    [Message(MessageType = MessageType.ConnectMediaSessionRequest)]
    public class ConnectMediaSessionRequest : Message<Protobuf.ConnectMediaSessionRequest>
    {
        /// <summary>
        /// The settings for the request.
        /// </summary>
        public DTO.MediaSessionConnectSettings Settings { get; set; }

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.ConnectMediaSessionRequest MessageToProto()
        {
            // Connect settings are a DTO, so they go through the models adapter, not the events
            // one. The wire field name differs from the property name.
            return new Protobuf.ConnectMediaSessionRequest
            {
                MediaSessionConnectSettings = MediaClientModelsAdapter.ToProto(this.Settings),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto">The proto object.</param>
        public override void ProtoToMessage(Protobuf.ConnectMediaSessionRequest proto)
        {
            // Must run before the field read below, which would otherwise dereference a null
            // proto.
            AssertNotNull(proto, "proto");
            // Overwrites any earlier settings with those decoded from this proto.
            this.Settings = MediaClientModelsAdapter.ToModel(proto.MediaSessionConnectSettings);
        }
    }
}
