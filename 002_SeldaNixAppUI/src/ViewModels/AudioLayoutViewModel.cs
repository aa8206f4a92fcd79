using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.WPF.DTOs;
using SeldaNix.MediaClient.WPF.ViewModels;
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SeldaNix.AppUI.ViewModels
{
    /// <summary>
    /// View model for a participant shown in the audio layout.
    /// This object is designed to be used in a list that is bound to an ItemsControl.
    /// </summary>
    public class AudioLayoutViewModel : MediaLayoutItemViewModel
    {
        private VisualLayoutParticipant visualParticipant;
        private bool showInfoBar = default(bool);
        private bool showSignalStrengthIndicator = default(bool);
        private int signalStrengthLevel = default(int);
        private bool participantIsTalking = default(bool);
        private MicIconMode audioIndicatorMode = default(MicIconMode);
        private bool isModerator = default(bool);
        private bool showFullName = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioLayoutViewModel"/> class.
        /// </summary>
        public AudioLayoutViewModel(VisualLayoutParticipant videoParticipant)
        {
            // Keeps a deep copy, so later changes to the caller's object are not seen until Update
            // is called. A null argument gives an empty participant, which lets the getters below
            // dereference it.
            this.visualParticipant = videoParticipant?.DeepCopy() ?? new VisualLayoutParticipant();
        }

        /// <summary>
        /// Gets the key used to identify an instance of this class to its collection.
        /// </summary>
        public override string ItemKey => this.visualParticipant?.ParticipantGuid ?? string.Empty;

        /// <summary>
        /// Gets the type of this media layout item.
        /// </summary>
        public override MediaLayoutItemType ItemType => MediaLayoutItemType.VideoStream;

        /// <summary>
        /// Gets the contributing source for this participant.
        /// </summary>
        public CSRCKey ContributingSource => this.visualParticipant.ContributingSource;

        /// <summary>
        /// Gets the name for this participant.
        /// </summary>
        public string ParticipantName => this.visualParticipant.ParticipantName.ToString();

        /// <summary>
        /// Gets the external tag to display for this participant.
        /// </summary>
        public string ParticipantExternalTag => this.visualParticipant.ParticipantName.ExternalTag;

        /// <summary>
        /// Gets the image representing this participant.
        /// </summary>
        public ImageInfo ParticipantImage => this.visualParticipant.ParticipantImage;

        /// <summary>
        /// Indicates whether this is an audio only participant.
        /// </summary>
        public bool IsAudioOnly => this.visualParticipant.IsAudioOnly;

        /// <summary>
        /// Indicates whether this participant's video is suspended.
        /// </summary>
        public bool IsSuspendedVideo => this.visualParticipant.IsSuspendedVideo;

        /// <summary>
        /// Indicates whether this participant's audio is locally muted.
        /// </summary>
        public bool IsAudioLocalMuted => this.visualParticipant.IsAudioLocalMuted;

        /// <summary>
        /// Indicates whether this participant's audio is remote muted.
        /// </summary>
        public bool IsAudioRemoteMuted => this.visualParticipant.IsAudioRemoteMuted;

        /// <summary>
        /// Indicates whether this participant is a PSTN participant.
        /// </summary>
        public bool IsPSTNParticipant => this.visualParticipant.IsPSTNParticipant;

        /// <summary>
        /// Indicates whether to show a suspended video warning for this participant.
        /// </summary>
        public bool ShowSuspendedVideoWarning => this.visualParticipant.ShowSuspendedVideoWarning;

        /// <summary>
        /// Gets the last frame image source for this participant.
        /// </summary>
        public ImageSource LastFrameImageSource => CreateImageFromBase64(this.visualParticipant.LastFrameImage);

        /// <summary>
        /// Indicates whether or not the participant associated with this ViewModel is a moderator.
        /// </summary>
        public bool IsModerator
        {
            // Set by the owning view, not taken from the participant data. A later Update
            // therefore leaves this value and the ones below unchanged.
            get => this.isModerator;
            set => base.SetProperty(ref this.isModerator, value);
        }

        /// <summary>
        /// Indicates whether this view holding this participant should display the info bar.
        /// </summary>
        public bool ShowInfoBar
        {
            get => this.showInfoBar;
            set => base.SetProperty(ref this.showInfoBar, value);
        }

        /// <summary>
        /// Gets or sets the mode for the audio indicator icon.
        /// </summary>
        public MicIconMode AudioIndicatorMode
        {
            get => this.audioIndicatorMode;
            set => base.SetProperty(ref this.audioIndicatorMode, value);
        }

        /// <summary>
        /// Indicates whether to show the signal strength indicator.
        /// </summary>
        public bool ShowSignalStrengthIndicator
        {
            get => this.showSignalStrengthIndicator;
            set => base.SetProperty(ref this.showSignalStrengthIndicator, value);
        }

        /// <summary>
        /// Gets or sets the signal strength level to show.
        /// </summary>
        public int SignalStrengthLevel
        {
            get => this.signalStrengthLevel;
            // Stored as given, with no range check.
            set => base.SetProperty(ref this.signalStrengthLevel, value);
        }

        /// <summary>
        /// Indicates whether the participant is currently talking.
        /// </summary>
        public bool ParticipantIsTalking
        {
            get => this.participantIsTalking;
            set => base.SetProperty(ref this.participantIsTalking, value);
        }

        /// <summary>
        /// Indicates whether to show the full name or partial name for this participant.
        /// </summary>
        public bool ShowFullName
        {
            get => this.showFullName;
            set => base.SetProperty(ref this.showFullName, value);
        }

        /// <summary>
        /// Updates the underlying Visual layout participant property changes
        /// </summary>
        /// <param name="participant">Updated visual layout participant data</param>
        public void Update(VisualLayoutParticipant participant)
        {
            // A null update is ignored, and the current participant data and bindings stay as they
            // are.
            if (participant == null)
            {
                return;
            }

            // The copy must be stored before raising notifications, so that bindings read the new
            // values when they refresh.
            this.visualParticipant = participant.DeepCopy();
            this.RaiseParticipantPropertiesChanged();
        }

        /// <summary>
        /// Raises change notifications for exactly this list of properties. ParticipantExternalTag,
        /// ParticipantImage and LastFrameImageSource are in it.
        /// </summary>
        private void RaiseParticipantPropertiesChanged()
        {
            this.RaisePropertyChanged(nameof(this.ItemKey));
            this.RaisePropertyChanged(nameof(this.ItemType));
            this.RaisePropertyChanged(nameof(this.ContributingSource));
            this.RaisePropertyChanged(nameof(this.ParticipantName));
            this.RaisePropertyChanged(nameof(this.ParticipantExternalTag));
            this.RaisePropertyChanged(nameof(this.ParticipantImage));
            this.RaisePropertyChanged(nameof(this.LastFrameImageSource));
            this.RaisePropertyChanged(nameof(this.IsAudioOnly));
            this.RaisePropertyChanged(nameof(this.IsSuspendedVideo));
            this.RaisePropertyChanged(nameof(this.IsAudioLocalMuted));
            this.RaisePropertyChanged(nameof(this.IsAudioRemoteMuted));
            this.RaisePropertyChanged(nameof(this.IsPSTNParticipant));
            this.RaisePropertyChanged(nameof(this.ShowSuspendedVideoWarning));
        }

        /// <summary>
        /// Called on every read of LastFrameImageSource, so each read decodes the string again and
        /// returns a new bitmap.
        /// </summary>
        private static ImageSource CreateImageFromBase64(string base64Image)
        {
            // A null, empty or whitespace string gives no image, without trying to decode it.
            if (string.IsNullOrWhiteSpace(base64Image))
            {
                return null;
            }

            try
            {
                byte[] bytes = Convert.FromBase64String(base64Image);

                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // The stream must be set between BeginInit and EndInit, because EndInit is where
                // the bitmap reads it.
                bitmapImage.StreamSource = new MemoryStream(bytes);
                bitmapImage.EndInit();

                return bitmapImage;
            }
            catch
            {
                // Any failure, whether bad Base64 or undecodable image bytes, gives no image
                // instead of throwing into the binding.
                return null;
            }
        }
    }
}
