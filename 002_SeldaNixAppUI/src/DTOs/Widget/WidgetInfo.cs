namespace SeldaNix.AppUI.DTOs.Widget
{
    using Newtonsoft.Json;
    using System;

    /// <summary>
    ///     The state of the widget window handed back to script code when it is shown, closed or asked for.
    /// </summary>
    [Serializable]
    public sealed class WidgetInfo
    {
        [JsonProperty("isOpen")]
        public bool IsOpen { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("isMinimized")]
        public bool IsMinimized { get; set; }

        /// <summary>
        ///     The window bounds: position in device pixels, size in WPF units
        /// </summary>
        [JsonProperty("bounds")]
        public WindowRect Bounds { get; set; }

        [JsonProperty("viewMode")]
        public WidgetViewMode ViewMode { get; set; }

        [JsonProperty("showSignalStrengthIndicators")]
        public bool ShowSignalStrengthIndicators { get; set; }

        [JsonProperty("isHintVisible")]
        public bool IsHintVisible { get; set; }

        /// <summary>
        ///     Returns a copy that shares no objects with this one
        /// </summary>
        public WidgetInfo DeepCopy()
        {
            var copy = (WidgetInfo)MemberwiseClone();
            copy.Bounds = this.Bounds?.DeepCopy();
            return copy;
        }
    }
}
