namespace SeldaNix.MediaClient.DTOs.Converters
{
    using System;

    using global::Newtonsoft.Json;

    /// <summary>
    /// Audio Device Role Converter class
    /// Note: Serializes MediaDeviceType enum into json string
    /// </summary>
    public class AudioDeviceRoleConverter : JsonConverter
    {
        /// <summary>
        /// Writes json (AudioDeviceRole) with json writer provided
        /// </summary>
        /// <param name="writer">JSON Writer</param>
        /// <param name="value">Value to write</param>
        /// <param name="serializer">Serializer (unused)</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Validate json writer
            if (writer == null)
            {
                throw new ArgumentNullException("writer", "Failed to write json");
            }

            // Switch on the type of AudioDeviceRole enum to convert to string
            switch ((AudioDeviceRole)value)
            {
                // The names follow the member names exactly, including the leading "e", so
                // round-tripping depends on ReadJson using the same literals.
                case AudioDeviceRole.eCommunication:
                    writer.WriteValue("eCommunication");
                    break;
                case AudioDeviceRole.eConsole:
                    writer.WriteValue("eConsole");
                    break;
                case AudioDeviceRole.eMultimedia:
                    writer.WriteValue("eMultimedia");
                    break;
                case AudioDeviceRole.eNone:
                default:
                    // eNone and any undefined value are both written as "eNone".
                    writer.WriteValue("eNone");
                    break;
            }
        }

        /// <summary>
        /// Reads string from json and converts to AudioDeviceRole enum
        /// </summary>
        /// <param name="reader">Json reader</param>
        /// <param name="objectType">ObjectType</param>
        /// <param name="existingValue">ExistingValue</param>
        /// <param name="serializer">Serializer</param>
        /// <returns>Value of AudioDeviceRole</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Validate json reader
            if (reader == null)
            {
                throw new ArgumentNullException("reader", "Failed to read json");
            }

            // Read the string value from the json
            var jsonValue = (string)reader.Value;

            // Lets see if the string values match
            if (string.Compare(jsonValue, "eCommunication", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The comparison is case-insensitive. Anything else, including null, becomes
                // eNone.
                return AudioDeviceRole.eCommunication;
            }

            if (string.Compare(jsonValue, "eConsole", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return AudioDeviceRole.eConsole;
            }

            if (string.Compare(jsonValue, "eMultimedia", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return AudioDeviceRole.eMultimedia;
            }

            // Default Audio device role
            return AudioDeviceRole.eNone;
        }

        /// <summary>
        /// Audio Device Role can be converted
        /// </summary>
        /// <param name="objectType">Object Type</param>
        /// <returns>True if the object type can be converted, false otherwise</returns>
        public override bool CanConvert(Type objectType)
        {
            // This is consulted only for global registration, not for attribute-applied
            // converters.
            return objectType == typeof(string);
        }
    }

}
