namespace SeldaNix.MediaClient.DTOs
{
    using global::Newtonsoft.Json;

    /// <summary>
    /// Media Device Selection Data DTO
    /// </summary>
    public class MediaDeviceSelectionData
    {
        /// <summary>
        /// Gets or sets the media device selection
        /// </summary>
        [JsonProperty("mediaDeviceSelection")]
        public MediaDeviceSelection Selection { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public MediaDeviceSelectionData() { }

        /// <summary>
        /// Constructor
        /// Creates new instance of media device selection DTO converting to json
        /// </summary>
        /// <param name="selection">Media Device Selection</param>
        public MediaDeviceSelectionData(MediaDeviceSelection selection)
        {
            // The selection is kept as passed, not copied, so later changes to that object show up
            // in this DTO. Json.NET uses the parameterless constructor when reading.
            Selection = selection;
        }
    }

}
