using System;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    using SeldaNix.MediaClient.Events;

    /// <summary>
    /// Content share token event which contains the content share token event details.
    /// </summary>
    [MessageAttribute(MessageType = MessageType.ContentShareTokenEvent)]
    public class ContentShareTokenEvent : Message<Protobuf.ContentShareTokenEvent>
    {
        /// <summary>
        /// Gets or sets the content share token event.
        /// </summary>
        public ContentShareTokenEventArgs EventArgs { get; set; }

        /// <summary>
        /// Converts the message to a protobuf.
        /// </summary>
        /// <returns>The message converted to a protobuf.</returns>
        public override Protobuf.ContentShareTokenEvent MessageToProto()
        {
            // EventArgs must be set before conversion; a null value fails here unless ToProto
            // accepts null.
            return new Protobuf.ContentShareTokenEvent
            {
                EventArgs = EventArgs.ToProto()
            };
        }

        /// <summary>
        /// Converts the protobuf to a message
        /// </summary>
        /// <param name="proto">The protobuf to convert to a message.</param>
        public override void ProtoToMessage(Protobuf.ContentShareTokenEvent proto)
        {
            // The ContentShareTokenEvent object must not be null
            AssertNotNull(proto, "proto");

            // Set the content share token event
            EventArgs = proto.EventArgs.ToModel();
        }
    }
}
