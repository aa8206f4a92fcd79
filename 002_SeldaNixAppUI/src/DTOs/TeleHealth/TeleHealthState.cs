using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.AppUI.DTOs.TeleHealth
{
    /// <summary>
    /// The TeleHealth page shown in the window: the address to navigate to and the data posted to
    /// the page (a non-empty <see cref="Data"/> is posted, an empty one navigates).
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class TeleHealthState
    {
        public TeleHealthState()
        {
        }

        public TeleHealthState(string location, JObject data)
        {
            Location = location;
            Data = data;
        }

        /// <summary>
        /// The address (URL or local path) of the TeleHealth page.
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// The JSON message for the page.
        /// </summary>
        public JObject Data { get; set; }

        public TeleHealthState DeepCopy()
        {
            return new TeleHealthState(Location, (JObject)Data?.DeepClone());
        }
    }
}
