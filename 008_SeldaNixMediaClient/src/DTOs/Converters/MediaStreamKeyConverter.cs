/*
 * Json.NET converter that stores a MediaStreamKey as its ToString text and reads it back with
 * MediaStreamKey.TryParse. When the text does not parse, it returns MediaStreamKey.Invalid.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs.Converters
{
    public class MediaStreamKeyConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(paramName: nameof(writer), message: "Failed to write json");
            }

            // Any value that is not a MediaStreamKey, null included, is rejected here before the
            // cast.
            if (!(value is MediaStreamKey))
            {
                throw new ArgumentException(message: "Value must be a MediaStreamKey", paramName: nameof(value));
            }

            var mediaStreamKey = (MediaStreamKey)value;
            writer.WriteValue(mediaStreamKey.ToString());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(paramName: nameof(reader), message: "Failed to read json");
            }

            // The token is cast to string, so a JSON token that is not a string, such as a number,
            // throws InvalidCastException here.
            return MediaStreamKey.TryParse(value: (string)reader.Value, result: out var mediaStreamKey) ? mediaStreamKey : MediaStreamKey.Invalid;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
