namespace SeldaNix.MediaClient.DTOs.Converters
{
    using System;

    using global::Newtonsoft.Json;

    /// <summary>
    /// Media Device Type Converter class
    /// Note: Serializes MediaDeviceType enum into json string
    /// </summary>
    public class MediaDeviceTypeConverter : JsonConverter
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
            switch ((MediaDeviceType)value)
            {
                // These strings must match the ones ReadJson compares against, or a value written
                // here will not read back the same.
                case MediaDeviceType.AudioIn:
                    writer.WriteValue("audio_in");
                    break;
                case MediaDeviceType.AudioOut:
                    writer.WriteValue("audio_out");
                    break;
                case MediaDeviceType.VideoIn:
                    writer.WriteValue("video_in");
                    break;
                case MediaDeviceType.None:
                // None and any value outside the enum are both written as "none", so an undefined
                // value reads back as None.
                default:
                    writer.WriteValue("none");
                    break;
            }
        }

        /// <summary>
        /// Reads string from json and converts to MediaDeviceType enum
        /// </summary>
        /// <param name="reader">Json reader</param>
        /// <param name="objectType">ObjectType</param>
        /// <param name="existingValue">ExistingValue</param>
        /// <param name="serializer">Serializer</param>
        /// <returns>Value of MediaDeviceType</returns>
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
            if (string.Compare(jsonValue, "audio_in", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The comparison is ordinal and ignores case, so "AUDIO_IN" also maps to AudioIn.
                // A null token compares as unequal to every literal and falls through to None.
                return MediaDeviceType.AudioIn;
            }

            if (string.Compare(jsonValue, "audio_out", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceType.AudioOut;
            }

            if (string.Compare(jsonValue, "video_in", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceType.VideoIn;
            }

            // Default type
            return MediaDeviceType.None;
        }

        /// <summary>
        /// Media Device Type can be converted
        /// </summary>
        /// <param name="objectType">Object Type</param>
        /// <returns>True if the object type can be converted, false otherwise</returns>
        public override bool CanConvert(Type objectType)
        {
            // Json.NET asks CanConvert only when the converter is registered globally. A converter
            // applied by attribute is used without this check.
            return objectType == typeof(string);
        }
    }

}
