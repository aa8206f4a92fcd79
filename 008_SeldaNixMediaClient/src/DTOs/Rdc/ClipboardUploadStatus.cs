using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// Status associated with clipboard upload operation
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ClipboardUploadStatus
    {
        // Clipboard upload is started
        Started,

        // Clipboard upload is complete
        Complete,

        // The outcome of an upload, as the media client protocol carries it
        Success,

        Failed
    }
}
