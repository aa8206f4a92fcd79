/*
 * Announces that a media stream was detached, and matches the attached event field for field with
 * only a MediaStreamKey. Serialization converts the key through MediaClientModelsAdapter.ToProto.
 * Deserialization calls AssertNotNull on the proto and then rebuilds the key with
 * MediaClientModelsAdapter.ToModel.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.MediaStreamDetachedEvent)]
    public class MediaStreamDetachedEvent : Message<Protobuf.MediaStreamDetachedEvent>
    {
        public MediaStreamKey            MediaStreamKey { get; set; }

        public override Protobuf.MediaStreamDetachedEvent MessageToProto()
        {
            return new Protobuf.MediaStreamDetachedEvent
            {
                MediaStreamKey = MediaClientModelsAdapter.ToProto(this.MediaStreamKey)
            };
        }

        public override void ProtoToMessage(Protobuf.MediaStreamDetachedEvent proto)
        {
            AssertNotNull(proto, "proto");

            MediaStreamKey = MediaClientModelsAdapter.ToModel(proto.MediaStreamKey);
        }
    }
}
