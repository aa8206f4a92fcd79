/*
 * Announces that a media stream was attached, and carries only its MediaStreamKey. MessageToProto
 * converts the key through MediaClientModelsAdapter.ToProto. ProtoToMessage calls AssertNotNull on
 * the proto and then rebuilds the key with MediaClientModelsAdapter.ToModel.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.MediaStreamAttachedEvent)]
    public class MediaStreamAttachedEvent : Message<Protobuf.MediaStreamAttachedEvent>
    {
        public MediaStreamKey            MediaStreamKey { get; set; }

        public override Protobuf.MediaStreamAttachedEvent MessageToProto()
        {
            return new Protobuf.MediaStreamAttachedEvent
            {
                MediaStreamKey = MediaClientModelsAdapter.ToProto(MediaStreamKey)
            };
        }

        public override void ProtoToMessage(Protobuf.MediaStreamAttachedEvent proto)
        {
            AssertNotNull(proto, "proto");

            MediaStreamKey = MediaClientModelsAdapter.ToModel(proto.MediaStreamKey);
        }
    }
}
