/*
 * Transports the notice that a collaboration token revoke has completed, mapping its event
 * arguments to and from the protobuf form with MediaClientEventsAdapter.
 */
using System;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.CollaborationTokenRevokeCompletedEvent)]
    public class CollaborationTokenRevokeCompletedEvent : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.CollaborationTokenRevokeCompletedEvent>
    {
        public CollaborationTokenRevokeCompletedEventArgs EventArgs { get; set; }

        public override Protobuf.CollaborationTokenRevokeCompletedEvent MessageToProto()
        {
            return new Protobuf.CollaborationTokenRevokeCompletedEvent()
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs)
            };
        }

        public override void ProtoToMessage(Protobuf.CollaborationTokenRevokeCompletedEvent proto)
        {
            // Performs the null check inline instead of through AssertNotNull, with the same
            // outcome: an ArgumentNullException naming the proto parameter, and EventArgs left
            // unchanged.
            if (proto == null)
            {
                throw new ArgumentNullException(nameof(proto));
            }

            EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
