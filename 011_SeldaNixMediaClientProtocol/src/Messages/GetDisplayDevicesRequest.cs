/*
 * Declares the request for the display device list; it adds no fields, and its attribute ties it
 * to the matching MessageType.
 */
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.GetDisplayDevicesRequest)]
    public class GetDisplayDevicesRequest : EmptyMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.GetDisplayDevicesRequest>
    {
    }
}
