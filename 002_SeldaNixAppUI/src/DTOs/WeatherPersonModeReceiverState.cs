namespace SeldaNix.AppUI.DTOs
{
    using Newtonsoft.Json;

    /// <summary>
    /// To represent weather person receiving mode state along with its type and value.
    /// </summary>
    public class WeatherPersonModeReceiverState
    {
        /// <summary>
        /// Represents whether weather person receiving mode is active based on incoming high quality share state.
        /// </summary>
        [JsonProperty("weatherPersonShareReceived", Required = Required.Always)]
        public bool WeatherPersonShareReceived { get; set; }
    }
}
