/*
 * Converts AudioDeviceRole values to and from lowercase JSON strings through Newtonsoft.Json,
 * writing console, multimedia, communications or none and reading them back without regard to
 * case. Anything unrecognized in either direction collapses to None or "none".
 */
using Newtonsoft.Json;
using System;

namespace SeldaNix.AudioManager.DTOs.Converters
{
    internal sealed class AudioDeviceRoleJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer", "Failed to write json");
            }

            // The value is unboxed to AudioDeviceRole, so callers must pass that enum; a null
            // value throws here.
            AudioDeviceRole role = (AudioDeviceRole)value;
            switch (role)
            {
                case AudioDeviceRole.Console:
                    writer.WriteValue("console");
                    break;
                case AudioDeviceRole.Multimedia:
                    writer.WriteValue("multimedia");
                    break;
                case AudioDeviceRole.Communications:
                    writer.WriteValue("communications");
                    break;
                // None and any undefined numeric value both write "none", so (AudioDeviceRole)99
                // reads back as None.
                case AudioDeviceRole.None:
                default:
                    writer.WriteValue("none");
                    break;
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {           
            if (reader == null)
            {
                throw new ArgumentNullException("reader", "Failed to read json");
            }

            // Matching ignores case, so "Console" and "CONSOLE" both read as Console; a null token
            // value matches no name and falls through to None.
            string role = (string)reader.Value;
            if (string.Compare(role, "communications", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return AudioDeviceRole.Communications;
            }
            else if (string.Compare(role, "console", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return AudioDeviceRole.Console;
            }
            else if (string.Compare(role, "multimedia", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return AudioDeviceRole.Multimedia;
            }

            // Any unmatched text, such as "speakers", maps to None rather than failing.
            return AudioDeviceRole.None;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
