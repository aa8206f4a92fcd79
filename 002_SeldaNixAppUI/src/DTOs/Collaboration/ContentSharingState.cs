using Newtonsoft.Json;

namespace SeldaNix.AppUI.DTOs.Collaboration
{
    /// <summary>
    /// The meeting's presentation state, as script reports it.
    /// </summary>
    public class ContentSharingState
    {
        [JsonProperty("seldaNixPresentationEventType")]
        public SeldaNixPresentationEventType SeldaNixPresentationEventType { get; set; }
    }
}
