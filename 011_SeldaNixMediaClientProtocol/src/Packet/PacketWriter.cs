using System;

namespace SeldaNix.MediaClient.Protocol.Packet
{
    /// <summary>
    /// Writes the header and payload to a byte[].  Returns an empty array if the payload is null.
    /// </summary>
    public static class PacketWriter
    {
        /// <summary>
        /// Writes the packet out as a byte array.
        /// </summary>
        public static byte[] Write(PacketPayload payload)
        {
            if (payload == null)
            {
                // A null payload yields an empty array rather than throwing.
                return new byte[0];
            }

            // serialize the payload...
            byte[] payloadBuffer = payload.Serialize();

            // get the buffer for the new packet header...
            PacketHeader header = new PacketHeader
            {
                Magic = PacketHeader.MAGIC,
                PayloadType = PayloadType.Protobuf,
                PacketDestination = PacketDestination.All,
                PayloadLength = (uint)payloadBuffer.Length
            };
            // Serializing the header validates it, so a payload too large for the length check
            // throws PacketFormatException here.
            byte[] headerBuffer = header.Serialize();

            // create a new buffer for the header and payload...
            byte[] buffer = new byte[headerBuffer.Length + payloadBuffer.Length];

            // copy the serialized header and payload...
            Array.Copy(headerBuffer, buffer, headerBuffer.Length);
            // Header first, then payload: the order PacketReader expects.
            Array.Copy(payloadBuffer, 0 , buffer, headerBuffer.Length, payloadBuffer.Length);

            return buffer;
        }
    }
}
