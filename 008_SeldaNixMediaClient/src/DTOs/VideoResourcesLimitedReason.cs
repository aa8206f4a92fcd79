using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// At times where there we need to provide a reason to the renderer hosted event. This is passed along to
    /// assist the view component to better appraised of the content.
    /// 
    /// These need to NOT be set on the MC Event objects unless the View object itself will overide them
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoResourcesLimitedReason
    {
        /// <summary>
        /// Unknown is the zero default, so an unset field reads as Unknown.
        /// </summary>
        Unknown,
        /// <summary>
        /// Implicit values follow declaration order; add new reasons only at the end.
        /// </summary>
        AudioSharing
    }
}
