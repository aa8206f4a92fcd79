/*
 * Download state that Json.NET writes as camel-case text, such as "downloading", rather than a
 * number.
 */
namespace SeldaNix.ApplicationCore.WPF.DTOs
{
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json;

    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum FileDownloadStatus
    {
        Inactive,
        Downloading,
    }
}
