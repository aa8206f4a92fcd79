/*
 * Holds fixed client identity strings and the client lifecycle states; being const, the strings
 * are compiled into calling assemblies, and default(MediaClientState) is Defunct because it is
 * zero.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    public static class MediaClientDefaults
    {
        public const string UserAgent = "SeldaNix";
        public const string AppVersion = "1.0";

    }

    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaClientState
    {
        Defunct,
        Created,
        Deinitialized,
        Initializing,
        Initialized,
        Deinitializing,
    }
}
