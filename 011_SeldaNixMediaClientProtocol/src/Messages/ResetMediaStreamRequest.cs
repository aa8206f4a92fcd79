/*
 * Defines two reset requests: one for a single stream and one with no payload. The single-stream
 * request maps its MediaStreamKey to a proto field named StreamKey. The model and proto names
 * differ, so both conversion methods must use StreamKey on the proto side.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.ResetMediaStreamRequest)]
    public class ResetMediaStreamRequest : Message<Protobuf.ResetMediaStreamRequest>
    {
        public MediaStreamKey              MediaStreamKey { get; set; }

        public override Protobuf.ResetMediaStreamRequest MessageToProto()
        {
            return new Protobuf.ResetMediaStreamRequest
            {
                StreamKey = MediaClientModelsAdapter.ToProto(MediaStreamKey)
            };
        }

        public override void ProtoToMessage(Protobuf.ResetMediaStreamRequest proto)
        {
            AssertNotNull(proto, "proto");

            MediaStreamKey = MediaClientModelsAdapter.ToModel(proto.StreamKey);
        }
    }

    /// <summary>
    /// Has no payload of its own; its MessageType is the only thing that sets it apart from the
    /// single-stream reset above.
    /// </summary>
    [Message(MessageType = MessageType.ResetAllMediaStreamsRequest)]
    public class ResetAllMediaStreamsRequest : EmptyMessage<Protobuf.ResetAllMediaStreamsRequest>
    {
    }
}
