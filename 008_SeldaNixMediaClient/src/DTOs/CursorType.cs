/*
 * Remote-control cursor shapes, written to JSON as camel-case names. The numbers jump from 6 to
 * 17, leaving 7 to 16 unnamed, and Invalid takes 999.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The RemoteControlCursorType
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum CursorType
    {
        Arrow = 0,
        IBeam = 1,
        PointingHand = 2,
        ResizeLeftRight = 3,
        ResizeUpDown = 4,
        CrossHair = 5,
        NotAllowed = 6,
        CursorWait = 17,
        UpArrow = 18,
        NWSE = 19,
        NESW = 20,
        SizeAll = 21,
        AppStarting = 22,
        Help = 23,
        Invalid = 999
    }
}
