/*
 * Reassembles packets from a byte stream that may arrive in arbitrary chunks: Append adds bytes to
 * a shared list and Read pulls out at most one complete header-plus-payload packet per call. Both
 * lock the same list, so appending and reading may run on different threads. Bytes are removed
 * only once a whole packet has been consumed or its header has failed validation.
 */
using System;
using System.Collections.Generic;

namespace SeldaNix.MediaClient.Protocol.Packet
{
    public class PacketReader
    {
        private readonly List<byte> buffer = new List<byte>();

        public void Append(byte[] data)
        {
            lock (buffer)
            {
                buffer.AddRange(data);
            }
        }

        /// <summary>
        /// Copies just the requested slice; a zero or negative count adds nothing.
        /// </summary>
        public void Append(byte[] data, int index, int count)
        {
            if (count <= 0)
            {
                return;
            }

            byte[] newData = new byte[count];
            Array.Copy(data, index, newData, 0, count);
            Append(newData);
        }

        public void Clear()
        {
            lock (buffer)
            {
                buffer.Clear();
            }
        }

        /// <summary>
        /// Returns false while a packet is incomplete; callers should keep calling until false,
        /// since several buffered packets take one call each.
        /// </summary>
        public bool Read(out PacketPayload payload)
        {
            lock (buffer)
            {
                payload = null;

                int headerLength = PacketHeader.Length;

                // we need new data...
                if (buffer.Count < PacketHeader.Length)
                {
                    return false;
                }

                PacketHeader header = new PacketHeader();

                try
                {
                    header = PacketHeader.Deserialize(buffer.GetRange(0, headerLength).ToArray());
                }
                catch (Exception)
                {
                    // On a throw the assignment above never ran, so header is still the fresh
                    // instance with PayloadLength 0 and only the header bytes are dropped before
                    // rethrowing.
                    buffer.RemoveRange(0, headerLength + (int)header.PayloadLength);
                    throw;
                }
                

                // A partial payload stays buffered and the header is parsed again on the next
                // call.
                if (buffer.Count < headerLength + header.PayloadLength)
                {
                    return false;
                }

                try
                {
                    payload = PacketPayload.Deserialize(buffer.GetRange(headerLength, (int)header.PayloadLength).ToArray());
                }
                finally
                {
                    // Runs even if payload parsing throws, so one malformed payload does not block
                    // every later packet.
                    buffer.RemoveRange(0, (int)(headerLength + header.PayloadLength));
                }

                return true;
            }
        }
    }
}
