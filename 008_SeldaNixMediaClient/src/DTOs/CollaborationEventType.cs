/*
 * Mouse, keyboard and clipboard-status events used in collaboration, written to JSON as camel-case
 * names, so MouseDoubleClick becomes "mouseDoubleClick". The explicit values 0 to 8 fix each
 * member's number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The collaboration event type.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum CollaborationEventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDoubleClick = 2,
        MouseMove = 3,
        MouseDragged = 4,
        KeyDown = 5,
        KeyUp = 6,
        MouseScroll = 7,
        ClipboardUploadStatus = 8
    }
}
