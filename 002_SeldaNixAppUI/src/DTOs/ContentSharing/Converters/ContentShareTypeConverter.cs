/*
 * Turns UIContentShareType values into lowercase JSON strings and reads them back, for
 * ContentShareSelection.ShareType. WriteJson writes each known value as its word and anything else
 * as "none". ReadJson matches the four words without regard to case and falls back to None, so
 * each value makes the round trip unchanged.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.AppUI.DTOs.ContentSharing.Converters
{
    public class ContentShareTypeConverter : JsonConverter {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            if (writer == null) {
                throw new ArgumentNullException ("writer", "Failed to write json");
            }

            // The unboxing cast needs a boxed UIContentShareType; an undefined number such as 7
            // goes to the default branch.
            switch ((UIContentShareType)value) {
            case UIContentShareType.Desktop:
                writer.WriteValue ("desktop");
                break;

            case UIContentShareType.Application:
                writer.WriteValue ("application");
                break;

            case UIContentShareType.Window:
                writer.WriteValue ("window");
                break;

            case UIContentShareType.Whiteboard:
                writer.WriteValue ("whiteboard");
                break;

            case UIContentShareType.None:
            default:
                writer.WriteValue ("none");
                break;
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            if (reader == null) {
                throw new ArgumentNullException ("reader", "Failed to read json");
            }

            // A null token gives null, which matches no word and returns None; a number token
            // makes this cast throw.
            var val = (string)reader.Value;

            // OrdinalIgnoreCase lets "Desktop" or "DESKTOP" read as Desktop.
            if(string.Compare(val, "desktop", StringComparison.OrdinalIgnoreCase) == 0) {
                return UIContentShareType.Desktop;
            }

            if(string.Compare(val, "application", StringComparison.OrdinalIgnoreCase) == 0) {
                return UIContentShareType.Application;
            }

            if(string.Compare(val, "window", StringComparison.OrdinalIgnoreCase) == 0) {
                return UIContentShareType.Window;
            }

            if(string.Compare(val, "whiteboard", StringComparison.OrdinalIgnoreCase) == 0) {
                return UIContentShareType.Whiteboard;
            }

            return UIContentShareType.None;
        }

        public override bool CanConvert(Type objectType) {
            return objectType == typeof ( string );
        }
    }
}
