/*
 * Upload state that Json.NET writes as camel-case text, such as "uploading".
 */
namespace SeldaNix.ApplicationCore.WPF.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum FileUploadStatus
    {
        Inactive,
        Uploading
    }
}
