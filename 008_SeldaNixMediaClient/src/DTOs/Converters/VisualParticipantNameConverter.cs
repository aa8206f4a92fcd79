/*
 * Converts a VisualParticipantName to a single JSON value made from its ToString text, and back
 * again by passing the reader's current value, cast to string, to the constructor.
 */
using Newtonsoft.Json;
using System;

namespace SeldaNix.MediaClient.DTOs.Converters
{
    public class VisualParticipantNameConverter : JsonConverter<VisualParticipantName>
    {
        public override void WriteJson(JsonWriter writer, VisualParticipantName value, JsonSerializer serializer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer), "Failed to write json");
            }

            writer.WriteValue(value.ToString());
        }

        public override VisualParticipantName ReadJson(JsonReader reader, Type objectType, VisualParticipantName existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null passes a null string to the constructor, and a non-string token such as
            // a number throws InvalidCastException at the cast.
            return new VisualParticipantName((string)reader.Value);
        }
    }
}
