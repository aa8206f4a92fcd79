/*
 * Plain settable values for one media stream: its key, speaker name, info-bar and diagnostics
 * flags, a signal strength number with its indicator switch, and a MicIconMode for the audio-muted
 * indicator.
 */
namespace SeldaNix.AppUI.DTOs.Widget
{
    using MediaClient.DTOs;
    using MediaClient.WPF.DTOs;

    public class MediaStreamParameters
    {
        public string MediaStreamKey { get; set; }

        public string SpeakerName { get; set; }

        public bool ShowInfoBar { get; set; }

        public int SignalStrength { get; set; }

        public bool ShowSignalStrengthIndicator { get; set; }

        public MicIconMode AudioMutedIndicatorMode { get; set; }

        public bool ShowDiagnostics { get; set; }
    }
}
