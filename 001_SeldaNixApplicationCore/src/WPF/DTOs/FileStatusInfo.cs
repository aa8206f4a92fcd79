/*
 * Immutable final outcome of one upload or download; Newtonsoft.Json writes it with the camelCase
 * keys named in the JsonProperty attributes.
 */
namespace SeldaNix.ApplicationCore.WPF.DTOs
{
    using Newtonsoft.Json;

    /// <summary>
    /// How an upload or download ended, as sent to script.
    /// </summary>
    public class FileStatusInfo
    {
        /// <summary>
        /// Stores the values as given with no range check; with no setters, the outcome cannot
        /// change once built.
        /// </summary>
        public FileStatusInfo(bool result, string path, long transferredBytes, long totalBytes)
        {
            Result = result;
            Path = path;
            TransferredBytes = transferredBytes;
            TotalBytes = totalBytes;
        }

        [JsonProperty(PropertyName = "result")]
        public bool Result { get; }

        [JsonProperty(PropertyName = "path")]
        public string Path { get; }

        [JsonProperty(PropertyName = "transferredBytes")]
        public long TransferredBytes { get; }

        [JsonProperty(PropertyName = "totalBytes")]
        public long TotalBytes { get; }
    }
}
