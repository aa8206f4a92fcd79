/*
 * Settings and identity records that a media session is configured with; the classes marked
 * JsonObject serialize with camelCase member names. Each copyable class copies itself through a
 * copy constructor that DeepCopy wraps, and a null source leaves the new object with its initial
 * values instead of throwing. Strings, enums and other value members are assigned directly. Nested
 * reference members (a capture resolution, a rectangle) go through their own DeepCopy, and a null
 * one stays null. The list-like types copy item by item, and the feature set also converts to and
 * from one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The local participant of a meeting, as the media session announces it.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MeetingParticipant : ICopyable<MeetingParticipant>
    {
        /// <summary>
        /// Starts as an empty string rather than null, as do the other string members in this file.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        public string DisplayName { get; set; } = string.Empty;

        public MeetingParticipant()
        {
        }

        public MeetingParticipant(MeetingParticipant original)
        {
            // A null original gives a participant with an empty Id and DisplayName; every copy
            // constructor in this file has the same null guard.
            if (original == null)
            {
                return;
            }

            Id = original.Id;
            DisplayName = original.DisplayName;
        }

        /// <summary>
        /// Both members are strings, which are immutable, so assigning them in the copy constructor
        /// is enough to make the copy independent.
        /// </summary>
        public MeetingParticipant DeepCopy() => new MeetingParticipant(this);

        /// <summary>
        /// Gives, for example, "Id = p1, DisplayName = Guest" for Id "p1" and DisplayName "Guest".
        /// </summary>
        public override string ToString() => $"{nameof(Id)} = {Id}, {nameof(DisplayName)} = {DisplayName}";
    }

    /// <summary>
    /// Debugging switches of the media session.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaDebugSettings : ICopyable<MediaDebugSettings>
    {
        public bool EnableVideoDebugging { get; set; }

        public MediaDebugSettings()
        {
        }

        public MediaDebugSettings(MediaDebugSettings original)
        {
            if (original == null)
            {
                return;
            }

            // The only member, and it is a bool, so assigning it copies all the state.
            EnableVideoDebugging = original.EnableVideoDebugging;
        }

        public MediaDebugSettings DeepCopy() => new MediaDebugSettings(this);
    }

    /// <summary>
    /// Audio system settings of the media session.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioSystemSettings : ICopyable<AudioSystemSettings>
    {
        public bool EnableAudioDebugging { get; set; }

        public bool EnableAudioStateDumping { get; set; }

        /// <summary>
        /// An enum, so it is copied by plain assignment like the three bools.
        /// </summary>
        public AudioCaptureMode AudioCaptureMode { get; set; }

        public bool EnableDolbyNoiseReductionFeature { get; set; }

        public AudioSystemSettings()
        {
        }

        public AudioSystemSettings(AudioSystemSettings original)
        {
            if (original == null)
            {
                return;
            }

            // All four members are value types, so plain assignment makes an independent copy.
            EnableAudioDebugging = original.EnableAudioDebugging;
            EnableAudioStateDumping = original.EnableAudioStateDumping;
            AudioCaptureMode = original.AudioCaptureMode;
            EnableDolbyNoiseReductionFeature = original.EnableDolbyNoiseReductionFeature;
        }

        public AudioSystemSettings DeepCopy() => new AudioSystemSettings(this);
    }

    /// <summary>
    /// The echo cancelling and ducking setting of one audio conference.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioConferenceSetting : ICopyable<AudioConferenceSetting>
    {
        /// <summary>
        /// Kept as a string exactly as given; it is not parsed, and it starts empty.
        /// </summary>
        public string ConferenceGuid { get; set; } = string.Empty;

        public AudioConferenceDirection Direction { get; set; }

        public int Gain { get; set; }

        public AudioConferenceSetting()
        {
        }

        public AudioConferenceSetting(AudioConferenceSetting original)
        {
            if (original == null)
            {
                return;
            }

            ConferenceGuid = original.ConferenceGuid;
            Direction = original.Direction;
            Gain = original.Gain;
        }

        public AudioConferenceSetting DeepCopy() => new AudioConferenceSetting(this);
    }

    /// <summary>
    /// The settings of the audio conferences of a request.
    /// </summary>
    [Serializable]
    public sealed class AudioConferenceSettings : List<AudioConferenceSetting>, ICopyable<AudioConferenceSettings>
    {
        /// <summary>
        /// Always returns a new collection of copies; null input gives an empty one.
        /// </summary>
        public static AudioConferenceSettings FromEnumerableList(IEnumerable<AudioConferenceSetting> settings)
        {
            // The result is a new list even when the input is empty or null, so callers never
            // receive the caller's own list back.
            var result = new AudioConferenceSettings();
            if (settings != null)
            {
                // Each item is copied through its DeepCopy and input order is kept; a null item
                // stays null, so [a, null] becomes [copy of a, null].
                result.AddRange(settings.Select(item => item?.DeepCopy()));
            }

            return result;
        }

        public AudioConferenceSettings()
        {
        }

        public AudioConferenceSettings(AudioConferenceSettings original)
        {
            if (original == null)
            {
                return;
            }

            // Uses the same per-item copy as FromEnumerableList, so null entries are carried over
            // as null, and an empty original gives an empty copy.
            AddRange(original.Select(item => item?.DeepCopy()));
        }

        public AudioConferenceSettings DeepCopy() => new AudioConferenceSettings(this);
    }

    /// <summary>
    /// Camera capture settings of the media client.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoCaptureSettings : ICopyable<VideoCaptureSettings>
    {
        public VideoCaptureFrameworkType VideoCaptureFramework { get; set; }

        public VideoCaptureResolution VideoCaptureResolution { get; set; }

        public MirrorViewMode MirrorViewMode { get; set; }

        public bool IsHDCameraCaptureEnabled { get; set; }

        public VideoCaptureSettings()
        {
        }

        public VideoCaptureSettings(VideoCaptureSettings original)
        {
            if (original == null)
            {
                return;
            }

            VideoCaptureFramework = original.VideoCaptureFramework;
            // The resolution is a reference member, so it is copied through its own DeepCopy; a
            // null resolution stays null.
            VideoCaptureResolution = original.VideoCaptureResolution?.DeepCopy();
            MirrorViewMode = original.MirrorViewMode;
            IsHDCameraCaptureEnabled = original.IsHDCameraCaptureEnabled;
        }

        public VideoCaptureSettings DeepCopy() => new VideoCaptureSettings(this);
    }

    /// <summary>
    /// Screen capture settings of the media client.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ScreenCaptureSettings : ICopyable<ScreenCaptureSettings>
    {
        /// <summary>
        /// Starts empty and is copied by assignment; the path is not checked here.
        /// </summary>
        public string CapturerAppPath { get; set; } = string.Empty;

        public bool AvoidWindowFiltering { get; set; }

        public ScreenCaptureSettings()
        {
        }

        public ScreenCaptureSettings(ScreenCaptureSettings original)
        {
            if (original == null)
            {
                return;
            }

            // Both members are a string and a bool, so assignment is enough.
            CapturerAppPath = original.CapturerAppPath;
            AvoidWindowFiltering = original.AvoidWindowFiltering;
        }

        public ScreenCaptureSettings DeepCopy() => new ScreenCaptureSettings(this);
    }

    /// <summary>
    /// The media architecture a media session runs on.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaArchitectureSettings : ICopyable<MediaArchitectureSettings>
    {
        public MediaArchitectureType MediaArchitecture { get; set; }

        /// <summary>
        /// Version is kept as an opaque string; nothing in this class parses or compares it.
        /// </summary>
        public string Version { get; set; } = string.Empty;

        public bool EnableClientLayoutOrdering { get; set; }

        public bool IsXLMEnabled { get; set; }

        public MediaArchitectureSettings()
        {
        }

        public MediaArchitectureSettings(MediaArchitectureSettings original)
        {
            if (original == null)
            {
                return;
            }

            // Every member is an enum, a string or a bool, so plain assignment makes an
            // independent copy.
            MediaArchitecture = original.MediaArchitecture;
            Version = original.Version;
            EnableClientLayoutOrdering = original.EnableClientLayoutOrdering;
            IsXLMEnabled = original.IsXLMEnabled;
        }

        public MediaArchitectureSettings DeepCopy() => new MediaArchitectureSettings(this);
    }

    /// <summary>
    /// One overlay layer of a video composition: its kind, its place as fractions of the frame and its z-order.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class OverlayCompositionSettings : ICopyable<OverlayCompositionSettings>
    {
        public CompositionLayerType Type { get; set; }

        public float Xoffset { get; set; }

        public float Yoffset { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public int ZOrder { get; set; }

        public bool RemoveBackground { get; set; }

        public OverlayCompositionSettings()
        {
        }

        public OverlayCompositionSettings(OverlayCompositionSettings original)
        {
            if (original == null)
            {
                return;
            }

            // All seven members are value types, so assignment copies the whole layer.
            Type = original.Type;
            Xoffset = original.Xoffset;
            Yoffset = original.Yoffset;
            Width = original.Width;
            Height = original.Height;
            ZOrder = original.ZOrder;
            RemoveBackground = original.RemoveBackground;
        }

        public OverlayCompositionSettings DeepCopy() => new OverlayCompositionSettings(this);
    }

    /// <summary>
    /// The overlay layers of a video composition.
    /// </summary>
    [Serializable]
    public sealed class OverlayCompositionSettingsCollection : List<OverlayCompositionSettings>
    {
    }

    /// <summary>
    /// The screen area a content share covers.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ContentShareGeometry : ICopyable<ContentShareGeometry>
    {
        /// <summary>
        /// Has no initializer, so a new geometry has null Bounds until one is set.
        /// </summary>
        public GeometryRect Bounds { get; set; }

        public ContentShareGeometry()
        {
        }

        public ContentShareGeometry(ContentShareGeometry original)
        {
            if (original == null)
            {
                return;
            }

            // Copied through GeometryRect's DeepCopy; a null rectangle stays null.
            Bounds = original.Bounds?.DeepCopy();
        }

        public ContentShareGeometry DeepCopy() => new ContentShareGeometry(this);
    }

    /// <summary>
    /// The feature names enabled for a meeting or a user; the engine receives them as one comma-separated string.
    /// </summary>
    [Serializable]
    public sealed class FeatureCollection : HashSet<string>, ICopyable<FeatureCollection>
    {
        /// <summary>
        /// Always returns a new collection; null input gives an empty one, null and empty names are skipped.
        /// </summary>
        public static FeatureCollection FromEnumerableList(IEnumerable<string> features)
        {
            // The set uses the default string comparer, so names are case-sensitive and duplicates
            // collapse: ["a", "A", "a"] becomes {"a", "A"}.
            var result = new FeatureCollection();
            if (features != null)
            {
                // Null and empty names are filtered out before the union, so [null, "", "x"] gives
                // {"x"}.
                result.UnionWith(features.Where(feature => !string.IsNullOrEmpty(feature)));
            }

            return result;
        }

        /// <summary>
        /// Builds the collection from comma-separated names, e.g. "a,b".
        /// </summary>
        public static FeatureCollection FromCommaSeparatedList(string features) =>
            FromEnumerableList((features ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(feature => feature.Trim()));

        /// <summary>
        /// Copies by running this set back through FromEnumerableList, so a null or empty name
        /// added directly with Add is dropped from the copy.
        /// </summary>
        public FeatureCollection DeepCopy() => FromEnumerableList(this);

        /// <summary>
        /// Joins with commas and no spaces, in the set's enumeration order, which need not be
        /// insertion order. "a,b" read back with FromCommaSeparatedList gives the same set, unless
        /// a name holds a comma or outer spaces; " a , b,,a" also gives {"a", "b"}.
        /// </summary>
        public override string ToString() => string.Join(",", this);
    }

    /// <summary>
    /// The capture device a device content share sends.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class DeviceSharingSettings : ICopyable<DeviceSharingSettings>
    {
        /// <summary>
        /// Both device members start empty and are copied by assignment in the copy constructor.
        /// </summary>
        public string DeviceId { get; set; } = string.Empty;

        public string DeviceName { get; set; } = string.Empty;

        public DeviceSharingSettings()
        {
        }

        public DeviceSharingSettings(DeviceSharingSettings original)
        {
            if (original == null)
            {
                return;
            }

            DeviceId = original.DeviceId;
            DeviceName = original.DeviceName;
        }

        public DeviceSharingSettings DeepCopy() => new DeviceSharingSettings(this);
    }
}
