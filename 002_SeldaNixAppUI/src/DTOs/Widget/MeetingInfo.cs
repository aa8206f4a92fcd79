/*
 * Meeting state exchanged as JSON under explicit property names: mute and hard-mute flags, remote
 * media flags, participant count, video mode and layout, local signal strength, self name and
 * image, moderator and self-view flags and a custom message. Value semantics come from IsEqual,
 * which Equals, the == operator and the != operator all reach. GetHashCode mixes the same 25
 * properties that IsEqual compares. The copy constructor and DeepCopy name those same 25 by hand,
 * so a property outside that list is neither copied by the constructor nor compared.
 */
namespace SeldaNix.AppUI.DTOs.Widget
{
    using MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;
    using System.ComponentModel;

    [Serializable]
    public sealed class MeetingInfo : IEquatable<MeetingInfo>
    {
        /// <summary>
        /// [DefaultValue] on this and the properties below is metadata that Json.NET reads only
        /// when default-value handling is configured; it initialises nothing, so these flags start
        /// false from the CLR default.
        /// </summary>
        [JsonProperty("isOutgoingAudioMuted")]
        [DefaultValue(false)]
        public bool IsOutgoingAudioMuted { get; set; }

        [JsonProperty("isOutgoingVideoMuted")]
        [DefaultValue(false)]
        public bool IsOutgoingVideoMuted { get; set; }

        [JsonProperty("isSelfAudioHardMuted")]
        [DefaultValue(false)]
        public bool IsSelfAudioHardMuted { get; set; }

        [JsonProperty("isSelfVideoHardMuted")]
        [DefaultValue(false)]
        public bool IsSelfVideoHardMuted { get; set; }
        
        [JsonProperty("isRemoteVideoEnabled")]
        [DefaultValue(false)]
        public bool IsRemoteVideoEnabled { get; set; }

        [JsonProperty("isRemoteAudioEnabled")]
        [DefaultValue(false)]
        public bool IsRemoteAudioEnabled { get; set; }

        [JsonProperty("isOthersSendingAudio")]
        [DefaultValue(false)]
        public bool IsOthersSendingAudio { get; set; }

        /// <summary>
        /// Unlike its neighbours this flag starts true through an initializer, so both a new
        /// instance and JSON that lacks this name leave it true.
        /// </summary>
        [JsonProperty("isOthersSendingVideo")]
        public bool IsOthersSendingVideo { get; set; } = true;

        [JsonProperty("isPresenting")]
        [DefaultValue(false)]
        public bool IsPresenting { get; set; }

        [JsonProperty("disableAudio")]
        [DefaultValue(false)]
        public bool DisableAudio { get; set; }

        [JsonProperty("participantsCount")]
        [DefaultValue(0)]
        public int ParticipantsCount { get; set; }

        /// <summary>
        /// StringEnumConverter with true writes the enum name camel-cased, so OnVideo travels as
        /// "onVideo"; the initializer keeps OnVideo when the JSON omits the property.
        /// </summary>
        [JsonProperty("videoMode")]
        [JsonConverter(typeof(StringEnumConverter), true)]
        public WidgetRemoteVideoMode VideoMode { get; set; } = WidgetRemoteVideoMode.OnVideo;

        /// <summary>
        /// No converter attribute here, so unless the serializer settings add one the layout mode
        /// is written as its underlying number, unlike VideoMode.
        /// </summary>
        [JsonProperty("videoLayoutMode")]
        public WidgetRemoteVideoLayoutMode VideoLayoutMode { get; set; } =
            WidgetRemoteVideoLayoutMode.VideoContinuousPresence;

        /// <summary>
        /// The attribute says 5, yet a new instance holds 0 unless the serializer populates
        /// attribute defaults; LocalVideoSignalStrengthVisibility below likewise starts false
        /// despite its true attribute.
        /// </summary>
        [JsonProperty("localVideoSignalStrengthLevel")]
        [DefaultValue(5)]
        public int LocalVideoSignalStrengthLevel { get; set; }

        [JsonProperty("localVideoSignalStrengthVisibility")]
        [DefaultValue(true)]
        public bool LocalVideoSignalStrengthVisibility { get; set; }

        [JsonProperty("visualParticipants")]
        public VisualLayoutParticipantCollection VisualParticipants { get; set; }

        /// <summary>
        /// Kept as a string, not a Guid, and IsEqual compares it with ordinal string ==, so the
        /// same Guid written in different letter case makes two instances unequal.
        /// </summary>
        [JsonProperty("dominantSpeakerGuid")]
        [DefaultValue(null)]
        public string DominantSpeakerGuid { get; set; }

        [JsonProperty("showDiagnostics")]
        public bool ShowDiagnostics { get; set; }

        [JsonProperty(PropertyName = "selfName")] public string SelfName { get; set; }

        [JsonProperty(PropertyName = "selfImage")]
        public ImageInfo SelfImage { get; set; }

        [JsonProperty(PropertyName = "showProfilePicture")]
        public bool ShowProfilePicture { get; set; }

        [JsonProperty(PropertyName = "enableShowLocalStats")]
        public bool EnableShowLocalStats { get; set; }

        [JsonProperty(PropertyName = "isSelfModerator")]
        public bool IsSelfModerator { get; set; }

        [JsonProperty(PropertyName = "shouldShowModeratorIndicator")]
        public bool ShouldShowModeratorIndicator { get; set; }

        [JsonProperty(PropertyName = "isSelfViewHidden")]
        public bool IsSelfViewHidden { get; set; }

        [JsonProperty(PropertyName = "isWpmPresenterActiveSpeaker")]
        public bool IsWpmPresenterActiveSpeaker { get; set; }

        [JsonProperty(PropertyName = "onlyParticipantCustomMessage")]
        public string OnlyParticipantCustomMessage { get; set; }

        /// <summary>
        /// Declared explicitly because adding the copy constructor removes the implicit
        /// parameterless one that new MeetingInfo() relies on; property initializers still run.
        /// </summary>
        public MeetingInfo()
        {
        }

        public MeetingInfo(MeetingInfo source)
        {
            // A null source is accepted and yields an instance at its initializer and CLR
            // defaults, for example IsOthersSendingVideo true and VideoMode OnVideo.
            if (source == null)
            {
                return;
            }
            IsOutgoingAudioMuted = source.IsOutgoingAudioMuted;
            IsOutgoingVideoMuted = source.IsOutgoingVideoMuted;
            IsSelfAudioHardMuted = source.IsSelfAudioHardMuted;
            IsSelfVideoHardMuted = source.IsSelfVideoHardMuted;
            IsRemoteAudioEnabled = source.IsRemoteAudioEnabled;
            IsRemoteVideoEnabled = source.IsRemoteVideoEnabled;
            IsOthersSendingAudio = source.IsOthersSendingAudio;
            IsOthersSendingVideo = source.IsOthersSendingVideo;
            IsPresenting = source.IsPresenting;
            DisableAudio = source.DisableAudio;
            ParticipantsCount = source.ParticipantsCount;
            VideoMode = source.VideoMode;
            VideoLayoutMode = source.VideoLayoutMode;
            LocalVideoSignalStrengthLevel = source.LocalVideoSignalStrengthLevel;
            LocalVideoSignalStrengthVisibility = source.LocalVideoSignalStrengthVisibility;
            DominantSpeakerGuid = source.DominantSpeakerGuid;
            ShowDiagnostics = source.ShowDiagnostics;
            SelfName = source.SelfName;
            SelfImage = source.SelfImage;
            ShowProfilePicture = source.ShowProfilePicture;
            EnableShowLocalStats = source.EnableShowLocalStats;
            IsSelfModerator = source.IsSelfModerator;
            ShouldShowModeratorIndicator = source.ShouldShowModeratorIndicator;
            IsSelfViewHidden = source.IsSelfViewHidden;
            OnlyParticipantCustomMessage = source.OnlyParticipantCustomMessage;
        }

        #region IEquatable Support
        /// <summary>
        /// A null argument gives false, and the same reference gives true without field checks;
        /// because the class is sealed the GetType test always passes for a MeetingInfo, so the
        /// result comes from IsEqual.
        /// </summary>
        public bool Equals(MeetingInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return ReferenceEquals(this, other) || other.GetType() == GetType() && IsEqual(other);
        }

        /// <summary>
        /// ReferenceEquals is used because == inside this operator would call it again; it returns
        /// true for two nulls or one instance, a null left then gives false, and a null right
        /// reaches Equals, which returns false, so nulls never throw.
        /// </summary>
        public static bool operator ==(MeetingInfo left, MeetingInfo right)
        {
            return ReferenceEquals(left, right) || !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(MeetingInfo left, MeetingInfo right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The runtime type is checked before the cast, so an object of another type returns false
        /// instead of throwing InvalidCastException.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return ReferenceEquals(this, obj) || obj.GetType() == GetType() && IsEqual((MeetingInfo)obj);
        }

        /// <summary>
        /// Starts from 64817 * 397 = 25,732,349, then for each property multiplies by 397 and XORs
        /// its hash, with unchecked letting products wrap. Example: IsOutgoingAudioMuted true
        /// hashes as 1, giving 25,732,349 ^ 1 = 25,732,348 after the first step. Null strings and a
        /// null SelfImage add 0. All properties are settable, so changing one after storing the
        /// instance in a hash-based collection changes its hash and can make it unfindable.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (64817 * 397) ^ IsOutgoingAudioMuted.GetHashCode();
                hashCode = (hashCode * 397) ^ IsOutgoingVideoMuted.GetHashCode();
                hashCode = (hashCode * 397) ^ IsSelfAudioHardMuted.GetHashCode();
                hashCode = (hashCode * 397) ^ IsSelfVideoHardMuted.GetHashCode();
                hashCode = (hashCode * 397) ^ IsRemoteAudioEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ IsRemoteVideoEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ IsOthersSendingAudio.GetHashCode();
                hashCode = (hashCode * 397) ^ IsOthersSendingVideo.GetHashCode();
                hashCode = (hashCode * 397) ^ IsPresenting.GetHashCode();
                hashCode = (hashCode * 397) ^ DisableAudio.GetHashCode();
                hashCode = (hashCode * 397) ^ ParticipantsCount.GetHashCode();
                hashCode = (hashCode * 397) ^ VideoMode.GetHashCode();
                hashCode = (hashCode * 397) ^ VideoLayoutMode.GetHashCode();
                hashCode = (hashCode * 397) ^ LocalVideoSignalStrengthLevel.GetHashCode();
                hashCode = (hashCode * 397) ^ LocalVideoSignalStrengthVisibility.GetHashCode();
                hashCode = (hashCode * 397) ^ (DominantSpeakerGuid != null ? DominantSpeakerGuid.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ShowDiagnostics.GetHashCode();
                hashCode = (hashCode * 397) ^ (SelfName != null ? SelfName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SelfImage != null ? SelfImage.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ShowProfilePicture.GetHashCode();
                hashCode = (hashCode * 397) ^ EnableShowLocalStats.GetHashCode();
                hashCode = (hashCode * 397) ^ IsSelfModerator.GetHashCode();
                hashCode = (hashCode * 397) ^ ShouldShowModeratorIndicator.GetHashCode();
                hashCode = (hashCode * 397) ^ IsSelfViewHidden.GetHashCode();
                hashCode = (hashCode * 397) ^ (OnlyParticipantCustomMessage != null ? OnlyParticipantCustomMessage.GetHashCode() : 0);
                return hashCode;
            }
        }
        #endregion

        /// <summary>
        /// Builds one bracketed group per line, joined with "\n" rather than Environment.NewLine,
        /// so the text is the same on every platform.
        /// </summary>
        public override string ToString()
        {
            return $"[IsOutgoingAudioMuted={IsOutgoingAudioMuted}, IsOutgoingVideoMuted={IsOutgoingVideoMuted}]\n" +
                   $"[IsSelfAudioHardMuted={IsSelfAudioHardMuted}, IsSelfVideoHardMuted={IsSelfVideoHardMuted}]\n" +
                   $"[IsRemoteVideoEnabled={IsRemoteVideoEnabled}, IsRemoteAudioEnabled={IsRemoteAudioEnabled}]\n" +
                   $"[IsOthersSendingAudio={IsOthersSendingAudio}, IsOthersSendingVideo={IsOthersSendingVideo}]\n" +
                   $"[IsPresenting={IsPresenting}, ParticipantsCount={ParticipantsCount}]\n" +
                   $"[DisableAudio={DisableAudio}]\n" +
                   $"[VideoMode={VideoMode}, VideoLayoutMode={VideoLayoutMode}]\n" +
                   $"[LocalVideoSignalStrengthLevel={LocalVideoSignalStrengthLevel}, LocalVideoSignalStrengthVisibility={LocalVideoSignalStrengthVisibility}]\n" +
                   $"[DominantSpeakerGuid={DominantSpeakerGuid}]\n" +
                   $"[ShowDiagnostics={ShowDiagnostics}]\n" +
                   $"[SelfName={SelfName}]\n" +
                   $"[SelfImage={SelfImage}]\n" +
                   $"[ShowProfilePicture={ShowProfilePicture}]\n" +
                   $"[EnableShowLocalStats={EnableShowLocalStats}]\n" +
                   $"[IsSelfModerator={IsSelfModerator}]\n" +
                   $"[ShouldShowModeratorIndicator={ShouldShowModeratorIndicator}]\n" +
                   $"[IsSelfViewHidden={IsSelfViewHidden}]\n";
        }

        /// <summary>
        /// MemberwiseClone copies each field as it stands, so any reference-typed property is
        /// shared between the copy and the original.
        /// </summary>
        public MeetingInfo ShallowCopy()
        {
            return (MeetingInfo)MemberwiseClone();
        }

        public MeetingInfo DeepCopy()
        {
            // MemberwiseClone already copies each field, so the assignments below write back
            // identical values; the clone therefore matches a ShallowCopy, with reference-typed
            // properties still shared.
            MeetingInfo clone = (MeetingInfo)MemberwiseClone();
            clone.IsOutgoingAudioMuted = IsOutgoingAudioMuted;
            clone.IsOutgoingVideoMuted = IsOutgoingVideoMuted;
            clone.IsSelfAudioHardMuted = IsSelfAudioHardMuted;
            clone.IsSelfVideoHardMuted = IsSelfVideoHardMuted;
            clone.IsRemoteAudioEnabled = IsRemoteAudioEnabled;
            clone.IsRemoteVideoEnabled = IsRemoteVideoEnabled;
            clone.IsOthersSendingAudio = IsOthersSendingAudio;
            clone.IsOthersSendingVideo = IsOthersSendingVideo;
            clone.IsPresenting = IsPresenting;
            clone.DisableAudio = DisableAudio;
            clone.ParticipantsCount = ParticipantsCount;
            clone.VideoMode = VideoMode;
            clone.VideoLayoutMode = VideoLayoutMode;
            clone.LocalVideoSignalStrengthLevel = LocalVideoSignalStrengthLevel;
            clone.LocalVideoSignalStrengthVisibility = LocalVideoSignalStrengthVisibility;
            clone.DominantSpeakerGuid = DominantSpeakerGuid;
            clone.ShowDiagnostics = ShowDiagnostics;
            clone.SelfName = SelfName;
            clone.SelfImage = SelfImage;
            clone.ShowProfilePicture = ShowProfilePicture;
            clone.EnableShowLocalStats = EnableShowLocalStats;
            clone.IsSelfModerator = IsSelfModerator;
            clone.ShouldShowModeratorIndicator = ShouldShowModeratorIndicator;
            clone.IsSelfViewHidden = IsSelfViewHidden;
            clone.OnlyParticipantCustomMessage = OnlyParticipantCustomMessage;
            return clone;
        }

        #region IEquatable helpers
        /// <summary>
        /// Callers have already ruled out a null other, so there is no null check here. Strings
        /// compare with ordinal ==, where two nulls match, and SelfImage uses its own type's ==.
        /// The &amp;&amp; chain stops at the first difference.
        /// </summary>
        bool IsEqual(MeetingInfo other)
        {
            return IsOutgoingAudioMuted == other.IsOutgoingAudioMuted &&
                   IsOutgoingVideoMuted == other.IsOutgoingVideoMuted &&
                   IsSelfAudioHardMuted == other.IsSelfAudioHardMuted &&
                   IsSelfVideoHardMuted == other.IsSelfVideoHardMuted && IsRemoteAudioEnabled == other.IsRemoteAudioEnabled
                   && IsRemoteVideoEnabled == other.IsRemoteVideoEnabled &&
                   IsOthersSendingAudio == other.IsOthersSendingAudio &&
                   IsOthersSendingVideo == other.IsOthersSendingVideo && IsPresenting == other.IsPresenting &&
                   DisableAudio == other.DisableAudio && ParticipantsCount == other.ParticipantsCount &&
                   VideoMode == other.VideoMode && VideoLayoutMode == other.VideoLayoutMode &&
                   LocalVideoSignalStrengthLevel == other.LocalVideoSignalStrengthLevel &&
                   LocalVideoSignalStrengthVisibility == other.LocalVideoSignalStrengthVisibility &&
                   DominantSpeakerGuid == other.DominantSpeakerGuid && ShowDiagnostics == other.ShowDiagnostics &&
                   SelfName == other.SelfName && SelfImage == other.SelfImage &&
                   ShowProfilePicture == other.ShowProfilePicture &&
                   EnableShowLocalStats == other.EnableShowLocalStats && IsSelfModerator == other.IsSelfModerator &&
                   ShouldShowModeratorIndicator == other.ShouldShowModeratorIndicator &&
                   IsSelfViewHidden == other.IsSelfViewHidden &&
                   OnlyParticipantCustomMessage == other.OnlyParticipantCustomMessage;
        }
        #endregion
    }
}
