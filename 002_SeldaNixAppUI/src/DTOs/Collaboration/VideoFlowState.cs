using Newtonsoft.Json;

namespace SeldaNix.AppUI.DTOs.Collaboration
{
    /// <summary>
    /// The local video's state as script reports it (VideoFlowStateDto) and as the collaboration
    /// manager keeps it.
    /// </summary>
    public class VideoFlowState
    {
        [JsonProperty("videoMuted")]
        public bool VideoMuted { get; set; }

        [JsonProperty("videoDisabled")]
        public bool VideoDisabled { get; set; }
    }

    /// <summary>
    /// The video state as it comes from script.
    /// </summary>
    public class VideoFlowStateDto : VideoFlowState
    {
    }
}
