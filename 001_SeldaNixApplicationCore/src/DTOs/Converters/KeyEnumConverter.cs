/*
 * Converts WPF Key values to and from their member names; for example, Key.F5 is written as "F5".
 */
using System;
using System.Windows.Input;

using SeldaNix.ApplicationCore.DTOs;

using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs.Converters
{
    public class KeyEnumConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer), "Failed to write json");
            }

            // Anything other than an enum is skipped, so no value is written.
            if (value is Enum enumValue)
            {
                writer.WriteValue(enumValue.ToString());
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader), "Failed to read json");
            }

            var name = (string)reader.Value;
            // Enum.Parse is case-sensitive, and names that share a value, such as Enter and
            // Return, both read back as the same key.
            return Enum.Parse(typeof(Key), name);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Key);
        }
    }
}
