using Newtonsoft.Json;

namespace SeldaNix.AppUI.DTOs.Collaboration
{
    /// <summary>
    /// Changes to a shown remote desktop controller view; a null member is left as it is.
    /// </summary>
    public class UpdateControllerViewSettings
    {
        [JsonProperty("headerText")]
        public string HeaderText { get; set; }

        [JsonProperty("smartSizing")]
        public bool? SmartSizing { get; set; }
    }
}
