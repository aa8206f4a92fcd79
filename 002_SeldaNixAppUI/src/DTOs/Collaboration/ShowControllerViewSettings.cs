using Newtonsoft.Json;

namespace SeldaNix.AppUI.DTOs.Collaboration
{
    /// <summary>
    /// Settings script gives to show the remote desktop controller view.
    /// </summary>
    public class ShowControllerViewSettings
    {
        [JsonProperty("headerText")]
        public string HeaderText { get; set; }

        [JsonProperty("smartSizing")]
        public bool? SmartSizing { get; set; }
    }
}
