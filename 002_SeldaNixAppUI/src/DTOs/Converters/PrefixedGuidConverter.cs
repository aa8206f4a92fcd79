/*
 * Converts Guid and nullable Guid values to and from JSON strings that carry a fixed prefix. The
 * prefix given at construction is stripped when reading and put back in front when writing.
 */
namespace SeldaNix.AppUI.DTOs.Converters
{
    using Newtonsoft.Json;
    using System;

    /// <summary>
    ///     Reads and writes a <see cref="Guid"/> that script code sends with a prefix, e.g. "seamguid:{guid}".
    /// </summary>
    public sealed class PrefixedGuidConverter : JsonConverter
    {
        private readonly string prefix;

        public PrefixedGuidConverter(string prefix)
        {
            // A null prefix is stored as empty, so reading parses the text as it stands and
            // writing adds nothing.
            this.prefix = prefix ?? string.Empty;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Guid) || objectType == typeof(Guid?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var text = reader.Value?.ToString();
            if (string.IsNullOrEmpty(text))
            {
                // A null or empty token gives null for Guid? and Guid.Empty for Guid.
                return objectType == typeof(Guid?) ? (object)null : Guid.Empty;
            }

            // The prefix match ignores case. Text without the prefix is parsed unchanged, and text
            // that is not a Guid makes Guid.Parse throw.
            if (text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(prefix.Length);
            }

            return Guid.Parse(text);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            // The value is written with its default string form right after the prefix.
            writer.WriteValue(prefix + value);
        }
    }
}
