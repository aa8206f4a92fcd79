/*
 * Immutable snapshot of one upload's progress, the sending counterpart of FileDownloadInfo;
 * Newtonsoft.Json writes its properties under the camelCase keys in the JsonProperty attributes.
 */
namespace SeldaNix.ApplicationCore.WPF.DTOs
{
    using Newtonsoft.Json;

    /// <summary>
    /// Progress of an upload, as sent to script.
    /// </summary>
    public class FileUploadInfo
    {
        /// <summary>
        /// Stores the values as given without a range check; the properties are read-only
        /// afterwards.
        /// </summary>
        public FileUploadInfo(FileUploadStatus status, string path, long sentBytes, long totalBytes)
        {
            Status = status;
            Path = path;
            SentBytes = sentBytes;
            TotalBytes = totalBytes;
        }

        [JsonProperty(PropertyName = "status")]
        public FileUploadStatus Status { get; }

        [JsonProperty(PropertyName = "path")]
        public string Path { get; }

        [JsonProperty(PropertyName = "sentBytes")]
        public long SentBytes { get; }

        [JsonProperty(PropertyName = "totalBytes")]
        public long TotalBytes { get; }
    }
}
