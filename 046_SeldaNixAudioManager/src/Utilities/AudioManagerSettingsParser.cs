using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SeldaNix.AudioManager.DTOs;

namespace SeldaNix.AudioManager.Utilities
{
    /// <summary>
    /// Reads player and recorder settings from the JSON the script layer sends. Missing values
    /// take the defaults that the settings declare.
    /// </summary>
    internal static class AudioManagerSettingsParser
    {
        static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            DefaultValueHandling = DefaultValueHandling.Populate
        });

        /// <summary>
        /// Null when no settings are given or they name no source.
        /// </summary>
        public static AudioPlayerSettings ParseAudioPlayerSettings(JObject jsonSettings)
        {
            var settings = jsonSettings?.ToObject<AudioPlayerSettings>(Serializer);
            return string.IsNullOrWhiteSpace(settings?.Source) ? null : settings;
        }

        /// <summary>
        /// Null when no settings are given.
        /// </summary>
        public static AudioRecorderSettings ParseAudioRecorderSettings(JObject jsonSettings)
        {
            return jsonSettings?.ToObject<AudioRecorderSettings>(Serializer);
        }
    }
}
