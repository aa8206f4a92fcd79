namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using SeldaNix.MediaClient.Protocol.Protobuf;
    using DTO = SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// The message which holds the GetMediaDevicesResponse data.
    /// </summary>
    [Message(MessageType = MessageType.GetMediaDevicesResponse)]
    public class GetMediaDevicesResponse : ResponseMessage<Protobuf.GetMediaDevicesResponse, DTO.MediaDeviceCollection>
    {
        /// <summary>
        /// Gets the media device collection.
        /// </summary>
        public DTO.MediaDeviceCollection MediaDeviceCollection => Value;

        /// <summary>
        /// Converts to proto object.
        /// </summary>
        /// <returns>The proto object.</returns>
        public override Protobuf.GetMediaDevicesResponse MessageToProto()
        {
            // Both the result status and the device collection are sent, so a receiver can read
            // the outcome alongside the devices. MediaDeviceCollection is read from Value, so it
            // follows whatever Result holds.
            return new Protobuf.GetMediaDevicesResponse
            {
                Result = ResultAdapter.ToProto(this.Result),
                MediaDeviceCollection = MediaClientModelsAdapter.ToProto(MediaDeviceCollection),
            };
        }

        /// <summary>
        /// Sets the message from a proto object.
        /// </summary>
        /// <param name="proto"> The proto object.</param>
        public override void ProtoToMessage(Protobuf.GetMediaDevicesResponse proto)
        {
            // Refuses a null proto before either of its fields is read.
            AssertNotNull(proto, "proto");

            // Status and collection are rebuilt together into a single Result, so
            // MediaDeviceCollection, which reads Value, changes only when Result is replaced here.
            this.Result = new DTO.Result<DTO.MediaDeviceCollection>(ResultAdapter.ToModel(proto.Result), MediaClientModelsAdapter.ToModel(proto.MediaDeviceCollection));
        }
    }
}
