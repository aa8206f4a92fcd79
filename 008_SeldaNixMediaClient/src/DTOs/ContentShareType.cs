using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The number 4 is skipped on purpose; Device is fixed at 5 as the note on it says.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ContentShareType
    {
        None = 0,
        Desktop = 1,
        Application = 2,
        Window = 3,
        Device = 5, // uncommonly not match 4 (which is V2 corresponds to 2)
        Whiteboard = 6,

        /// <summary>A window with its sound, as the App UI's annotation window asks to be shared.</summary>
        WindowAndAudio = 7
    }
}
