/*
 * Sends a batch of collaboration objects. MessageToProto converts each model object with
 * MediaClientModelsAdapter into the repeated protobuf field, and ProtoToMessage builds a new
 * collection from the received items, keeping their order.
 */
using System.Collections.ObjectModel;
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using MessageType = SeldaNix.MediaClient.Protocol.Packet.MessageType;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.SendCollaborationEventsRequest)]
    public class SendCollaborationEventsRequest : EmptyMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.SendCollaborationEventsRequest>
    {
        [JsonIgnore]
        public Collection<CollaborationObject> CollaborationObjects { get; set; }

        public override Protobuf.SendCollaborationEventsRequest MessageToProto()
        {
            var proto = new Protobuf.SendCollaborationEventsRequest();

            // CollaborationObjects must be assigned before sending, because enumerating a null
            // collection throws NullReferenceException; an empty collection yields an empty
            // repeated field.
            foreach (var collaborationObject in CollaborationObjects)
            {
                proto.CollaborationObjects.Add(MediaClientModelsAdapter.ToProto(collaborationObject));
            }

            return proto;
        }

        public override void ProtoToMessage(Protobuf.SendCollaborationEventsRequest proto)
        {
            AssertNotNull(proto, "proto");

            // A fresh collection replaces the old one, so decoding twice into the same instance
            // does not accumulate items.
            CollaborationObjects = new Collection<CollaborationObject>();
            
            foreach (var collaborationObject in proto.CollaborationObjects)
            {
                CollaborationObjects.Add(MediaClientModelsAdapter.ToModel(collaborationObject));
            }
        }
    }
}
