/*
 * Frame delivery formats, serialized by camel-case name; Default is 0, and D3D9 through ARGB
 * follow as 1 to 4.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The DeliverFrameMode
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum DeliverFrameMode
    {
        Default = 0,
        D3D9 = 1,
        D3D11 = 2,
        I420 = 3,
        ARGB = 4
    }
}
