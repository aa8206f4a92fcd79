/*
 * Converts a request for the latest frame of one media stream between model and protobuf form. The
 * stream is named by a MediaStreamKey, which MediaClientModelsAdapter converts in each direction.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.GetLastFrameForMediaStreamRequest)]
    public class GetLastFrameForMediaStreamRequest : Message<Proto.GetLastFrameForMediaStreamRequest>
    {
        public MediaStreamKey MediaStreamKey { get; set; }

        public override Proto.GetLastFrameForMediaStreamRequest MessageToProto()
        {
            return new Proto.GetLastFrameForMediaStreamRequest
            {
                MediaStreamKey = MediaClientModelsAdapter.ToProto(MediaStreamKey)
            };
        }

        public override void ProtoToMessage(Proto.GetLastFrameForMediaStreamRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Overwrites any key set before decoding with the key ToModel builds from the proto.
            MediaStreamKey = MediaClientModelsAdapter.ToModel(proto.MediaStreamKey);
        }
    }
}
