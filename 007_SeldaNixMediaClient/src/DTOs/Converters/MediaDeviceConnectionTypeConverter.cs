namespace SeldaNix.MediaClient.DTOs.Converters
{
    using System;

    using global::Newtonsoft.Json;

    /// <summary>
    /// Media Device Connection Type Converter class
    /// </summary>
    public class MediaDeviceConnectionTypeConverter : JsonConverter
    {
        /// <summary>
        /// Writes json for the connection type corresponding to the MediaDeviceConnectionType enum
        /// </summary>
        /// <param name="writer">Json writer</param>
        /// <param name="value">MediaDeviceConnectionType</param>
        /// <param name="serializer">Serializer (Unused)</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Validate json writer
            if (writer == null)
            {
                throw new ArgumentNullException("writer", "Failed to write json");
            }

            // Switch on the type of MediaDeviceType enum to convert to string
            switch ((MediaDeviceConnectionType)value)
            {
                // The written casing is mixed on purpose per value ("builtIn", "USB",
                // "bluetooth"). Keep it exactly, since the other side may compare case-sensitively
                // even though ReadJson here does not.
                case MediaDeviceConnectionType.Unknown:
                    writer.WriteValue("unknown");
                    break;
                case MediaDeviceConnectionType.BuiltIn:
                    writer.WriteValue("builtIn");
                    break;
                case MediaDeviceConnectionType.USB:
                    writer.WriteValue("USB");
                    break;
                case MediaDeviceConnectionType.HDMI:
                    writer.WriteValue("HDMI");
                    break;
                case MediaDeviceConnectionType.Bluetooth:
                    writer.WriteValue("bluetooth");
                    break;
                case MediaDeviceConnectionType.Virtual:
                    writer.WriteValue("virtual");
                    break;
                case MediaDeviceConnectionType.ACPI:
                    writer.WriteValue("ACPI");
                    break;
                case MediaDeviceConnectionType.None:
                default:
                    // Any undefined value is written as "none", which ReadJson turns back into
                    // None.
                    writer.WriteValue("none");
                    break;
            }
        }

        /// <summary>
        /// Reads json value and converts to corresponding MediaDeviceConnectionType enum
        /// </summary>
        /// <param name="reader">Json reader</param>
        /// <param name="objectType">Object Type</param>
        /// <param name="existingValue">Existing Value</param>
        /// <param name="serializer">Serializer</param>
        /// <returns>Corresponding MediaDeviceConnectionType from the json string</returns>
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
            if (string.Compare(jsonValue, "unknown", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Matching ignores case, so "usb" or "Usb" both read as USB. Any unmatched or null
                // string becomes None instead of throwing.
                return MediaDeviceConnectionType.Unknown;
            }

            // The order of these checks does not matter, because each literal is distinct even
            // ignoring case.
            if (string.Compare(jsonValue, "builtIn", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceConnectionType.BuiltIn;
            }

            if (string.Compare(jsonValue, "USB", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceConnectionType.USB;
            }

            if (string.Compare(jsonValue, "HDMI", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceConnectionType.HDMI;
            }

            if (string.Compare(jsonValue, "bluetooth", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceConnectionType.Bluetooth;
            }

            if (string.Compare(jsonValue, "virtual", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceConnectionType.Virtual;
            }

            if (string.Compare(jsonValue, "ACPI", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return MediaDeviceConnectionType.ACPI;
            }

            // Default type
            return MediaDeviceConnectionType.None;
        }

        /// <summary>
        /// Media Device Type can be converted
        /// </summary>
        /// <param name="objectType">Object Type</param>
        /// <returns>True if the object type can be converted, false otherwise</returns>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }

}
