/*
 * Transports an RDC session update event, converting its arguments through
 * MediaClientEventsAdapter to the protobuf type for sending and back to the model type on receipt.
 */
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.RDCSessionUpdatedEvent)]
    public class RDCSessionUpdatedEvent : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.RDCSessionUpdatedEvent>
    {
        public RDCSessionUpdatedEventArgs EventArgs { get; set; }

        public override Protobuf.RDCSessionUpdatedEvent MessageToProto()
        {
            return new Protobuf.RDCSessionUpdatedEvent()
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        public override void ProtoToMessage(Protobuf.RDCSessionUpdatedEvent proto)
        {
            // A null proto throws ArgumentNullException; otherwise the converted arguments replace
            // the current EventArgs.
            AssertNotNull(proto, "proto");

            EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
