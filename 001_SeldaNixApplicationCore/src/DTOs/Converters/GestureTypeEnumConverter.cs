/*
 * Converts GestureType to and from its member name in JSON; for example, Shortcut is written as
 * "Shortcut".
 */
using System;

using SeldaNix.ApplicationCore.DTOs;

using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs.Converters
{
    public class GestureTypeEnumConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer), "Failed to write json");
            }

            var enumValue = value as Enum;
            // Values that are not enums write nothing.
            if (enumValue != null)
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

            // A non-string token makes this cast throw, and a null token reaches Enum.Parse, which
            // throws ArgumentNullException.
            var name = (string)reader.Value;
            // Parsing is case-sensitive and also accepts numeric strings such as "2".
            return Enum.Parse(typeof(GestureType), name);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(GestureType);
        }
    }
}
