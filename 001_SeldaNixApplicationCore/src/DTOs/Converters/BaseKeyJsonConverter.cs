/*
 * Newtonsoft converter that stores a key struct as its integer Value and rebuilds T from an
 * integer token.
 */
using System;

using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs.Converters
{
    public class BaseKeyJsonConverter<T> : JsonConverter
        where T : struct, IBaseKey
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer), "Failed to write json");
            }

            var baseKey = value as IBaseKey;

            // Null values, and values that are not keys, are written as -1.
            writer.WriteValue(baseKey?.Value ?? -1);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader), "Failed to read json");
            }

            if (reader.TokenType != JsonToken.Integer)
            {
                // A null, string or other non-integer token yields default(T) instead of an error.
                return default(T);
            }

            var key = (long)reader.Value;
            // Json.NET boxes integers as long, so the value is narrowed to int and passed to a
            // constructor of T that takes one int.
            return Activator.CreateInstance(typeof(T), (int)key);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IBaseKey);
        }
    }
}
