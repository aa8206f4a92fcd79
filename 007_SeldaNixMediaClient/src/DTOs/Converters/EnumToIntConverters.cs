using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs.Converters
{
    /// <summary>
    /// Writes an enum as its number and reads it back from a number or a name.
    /// </summary>
    public abstract class EnumToIntConverter<T> : JsonConverter<T> where T : struct
    {
        public override void WriteJson(JsonWriter writer, T value, JsonSerializer serializer)
        {
            writer.WriteValue(Convert.ToInt32(value));
        }

        public override T ReadJson(JsonReader reader, Type objectType, T existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Integer)
            {
                return (T)Enum.ToObject(typeof(T), Convert.ToInt32(reader.Value));
            }

            if (reader.TokenType == JsonToken.String && Enum.TryParse((string)reader.Value, true, out T result))
            {
                return result;
            }

            return default(T);
        }
    }

    /// <summary>
    /// <see cref="VideoQualityIndex"/> as a number in JSON.
    /// </summary>
    public class VideoQualityIndexToIntConverter : EnumToIntConverter<VideoQualityIndex>
    {
    }

    /// <summary>
    /// <see cref="VideoLayoutProfile"/> as a number in JSON.
    /// </summary>
    public class VideoLayoutProfileToIntConverter : EnumToIntConverter<VideoLayoutProfile>
    {
    }

    /// <summary>
    /// <see cref="CSRCKey"/> as its number in JSON.
    /// </summary>
    public class CSRCKeyConverter : JsonConverter<CSRCKey>
    {
        public override void WriteJson(JsonWriter writer, CSRCKey value, JsonSerializer serializer)
        {
            writer.WriteValue(value.Value);
        }

        public override CSRCKey ReadJson(JsonReader reader, Type objectType, CSRCKey existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
            {
                return CSRCKey.Invalid;
            }

            return uint.TryParse(Convert.ToString(reader.Value, System.Globalization.CultureInfo.InvariantCulture), out uint value) ? new CSRCKey(value) : CSRCKey.Invalid;
        }
    }
}
