/*
 * Builds the camel-cased JSON snapshot of an upload's status and byte progress, copying the counts
 * from a FileUploadProgressEventArgs when one is given.
 */
using SeldaNix.VideoShare.Modules.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.VideoShare.Modules.DTOs
{
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class FileUploadInfo
    {
        /// <summary>
        /// The true argument makes StringEnumConverter write the status as camel-cased text, such
        /// as "uploading", rather than as its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter), true)]
        public FileUploadStatus Status { get; private set; }
        public long BytesSent { get; private set; }
        public long BytesTotal { get; private set; }
        public int ProgressPercentage { get; private set; }

        public FileUploadInfo(FileUploadStatus status)
        {
            this.Status = status;
        }

        public FileUploadInfo(FileUploadStatus status, FileUploadProgressEventArgs args)
        {
            this.Status = status;
            // With null args, or with the status-only constructor, all three counts stay at zero.
            if (args != null)
            {
                this.BytesSent = args.BytesSent;
                this.BytesTotal = args.BytesTotal;
                this.ProgressPercentage = args.ProgressPercentage;
            }
        }
    }
}
