/*
 * Converts the WPF ModifierKeys flags to JSON names and back, accepting either one comma-joined
 * string or an array of names.
 */
using System;
using System.Linq;
using System.Windows.Input;

using SeldaNix.ApplicationCore.DTOs;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeldaNix.ApplicationCore.DTOs.Converters
{
    public class ModifierKeyEnumConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer), "Failed to write json");
            }

            var enumValue = value as Enum;
            if (enumValue != null)
            {
                // A combined flag is written as one string; for example, Control | Shift becomes
                // "Control, Shift".
                writer.WriteValue(enumValue.ToString());
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader), "Failed to read json");
            }

            var jsonToken = JToken.Load(reader);
            // Non-string tokens start from an empty name and rely on their children below.
            var name = jsonToken.Type == JTokenType.String ? (string)jsonToken : String.Empty;
            // A plain string token has no children, so this array is empty and the name keeps
            // the string's text.
            var jsonTokens = jsonToken.ToArray();
            // Array elements are joined with ", " between them, so ["Control","Shift"] builds
            // "Control, Shift".
            for (var index = 0; index < jsonTokens.Length; index++)
            {
                var token = jsonTokens[index];
                name += token?.ToString();
                if (index < jsonTokens.Length - 1)
                {
                    name += ", ";
                }
            }

            // Enum.Parse ORs the comma-separated names. An empty array or a numeric token leaves
            // an empty name, which makes it throw ArgumentException.
            return Enum.Parse(typeof(ModifierKeys), name);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ModifierKeys);
        }
    }
}
