/*
 * Holds a remote tile's info-bar state on top of its stream's video layout view model: speaker
 * name, signal indicator visibility, signal level and mic icon mode. Each setter goes through
 * SetProperty, so bindings get PropertyChanged only when a value actually changes.
 */
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.WPF.DTOs;

namespace SeldaNix.MediaClient.WPF.ViewModels
{
    /// <summary>
    /// A remote participant's video tile: the video layout of its stream with the info bar's speaker
    /// name, signal strength indicator and microphone icon.
    /// </summary>
    public class SeldaNixViewModel : VideoLayoutViewModel
    {
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string speakerName = string.Empty;
        private bool showSignalStrengthIndicator;
        private int signalStrengthLevel;
        private MicIconMode audioIndicatorMode;

        public SeldaNixViewModel(IMediaStream mediaStream)
            : base(mediaStream)
        {
        }

        public string SpeakerName
        {
            get { return speakerName; }
            set { SetProperty(ref speakerName, value); }
        }

        public bool ShowSignalStrengthIndicator
        {
            get { return showSignalStrengthIndicator; }
            set { SetProperty(ref showSignalStrengthIndicator, value); }
        }

        /// <summary>
        /// There is no range check: any int is stored, and setting the same level again raises no
        /// event.
        /// </summary>
        public int SignalStrengthLevel
        {
            get { return signalStrengthLevel; }
            set { SetProperty(ref signalStrengthLevel, value); }
        }

        public MicIconMode AudioIndicatorMode
        {
            get { return audioIndicatorMode; }
            set { SetProperty(ref audioIndicatorMode, value); }
        }
    }
}
