/*
 * Declares a sink that writes one DataChunk under a caller-supplied name prefix.
 */
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Protocol.Session
{
    public interface IDataWriter
    {
        void Write(DataChunk dataChunk, string namePrefix);
    }
}
