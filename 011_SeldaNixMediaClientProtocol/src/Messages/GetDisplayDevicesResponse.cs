/*
 * Carries the reply to a display device list request: a result status converted by ResultAdapter
 * plus a DisplayDeviceSet converted by MediaClientModelsAdapter, exposed through the base class
 * Value.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.GetDisplayDevicesResponse)]
    public class GetDisplayDevicesResponse : ResponseMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.GetDisplayDevicesResponse, DisplayDeviceSet>
    {
        /// <summary>
        /// Read-only alias for the base class Value; MessageToProto sends whatever it holds.
        /// </summary>
        public DisplayDeviceSet DisplayDevices
        {
            get { return Value; }
        }

        public override Protobuf.GetDisplayDevicesResponse MessageToProto()
        {
            return new Protobuf.GetDisplayDevicesResponse
            {
                Result = ResultAdapter.ToProto(Result),
                DisplayDevices = MediaClientModelsAdapter.ToProto(DisplayDevices)
            };
        }

        public override void ProtoToMessage(Protobuf.GetDisplayDevicesResponse proto)
        {
            AssertNotNull(proto, "proto");
            // Status and device set are converted separately and always combined into a new
            // Result, whatever status arrived.
            Result = new Result<DisplayDeviceSet>(ResultAdapter.ToModel(proto.Result), MediaClientModelsAdapter.ToModel(proto.DisplayDevices));
        }
    }
}
