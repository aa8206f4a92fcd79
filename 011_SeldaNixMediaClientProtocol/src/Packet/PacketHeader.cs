/*
 * Turns a fixed-size packet header to and from raw bytes by copying a packed struct through a
 * pinned buffer with Marshal. Both Serialize and Deserialize call Validate, so only headers with
 * the expected magic, a Protobuf payload type, a default or McpOnly destination and a bounded
 * payload length are ever written or returned; any other header raises PacketFormatException. The
 * property accessors just forward to the private struct copy.
 */
using System;
using System.Runtime.InteropServices;

namespace SeldaNix.MediaClient.Protocol.Packet
{
    class PacketHeader
    {
        #region Public Constants

        public const uint MAGIC = 0x424D4350; // 'BMCP'

        #endregion

        #region Type Definition for Struct PacketHeader

        /// <summary>
        /// Pack = 1 removes padding, so the byte layout is the four fields back to back in
        /// declaration order, and Length is simply the sum of their sizes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct PacketHeaderFormat
        {
            public uint Magic { get; set; }
            public PayloadType PayloadType { get; set; }
            public PacketDestination PacketDestination { get; set; }
            public uint PayloadLength { get; set; }
        };

        #endregion

        #region Fields

        private PacketHeaderFormat header;

        #endregion

        #region Properties

        public uint Magic
        {
            get { return header.Magic; }
            set { header.Magic = value; }
        }

        public PayloadType PayloadType
        {
            get { return header.PayloadType; }
            set { header.PayloadType = value; }
        }

        public PacketDestination PacketDestination
        {
            get { return header.PacketDestination; }
            set { header.PacketDestination = value; }
        }

        public uint PayloadLength
        {
            get { return header.PayloadLength; }
            set { header.PayloadLength = value; }
        }

        /// <summary>
        /// Computed from the struct on every access; PacketReader uses it to decide how many
        /// buffered bytes make up a header.
        /// </summary>
        public static int Length => Marshal.SizeOf(typeof(PacketHeaderFormat));

        #endregion

        #region Methods

        /// <summary>
        /// Only the first Length bytes are read; the buffer is pinned so the GC cannot move it
        /// while PtrToStructure copies from its address, and finally unpins it whether Validate
        /// passes or throws.
        /// </summary>
        public static PacketHeader Deserialize(byte[] buffer)
        {
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);

            try
            {
                PacketHeaderFormat header = (PacketHeaderFormat)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(PacketHeaderFormat));


                PacketHeader packetHeader = new PacketHeader
                {
                    header = header
                };

                packetHeader.Validate();

                return packetHeader;

            }
            finally
            {
                handle.Free();
            }
        }

        public byte[] Serialize()
        {
            // Validating before allocating means an invalid header never reaches bytes; the caller
            // gets PacketFormatException instead.
            Validate();

            byte[] buffer = new byte[Length];
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);

            try
            {
                IntPtr ptr = handle.AddrOfPinnedObject();

                // fDeleteOld is false because the target buffer is newly allocated and holds no
                // earlier structure to release.
                Marshal.StructureToPtr(header, ptr, false);
            }
            finally
            {
                handle.Free();
            }

            return buffer;
        }

        public override string ToString()
        {
            return $"Signature: {Magic:X}, "
                + $"PayloadType: {PayloadType}, "
                + $"PacketDestination: {PacketDestination}, "
                + $"PayloadLength: {PayloadLength}";
        }

        private void Validate()
        {
            if (Magic != MAGIC)
            {
                throw new PacketFormatException($"Invalid packet magic number: {Magic:X}");
            }

            if (PayloadType != PayloadType.Protobuf)
            {
                throw new PacketFormatException($"Invalid payload type: {PayloadType}");
            }

            // The default enum value is accepted alongside McpOnly; every other destination is
            // rejected.
            if ((PacketDestination != default(PacketDestination)) && (PacketDestination != PacketDestination.McpOnly))
            {
                throw new PacketFormatException($"Invalid packet destination: {PacketDestination}");
            }

            // Caps the payload so header plus payload stays at most int.MaxValue, which keeps the
            // (int) casts of headerLength + PayloadLength in PacketReader from overflowing.
            if (PayloadLength > (uint)(int.MaxValue - Length))
            {
                throw new PacketFormatException($"Invalid payload length: {PayloadLength}");
            }
        }

        #endregion
    }
}
