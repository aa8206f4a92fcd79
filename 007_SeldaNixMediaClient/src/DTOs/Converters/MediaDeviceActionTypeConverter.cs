namespace SeldaNix.MediaClient.DTOs.Converters
{
    using System;

    using global::Newtonsoft.Json;

    /// <summary>
    /// Media Device Selection Type Converter class
    /// Note: Serializes MediaDeviceType enum into json string
    /// </summary>
    public class MediaDeviceActionTypeConverter : JsonConverter
    {
        /// <summary>
        /// Writes json (MediaDeviceType) with json writer provided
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

            // Switch on the type of MediaDeviceType enum to convert to string
            switch ((MediaDeviceActionType)value)
            {
                // Only these four members produce a JSON string. Any other value, None included, is
                // written as null, so keep any new member in step with ReadJson below.
                case MediaDeviceActionType.List:
                    writer.WriteValue("List");
                    break;
                case MediaDeviceActionType.Added:
                    writer.WriteValue("Added");
                    break;
                case MediaDeviceActionType.Updated:
                    writer.WriteValue("Updated");
                    break;
                case MediaDeviceActionType.Removed:
                    writer.WriteValue("Removed");
                    break;
                default:
                    writer.WriteNull();
                    break;
            }
        }

        /// <summary>
        /// Reads json value and converts to corresponding MediaDeviceActionType enum
        /// </summary>
        /// <param name="reader">Json reader</param>
        /// <param name="objectType">Object Type</param>
        /// <param name="existingValue">Existing Value</param>
        /// <param name="serializer">Serializer</param>
        /// <returns>Corresponding MediaDeviceActionType from the json string</returns>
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
            if (string.Compare(jsonValue, "List", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Unmatched or null strings map to None rather than raising an error, so unknown
                // actions from the peer are tolerated.
                return MediaDeviceActionType.List;
            }

            if (string.Compare(jsonValue, "Added", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceActionType.Added;
            }

            if (string.Compare(jsonValue, "Updated", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceActionType.Updated;
            }

            if (string.Compare(jsonValue, "Removed", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceActionType.Removed;
            }

            // Default Action Type
            return MediaDeviceActionType.None;
        }

        /// <summary>
        /// Media Device Action Type can be converted
        /// </summary>
        /// <param name="objectType">Object Type</param>
        /// <returns>True if the object type can be converted, false otherwise</returns>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }

}
