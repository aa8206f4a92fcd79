namespace SeldaNix.AppUI.DTOs.Widget
{
    using Newtonsoft.Json;
    using System;
    using CSize = WindowSize;

    /// <summary>
    ///     The position of a window's top left corner
    /// </summary>
    [Serializable]
    public sealed class WindowPosition
    {
        [JsonProperty("x")]
        public int X { get; set; }

        [JsonProperty("y")]
        public int Y { get; set; }
    }

    /// <summary>
    ///     A window's position and size, as the widget reports and restores its bounds
    /// </summary>
    [Serializable]
    public sealed class WindowRect
    {
        [JsonProperty("position")]
        public WindowPosition Position { get; set; }

        [JsonProperty("size")]
        public CSize Size { get; set; }

        /// <summary>
        ///     Whether both the position and the size are given
        /// </summary>
        public bool IsValid()
        {
            return Position != null && Size != null;
        }

        /// <summary>
        ///     Returns a copy that shares no objects with this one
        /// </summary>
        public WindowRect DeepCopy()
        {
            return new WindowRect
            {
                Position = Position == null ? null : new WindowPosition { X = Position.X, Y = Position.Y },
                Size = Size?.DeepCopy()
            };
        }
    }
}
