using System;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Events;

    /// <summary>
    /// Content share token revoke completed event which contains the revoke details.
    /// </summary>
    [MessageAttribute(MessageType = MessageType.ContentShareTokenRevokeCompletedEvent)]
    public class ContentShareTokenRevokeCompletedEvent : Message<Protobuf.ContentShareTokenRevokeCompletedEvent>
    {
        /// <summary>
        /// Gets or sets the content share token revoke event.
        /// </summary>
        public ContentShareTokenRevokeCompletedEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts the message to a protobuf.
        /// </summary>
        /// <returns>The message converted to a protobuf.</returns>
        public override Protobuf.ContentShareTokenRevokeCompletedEvent MessageToProto()
        {
            return new Protobuf.ContentShareTokenRevokeCompletedEvent
            {
                EventArgs = EventArgs.ToProto()
            };
        }

        /// <summary>
        /// Converts the protobuf to a message
        /// </summary>
        /// <param name="proto">The protobuf to convert to a message.</param>
        public override void ProtoToMessage(Protobuf.ContentShareTokenRevokeCompletedEvent proto)
        {
            // A null proto is rejected up front so the failure names the argument instead of
            // occurring while reading EventArgs.
            if (proto == null) throw new ArgumentNullException("proto");

            // Set the content share token revoke event
            EventArgs = proto.EventArgs.ToModel();
        }
    }
}
