/*
 * Classifies video capture failures, serialized by Newtonsoft.Json as camel-cased names; None is
 * zero and means no error.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]

    public enum VideoCaptureError
    {
        None,
        Unknown,
        NotAvailable,
        StartError,
        InternalError
    }
}
