/*
 * Converts a request for one chunk of a captured photo between model and protobuf form. The chunk
 * is identified by a CapturedPhotoChunkDescriptor, which MediaClientModelsAdapter converts in each
 * direction.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.CameraPhotoGetChunkRequest)]
    public class CameraPhotoGetChunkRequest : Message<Proto.CameraPhotoGetChunkRequest>
    {
        public CapturedPhotoChunkDescriptor CapturedPhotoChunkDescriptor { get; set; }

        public override Proto.CameraPhotoGetChunkRequest MessageToProto()
        {
            return new Proto.CameraPhotoGetChunkRequest
            {
                CapturedPhotoChunkDescriptor = MediaClientModelsAdapter.ToProto(CapturedPhotoChunkDescriptor)
            };
        }

        public override void ProtoToMessage(Proto.CameraPhotoGetChunkRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Replaces the descriptor with the one decoded from the proto; nothing else on the
            // message is touched.
            CapturedPhotoChunkDescriptor = MediaClientModelsAdapter.ToModel(proto.CapturedPhotoChunkDescriptor);
        }
    }
}
