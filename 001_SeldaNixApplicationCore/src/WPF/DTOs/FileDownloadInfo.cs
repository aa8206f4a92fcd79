/*
 * Immutable snapshot of one download's progress; the JsonProperty names give the camelCase keys
 * that Newtonsoft.Json writes for script, such as "receivedBytes".
 */
namespace SeldaNix.ApplicationCore.WPF.DTOs
{
    using Newtonsoft.Json;

    /// <summary>
    /// Progress of a download, as sent to script.
    /// </summary>
    public class FileDownloadInfo
    {
        /// <summary>
        /// Stores the values as given with no range check; the properties have no setters, so an
        /// instance never changes after this.
        /// </summary>
        public FileDownloadInfo(FileDownloadStatus status, string path, long receivedBytes, long totalBytes)
        {
            Status = status;
            Path = path;
            ReceivedBytes = receivedBytes;
            TotalBytes = totalBytes;
        }

        [JsonProperty(PropertyName = "status")]
        public FileDownloadStatus Status { get; }

        [JsonProperty(PropertyName = "path")]
        public string Path { get; }

        [JsonProperty(PropertyName = "receivedBytes")]
        public long ReceivedBytes { get; }

        [JsonProperty(PropertyName = "totalBytes")]
        public long TotalBytes { get; }
    }
}
