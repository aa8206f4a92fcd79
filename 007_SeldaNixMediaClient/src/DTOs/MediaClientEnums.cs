using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// What the video effects engine reports.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoEffectsEvent
    {
        None = 0,
        EffectApplied,
        BackgroundApplyError,
        EngineHung,
        UnrecoverableError
    }

    /// <summary>
    /// Which streams the video frame cache keeps.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoFrameCacheFilterProfile
    {
        None = 0,
        LocalOnly,
        RemoteOnly,
        LocalRemote,
        RemoteContent,
        LocalRemoteContent,
        AllParticipants,
        Custom
    }

    /// <summary>
    /// A keyboard key, by its virtual-key code.
    /// </summary>
    public enum Keys
    {
        None = 0
    }
}
