/*
 * Transports a collaboration token event by passing its event arguments to
 * MediaClientEventsAdapter in both directions: to the generated protobuf type when sending, and
 * back to the model type when receiving.
 */
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.CollaborationTokenEvent)]
    public class CollaborationTokenEvent : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.CollaborationTokenEvent>
    {
        public CollaborationTokenEventArgs EventArgs { get; set; }

        public override Protobuf.CollaborationTokenEvent MessageToProto()
        {
            return new Protobuf.CollaborationTokenEvent
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs)
            };
        }

        public override void ProtoToMessage(Protobuf.CollaborationTokenEvent proto)
        {
            // Rejects a null proto with ArgumentNullException; the nested EventArgs goes to the
            // adapter as received.
            AssertNotNull(proto, "proto");
            EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
