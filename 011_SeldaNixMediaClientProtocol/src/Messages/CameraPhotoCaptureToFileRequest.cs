/*
 * Converts a request to capture a photo to a file between its model form and its protobuf form.
 * MessageToProto passes PhotoCaptureSettings through MediaClientModelsAdapter.ToProto, and
 * ProtoToMessage runs MediaClientModelsAdapter.ToModel on the decoded field and assigns the result
 * back to the same property.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.CameraPhotoCaptureToFileRequest)]
    public class CameraPhotoCaptureToFileRequest : Message<Proto.CameraPhotoCaptureToFileRequest>
    {
        public PhotoCaptureSettings PhotoCaptureSettings { get; set; }

        public override Proto.CameraPhotoCaptureToFileRequest MessageToProto()
        {
            return new Proto.CameraPhotoCaptureToFileRequest
            {
                PhotoCaptureSettings = MediaClientModelsAdapter.ToProto(PhotoCaptureSettings)
            };
        }

        public override void ProtoToMessage(Proto.CameraPhotoCaptureToFileRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Reassigns the property outright, so any settings set before decoding are replaced by
            // whatever ToModel returns for the proto's field.
            PhotoCaptureSettings = MediaClientModelsAdapter.ToModel(proto.PhotoCaptureSettings);
        }
    }
}
