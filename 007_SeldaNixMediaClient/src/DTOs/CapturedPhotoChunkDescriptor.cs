using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// CapturedPhotoChunkDescriptor: which part of a captured photo file to read (the file's image id
    /// in the temp folder, the byte position and the number of bytes).
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CapturedPhotoChunkDescriptor
    {
        public string ImageId { get; set; }

        public int ChunkPosition { get; set; }

        public int ChunkSize { get; set; }
    }
}
