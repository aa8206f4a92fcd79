using SeldaNix.MediaClient.WPF.DTOs;

namespace SeldaNix.MediaClient.WPF.Controls
{
    /// <summary>
    /// A participant's video view, with its info bar: speaker name, signal strength and the
    /// microphone indicator.
    /// </summary>
    public class SeldaNixVideoControl : VideoControl
    {
        public bool ShowInfoBar { get; set; }

        public string SpeakerName { get; set; } = string.Empty;

        public bool SignalStrengthIndicatorVisibility { get; set; }

        public int SignalStrength { get; set; }

        public MicIconMode AudioIndicatorMode { get; set; }
    }
}
