/*
 * Carries a display device event and converts its arguments with MediaClientEventsAdapter:
 * MessageToProto builds the outgoing protobuf, and ProtoToMessage reads the incoming one.
 */
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.DisplayDeviceEvent)]
    public class DisplayDeviceEvent : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.DisplayDeviceEvent>
    {
        public DisplayDeviceEventArgs EventArgs { get; set; }

        public override Protobuf.DisplayDeviceEvent MessageToProto()
        {
            return new Protobuf.DisplayDeviceEvent()
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs),
            };
        }

        public override void ProtoToMessage(Protobuf.DisplayDeviceEvent proto)
        {
            // The guard runs first, so a null proto fails with ArgumentNullException instead of
            // failing inside the adapter.
            AssertNotNull(proto, "proto");
            EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
