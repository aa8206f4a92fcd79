using System;
using System.Collections.Generic;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// How the media client server sends its data (log files) to the main program: who asks, the
    /// largest transfer and the largest chunk, in bytes (SeldaNix.MediaClient.Protocol's
    /// StartTransmittingCommand and LoggingSessionClient).
    /// </summary>
    [Serializable]
    public sealed class DataTransmitSettings
    {
        public string ClientId { get; set; }

        public uint MaxSize { get; set; }

        public uint MaxChunkSize { get; set; }
    }

    /// <summary>
    /// One transfer of <see cref="DataChunk"/>s (TransmitDataRequest); LastChunk ends the series.
    /// </summary>
    [Serializable]
    public sealed class DataChunkSettings
    {
        public bool LastChunk { get; set; }

        public List<DataChunk> DataChunk { get; set; } = new List<DataChunk>();

        public string HostName { get; set; }
    }

    /// <summary>
    /// A piece of a named file: its bytes from Position on, their checksum, and whether the file
    /// was deleted at the source.
    /// </summary>
    [Serializable]
    public sealed class DataChunk
    {
        public string Name { get; set; }

        public string MimeType { get; set; }

        public ulong Position { get; set; }

        public uint CheckSum { get; set; }

        public bool Deleted { get; set; }

        public byte[] Data { get; set; } = new byte[0];
    }
}
