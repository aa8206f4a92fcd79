using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace SeldaNix.AppUI.DTOs
{
    /// <summary>
    /// Presentation event values.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SeldaNixPresentationEventType
    {
        /// <summary>
        /// The presentation has started.
        /// </summary>
        [EnumMember(Value = "seldanixPresentationStarted")]
        SeldanixPresentationStarted,

        /// <summary>
        /// The presentation has been updated.
        /// </summary>
        [EnumMember(Value = "seldanixPresentationUpdated")]
        SeldanixPresentationUpdated,

        /// <summary>
        /// The presentation has stopped.
        /// </summary>
        [EnumMember(Value = "seldanixPresentationStopped")]
        SeldanixPresentationStopped
    }
}
