namespace SeldaNix.AppUI.DTOs.Widget
{
    using Newtonsoft.Json;
    using System;

    /// <summary>
    ///     The settings script code shows the widget with (<c>showWidget</c>) and updates its tool bar with
    ///     (<c>updateToolBar</c>).
    /// </summary>
    [Serializable]
    public sealed class ShowWidgetSettings
    {
        /// <summary>
        ///     The layout the widget opens in
        /// </summary>
        [JsonProperty("viewMode")]
        public WidgetViewMode ViewMode { get; set; }

        /// <summary>
        ///     The bounds the widget had when it was last closed; the default placement is used without them
        /// </summary>
        [JsonProperty("bounds")]
        public WindowRect Bounds { get; set; }

        /// <summary>
        ///     The meeting state the widget opens with
        /// </summary>
        [JsonProperty("initialMeetingInfo")]
        public MeetingInfo InitialMeetingInfo { get; set; }

        /// <summary>
        ///     Whether the video tiles show their signal strength indicators
        /// </summary>
        [JsonProperty("showSignalStrengthIndicators")]
        public bool ShowSignalStrengthIndicators { get; set; }

        /// <summary>
        ///     Whether the widget shows its first time hint
        /// </summary>
        [JsonProperty("isHintVisible")]
        public bool IsHintVisible { get; set; }

        /// <summary>
        ///     Returns the settings a widget is shown with when script code gives none
        /// </summary>
        public static ShowWidgetSettings GetDefaults()
        {
            return new ShowWidgetSettings { ViewMode = WidgetViewMode.Default };
        }

        /// <summary>
        ///     Returns a copy that shares no objects with this one
        /// </summary>
        public ShowWidgetSettings DeepCopy()
        {
            return new ShowWidgetSettings
            {
                ViewMode = this.ViewMode,
                Bounds = this.Bounds?.DeepCopy(),
                InitialMeetingInfo = this.InitialMeetingInfo?.DeepCopy(),
                ShowSignalStrengthIndicators = this.ShowSignalStrengthIndicators,
                IsHintVisible = this.IsHintVisible
            };
        }
    }
}
