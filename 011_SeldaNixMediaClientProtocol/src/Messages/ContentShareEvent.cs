/*
 * Transports a content share event. MediaClientEventsAdapter turns its model arguments into the
 * generated protobuf message on send and rebuilds them from it on receipt.
 */
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using Google.Protobuf.WellKnownTypes;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.ContentShareEvent)]
    public class ContentShareEvent : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareEvent>
    {
        public ContentShareEventArgs EventArgs { get; set; }

        public override Protobuf.ContentShareEvent MessageToProto()
        {
            return new Protobuf.ContentShareEvent()
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs)
            };
        }

        public override void ProtoToMessage(Protobuf.ContentShareEvent proto)
        {
            // A null proto is rejected with ArgumentNullException before anything is assigned.
            AssertNotNull(proto, "proto");
            EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
