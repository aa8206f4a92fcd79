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
    public enum Keys : byte
    {
        None = 0,

        // A key the wire names that this enum has no member for (the protocol's
        // KeyboardCollaborationObject reads the key as a byte).
        Undefined = 0xFF
    }
}
