using Newtonsoft.Json;

namespace SeldaNix.AppUI.DTOs.Collaboration
{
    /// <summary>
    /// The weather person mode notification script asks to show: the name it shows as sharing.
    /// </summary>
    public class NotificationWindowSettings
    {
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }
}
