/*
 * Settings objects that a media client passes around and serializes with Json.NET, each written
 * out with camelCase property names and marked [Serializable]. Every class follows one pattern: a
 * parameterless constructor, sometimes a convenience constructor that turns null strings into
 * empty ones, a copy constructor, and a DeepCopy method that just calls that copy constructor.
 * Passing null to a copy constructor returns at once, so the new object keeps its defaults: empty
 * strings, false, zero and null nested objects. Inside a copy constructor, a nested settings
 * object is either rebuilt through its own DeepCopy or assigned directly. Which members get which
 * treatment differs from class to class.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// AudioConferenceRequest.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioConferenceRequest
    {
        /// <summary>
        /// Starts as an empty string rather than null, though the setter still accepts null.
        /// </summary>
        public string RequestId { get; set; } = string.Empty;

        /// <summary>
        /// Null until a caller assigns it; the copy constructor keeps a null here as null.
        /// </summary>
        public AudioConferenceSettings Settings { get; set; }

        public AudioConferenceRequest()
        {
        }

        /// <summary>
        /// A null original leaves RequestId empty and Settings null instead of throwing.
        /// </summary>
        public AudioConferenceRequest(AudioConferenceRequest original)
        {
            if (original == null)
            {
                return;
            }

            RequestId = original.RequestId;
            // The null-conditional call leaves Settings null when the original has none; otherwise
            // it stores the result of the nested object's own DeepCopy rather than the original's
            // reference.
            Settings = original.Settings?.DeepCopy();

        }

        /// <summary>
        /// Only the copy constructor decides what is copied, so a property added to this class must
        /// also be added there, or every copy will carry its default instead.
        /// </summary>
        public AudioConferenceRequest DeepCopy() => new AudioConferenceRequest(this);
    }

    /// <summary>
    /// AudioFilePlaybackSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioFilePlaybackSettings
    {
        /// <summary>
        /// Empty by default; nothing here checks that the path exists or is well formed.
        /// </summary>
        public string FilePath { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool Loop { get; set; }

        public AudioFilePlaybackSettings()
        {
        }

        /// <summary>
        /// Both members are a string and a bool, so assigning them is enough: .NET strings are
        /// immutable, and sharing one between copies cannot leak a change from one copy to the
        /// other.
        /// </summary>
        public AudioFilePlaybackSettings(AudioFilePlaybackSettings original)
        {
            if (original == null)
            {
                return;
            }

            FilePath = original.FilePath;
            Loop = original.Loop;

        }

        public AudioFilePlaybackSettings DeepCopy() => new AudioFilePlaybackSettings(this);
    }

    /// <summary>
    /// CollaborationTokenAcquisitionSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CollaborationTokenAcquisitionSettings
    {
        public string Context { get; set; } = string.Empty;

        public CollaborationTokenAcquisitionSettings()
        {
        }

        /// <summary>
        /// A null context is stored as an empty string, so new
        /// CollaborationTokenAcquisitionSettings(null).Context is "".
        /// </summary>
        public CollaborationTokenAcquisitionSettings(string context)
        {
            Context = context ?? string.Empty;
        }

        /// <summary>
        /// Copies the one Context value; a null original leaves Context empty.
        /// </summary>
        public CollaborationTokenAcquisitionSettings(CollaborationTokenAcquisitionSettings original)
        {
            if (original == null)
            {
                return;
            }

            Context = original.Context;

        }

        public CollaborationTokenAcquisitionSettings DeepCopy() => new CollaborationTokenAcquisitionSettings(this);
    }

    /// <summary>
    /// ContentShareSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ContentShareSettings
    {
        /// <summary>
        /// An enum; its default is whichever member has the value zero.
        /// </summary>
        public ContentShareType ShareType { get; set; }

        public string MonitorDeviceName { get; set; } = string.Empty;

        public string Context { get; set; } = string.Empty;

        public bool EnableAudioSharing { get; set; }

        /// <summary>
        /// The five nested members AudioShareSettings, SharingGeometry, AppSharing, WinSharing and
        /// DeviceSharing are rebuilt by DeepCopy in the copy constructor.
        /// </summary>
        public AudioContentShareSettings AudioShareSettings { get; set; }

        public ContentShareGeometry SharingGeometry { get; set; }

        public SharingBorderSettings SharingBorderSettings { get; set; }

        public ApplicationSharingSettings AppSharing { get; set; }

        public WindowSharingSettings WinSharing { get; set; }

        public DeviceSharingSettings DeviceSharing { get; set; }

        /// <summary>
        /// Typed as object, so the copy constructor cannot deep-copy it: a copy holds the same
        /// object reference as the original.
        /// </summary>
        public object UserData { get; set; }

        public ContentShareSettings()
        {
        }

        /// <summary>
        /// Copies the scalar members and the five nested members that have DeepCopy;
        /// SharingBorderSettings and UserData are assigned directly. A null original leaves every
        /// member at its default.
        /// </summary>
        public ContentShareSettings(ContentShareSettings original)
        {
            if (original == null)
            {
                return;
            }

            ShareType = original.ShareType;
            MonitorDeviceName = original.MonitorDeviceName;
            Context = original.Context;
            EnableAudioSharing = original.EnableAudioSharing;
            AudioShareSettings = original.AudioShareSettings?.DeepCopy();
            SharingGeometry = original.SharingGeometry?.DeepCopy();
            // Assigned without DeepCopy, unlike the nested members around it, so the copy gets
            // whatever plain assignment gives for that type.
            SharingBorderSettings = original.SharingBorderSettings;
            AppSharing = original.AppSharing?.DeepCopy();
            WinSharing = original.WinSharing?.DeepCopy();
            DeviceSharing = original.DeviceSharing?.DeepCopy();
            UserData = original.UserData;

        }

        public ContentShareSettings DeepCopy() => new ContentShareSettings(this);
    }

    /// <summary>
    /// CrashDumpSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CrashDumpSettings
    {
        public bool EnableCrashDumpGeneration { get; set; }

        public CrashDumpType CrashDumpType { get; set; }

        public string CrashDumpOutputPath { get; set; } = string.Empty;

        public CrashDumpSettings()
        {
        }

        /// <summary>
        /// The flag and the enum are taken as given; only the path is guarded, becoming empty when
        /// null.
        /// </summary>
        public CrashDumpSettings(bool enableCrashDumpGeneration, CrashDumpType crashDumpType, string crashDumpOutputPath)
        {
            EnableCrashDumpGeneration = enableCrashDumpGeneration;
            CrashDumpType = crashDumpType;
            CrashDumpOutputPath = crashDumpOutputPath ?? string.Empty;
        }

        /// <summary>
        /// Three plain values, copied one by one; a null original leaves generation off, the enum
        /// at its zero value and the path empty.
        /// </summary>
        public CrashDumpSettings(CrashDumpSettings original)
        {
            if (original == null)
            {
                return;
            }

            EnableCrashDumpGeneration = original.EnableCrashDumpGeneration;
            CrashDumpType = original.CrashDumpType;
            CrashDumpOutputPath = original.CrashDumpOutputPath;
        }

        public CrashDumpSettings DeepCopy() => new CrashDumpSettings(this);
    }

    /// <summary>
    /// CrashReporterSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CrashReporterSettings
    {
        public bool EnableCrashReporting { get; set; }

        public string CrashReporterAppPath { get; set; } = string.Empty;

        public string CrashReporterAppFileName { get; set; } = string.Empty;

        public string CrashReporterConfiguration { get; set; } = string.Empty;

        public CrashReporterSettings()
        {
        }

        /// <summary>
        /// Each of the three strings is guarded separately, so new CrashReporterSettings(true,
        /// null, null, null) has reporting on and three empty strings.
        /// </summary>
        public CrashReporterSettings(bool enableCrashReporting, string crashReporterAppPath, string crashReporterAppFileName, string crashReporterConfiguration)
        {
            EnableCrashReporting = enableCrashReporting;
            CrashReporterAppPath = crashReporterAppPath ?? string.Empty;
            CrashReporterAppFileName = crashReporterAppFileName ?? string.Empty;
            CrashReporterConfiguration = crashReporterConfiguration ?? string.Empty;
        }

        /// <summary>
        /// A null original leaves reporting off and all three strings empty.
        /// </summary>
        public CrashReporterSettings(CrashReporterSettings original)
        {
            if (original == null)
            {
                return;
            }

            EnableCrashReporting = original.EnableCrashReporting;
            CrashReporterAppPath = original.CrashReporterAppPath;
            CrashReporterAppFileName = original.CrashReporterAppFileName;
            CrashReporterConfiguration = original.CrashReporterConfiguration;
        }

        public CrashReporterSettings DeepCopy() => new CrashReporterSettings(this);
    }

    /// <summary>
    /// DolbyNoiseReductionSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class DolbyNoiseReductionSettings
    {
        public string DolbyNoiseReductionModelPath { get; set; } = string.Empty;

        public string DolbyNoiseReductionBinaryPath { get; set; } = string.Empty;

        public DolbyNoiseReductionSettings()
        {
        }

        /// <summary>
        /// The noise reduction model and binary are found in the given folder.
        /// </summary>
        public DolbyNoiseReductionSettings(string path)
        {
            // One argument fills both paths with the same value, and null turns both into empty
            // strings.
            DolbyNoiseReductionModelPath = path ?? string.Empty;
            DolbyNoiseReductionBinaryPath = path ?? string.Empty;
        }

        /// <summary>
        /// Copies the two paths separately, so a copy keeps them different if they were set to
        /// different values after construction.
        /// </summary>
        public DolbyNoiseReductionSettings(DolbyNoiseReductionSettings original)
        {
            if (original == null)
            {
                return;
            }

            DolbyNoiseReductionModelPath = original.DolbyNoiseReductionModelPath;
            DolbyNoiseReductionBinaryPath = original.DolbyNoiseReductionBinaryPath;

        }

        public DolbyNoiseReductionSettings DeepCopy() => new DolbyNoiseReductionSettings(this);
    }

    /// <summary>
    /// MediaClientInitializationSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaClientInitializationSettings
    {
        /// <summary>
        /// The copy constructor assigns this member directly; the other four members are rebuilt by
        /// their own DeepCopy.
        /// </summary>
        public VideoRenderSettings VideoRenderSettings { get; set; }

        public VideoCaptureSettings VideoCaptureSettings { get; set; }

        public ScreenCaptureSettings ScreenCaptureSettings { get; set; }

        public VideoFrameCacheSettings VideoFrameCacheSettings { get; set; }

        public MediaDeviceManagerSettings MediaDeviceManagerSettings { get; set; }

        public MediaClientInitializationSettings()
        {
        }

        /// <summary>
        /// A null original leaves all five nested settings null.
        /// </summary>
        public MediaClientInitializationSettings(MediaClientInitializationSettings original)
        {
            if (original == null)
            {
                return;
            }

            VideoRenderSettings = original.VideoRenderSettings;
            VideoCaptureSettings = original.VideoCaptureSettings?.DeepCopy();
            ScreenCaptureSettings = original.ScreenCaptureSettings?.DeepCopy();
            VideoFrameCacheSettings = original.VideoFrameCacheSettings?.DeepCopy();
            // Goes through MediaDeviceManagerSettings.DeepCopy, which is defined at the end of
            // this file.
            MediaDeviceManagerSettings = original.MediaDeviceManagerSettings?.DeepCopy();

        }

        public MediaClientInitializationSettings DeepCopy() => new MediaClientInitializationSettings(this);
    }

    /// <summary>
    /// MediaConfigFileSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaConfigFileSettings
    {
        public string ConfigPath { get; set; } = string.Empty;

        public string ConfigFileName { get; set; } = string.Empty;

        public MediaConfigFileSettings()
        {
        }

        /// <summary>
        /// Both arguments are guarded, and null becomes an empty string for each.
        /// </summary>
        public MediaConfigFileSettings(string configPath, string configFileName)
        {
            ConfigPath = configPath ?? string.Empty;
            ConfigFileName = configFileName ?? string.Empty;
        }

        /// <summary>
        /// A null original leaves path and file name empty.
        /// </summary>
        public MediaConfigFileSettings(MediaConfigFileSettings original)
        {
            if (original == null)
            {
                return;
            }

            ConfigPath = original.ConfigPath;
            ConfigFileName = original.ConfigFileName;
        }

        public MediaConfigFileSettings DeepCopy() => new MediaConfigFileSettings(this);
    }

    /// <summary>
    /// MediaLogSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaLogSettings
    {
        public bool EnableLogging { get; set; }

        public string LogPath { get; set; } = string.Empty;

        public string LogPrefix { get; set; } = string.Empty;

        public MediaLogSettings()
        {
        }

        /// <summary>
        /// The flag is taken as given; a null path or prefix is stored as an empty string.
        /// </summary>
        public MediaLogSettings(bool enableLogging, string logPath, string logPrefix)
        {
            EnableLogging = enableLogging;
            LogPath = logPath ?? string.Empty;
            LogPrefix = logPrefix ?? string.Empty;
        }

        /// <summary>
        /// A null original leaves logging off and both strings empty.
        /// </summary>
        public MediaLogSettings(MediaLogSettings original)
        {
            if (original == null)
            {
                return;
            }

            EnableLogging = original.EnableLogging;

            LogPath = original.LogPath;
            LogPrefix = original.LogPrefix;
        }

        public MediaLogSettings DeepCopy() => new MediaLogSettings(this);
    }

    /// <summary>
    /// MediaSessionConnectSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionConnectSettings
    {
        /// <summary>
        /// The four identifier strings MeetingId, MeetingGuid, MeetingUri and SipIpAddress start
        /// empty; every other member starts null or at its default.
        /// </summary>
        public string MeetingId { get; set; } = string.Empty;

        public string MeetingGuid { get; set; } = string.Empty;

        public string MeetingUri { get; set; } = string.Empty;

        public string SipIpAddress { get; set; } = string.Empty;

        public TurnServerSettings TurnServerSettings { get; set; }

        public MeetingParticipant MeetingParticipant { get; set; }

        public FeatureCollection MeetingFeatures { get; set; }

        public FeatureCollection UserFeatures { get; set; }

        public MeetingCapabilities MeetingCapabilities { get; set; }

        public MediaArchitectureSettings MediaArchitectureSettings { get; set; }

        public MediaFlowState MediaFlowState { get; set; }

        public MediaAttributes MediaAttributes { get; set; }

        public MediaDegradationSettings MediaDegradationSettings { get; set; }

        public MediaDebugSettings MediaDebugSettings { get; set; }

        public DCPSettings DCPSettings { get; set; }

        public AudioSystemSettings AudioSystemSettings { get; set; }

        public VideoStreamLayoutSettings VideoStreamLayoutSettings { get; set; }

        public VideoFrameCacheFilterSettings VideoFrameCacheFilterSettings { get; set; }

        public MediaSessionConnectSettings()
        {
        }

        /// <summary>
        /// Of the fourteen members that are not strings, seven are rebuilt through DeepCopy:
        /// TurnServerSettings, MeetingParticipant, MeetingCapabilities, MediaArchitectureSettings,
        /// MediaDegradationSettings, MediaDebugSettings and AudioSystemSettings. The other seven
        /// are assigned directly: both feature collections, MediaFlowState, MediaAttributes,
        /// DCPSettings, VideoStreamLayoutSettings and VideoFrameCacheFilterSettings.
        /// </summary>
        public MediaSessionConnectSettings(MediaSessionConnectSettings original)
        {
            if (original == null)
            {
                return;
            }

            MeetingId = original.MeetingId;
            MeetingGuid = original.MeetingGuid;
            MeetingUri = original.MeetingUri;
            SipIpAddress = original.SipIpAddress;
            TurnServerSettings = original.TurnServerSettings?.DeepCopy();
            MeetingParticipant = original.MeetingParticipant?.DeepCopy();
            // MeetingFeatures and UserFeatures are assigned without DeepCopy, so a copy gets the
            // same FeatureCollection references as the original.
            MeetingFeatures = original.MeetingFeatures;
            UserFeatures = original.UserFeatures;
            MeetingCapabilities = original.MeetingCapabilities?.DeepCopy();
            MediaArchitectureSettings = original.MediaArchitectureSettings?.DeepCopy();
            MediaFlowState = original.MediaFlowState;
            MediaAttributes = original.MediaAttributes;
            MediaDegradationSettings = original.MediaDegradationSettings?.DeepCopy();
            MediaDebugSettings = original.MediaDebugSettings?.DeepCopy();
            DCPSettings = original.DCPSettings;
            AudioSystemSettings = original.AudioSystemSettings?.DeepCopy();
            VideoStreamLayoutSettings = original.VideoStreamLayoutSettings;
            VideoFrameCacheFilterSettings = original.VideoFrameCacheFilterSettings;

        }

        public MediaSessionConnectSettings DeepCopy() => new MediaSessionConnectSettings(this);
    }

    /// <summary>
    /// PhotoCaptureSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class PhotoCaptureSettings
    {
        public string ImageFormat { get; set; } = string.Empty;

        /// <summary>
        /// Unsigned, so neither dimension can be negative; both start at zero until set.
        /// </summary>
        public uint Height { get; set; }

        public uint Width { get; set; }

        public PhotoCaptureSettings()
        {
        }

        /// <summary>
        /// Copies the format string and both dimensions; a null original leaves the format empty
        /// and both sizes zero.
        /// </summary>
        public PhotoCaptureSettings(PhotoCaptureSettings original)
        {
            if (original == null)
            {
                return;
            }

            ImageFormat = original.ImageFormat;
            Height = original.Height;
            Width = original.Width;

        }

        public PhotoCaptureSettings DeepCopy() => new PhotoCaptureSettings(this);
    }

    /// <summary>
    /// SaveFileSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class SaveFileSettings
    {
        public string FullPath { get; set; } = string.Empty;

        public string DirectoryName { get; set; } = string.Empty;

        public string FileName { get; set; } = string.Empty;

        public SaveFileSettings()
        {
        }

        /// <summary>
        /// Sets only FullPath; DirectoryName and FileName stay empty and are not derived from the
        /// path here.
        /// </summary>
        public SaveFileSettings(string fullPath)
        {
            FullPath = fullPath ?? string.Empty;
        }

        /// <summary>
        /// Copies all three strings as they stand, with no check that they agree with one another.
        /// </summary>
        public SaveFileSettings(SaveFileSettings original)
        {
            if (original == null)
            {
                return;
            }

            FullPath = original.FullPath;
            DirectoryName = original.DirectoryName;
            FileName = original.FileName;

        }

        public SaveFileSettings DeepCopy() => new SaveFileSettings(this);
    }

    /// <summary>
    /// VideoCompositionSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoCompositionSettings
    {
        public CompositionLayerType BaseCompositionLayerType { get; set; }

        public OverlayCompositionSettingsCollection OverlayCompositionConfigs { get; set; }

        public VideoCompositionSettings()
        {
        }

        public VideoCompositionSettings(VideoCompositionSettings original)
        {
            if (original == null)
            {
                return;
            }

            BaseCompositionLayerType = original.BaseCompositionLayerType;
            // The overlay collection is assigned directly, so a copy holds the same
            // OverlayCompositionConfigs reference as the original.
            OverlayCompositionConfigs = original.OverlayCompositionConfigs;

        }

        public VideoCompositionSettings DeepCopy() => new VideoCompositionSettings(this);
    }

    /// <summary>
    /// VideoEffectsSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoEffectsSettings
    {
        public string LibraryPath { get; set; } = string.Empty;

        public VideoEffectLibrary Library { get; set; }

        public bool AutoEnabled { get; set; }

        /// <summary>
        /// All three values are stored as given.
        /// </summary>
        public VideoEffectsSettings(string libraryPath, VideoEffectLibrary library, bool autoEnabled)
        {
            LibraryPath = libraryPath;
            Library = library;
            AutoEnabled = autoEnabled;
        }

        public VideoEffectsSettings()
        {
        }

        /// <summary>
        /// A null original leaves LibraryPath empty, Library at its zero value and AutoEnabled
        /// false.
        /// </summary>
        public VideoEffectsSettings(VideoEffectsSettings original)
        {
            if (original == null)
            {
                return;
            }

            LibraryPath = original.LibraryPath;
            Library = original.Library;
            AutoEnabled = original.AutoEnabled;

        }

        public VideoEffectsSettings DeepCopy() => new VideoEffectsSettings(this);
    }

    /// <summary>
    /// VideoFrameCacheSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoFrameCacheSettings
    {
        /// <summary>
        /// A plain int with no range check, starting at zero.
        /// </summary>
        public int MaxFrameCacheDuration { get; set; }

        public VideoFrameCacheFilterSettings FilterSettings { get; set; }

        public VideoFrameCacheSettings()
        {
        }

        public VideoFrameCacheSettings(VideoFrameCacheSettings original)
        {
            if (original == null)
            {
                return;
            }

            MaxFrameCacheDuration = original.MaxFrameCacheDuration;
            // FilterSettings is assigned directly rather than through a DeepCopy.
            FilterSettings = original.FilterSettings;

        }

        public VideoFrameCacheSettings DeepCopy() => new VideoFrameCacheSettings(this);
    }

    /// <summary>
    /// VideoLightingEffectSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoLightingEffectSettings
    {
        public int Strength { get; set; }

        /// <summary>
        /// The value is stored unchanged; no range is enforced on it here.
        /// </summary>
        public VideoLightingEffectSettings(int strength)
        {
            Strength = strength;
        }

        public VideoLightingEffectSettings()
        {
        }

        /// <summary>
        /// A null original leaves Strength at zero.
        /// </summary>
        public VideoLightingEffectSettings(VideoLightingEffectSettings original)
        {
            if (original == null)
            {
                return;
            }

            Strength = original.Strength;

        }

        public VideoLightingEffectSettings DeepCopy() => new VideoLightingEffectSettings(this);
    }

    /// <summary>
    /// HidDeviceManagerSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class HidDeviceManagerSettings
    {
        public bool EnableHid { get; set; }

        public HidDeviceManagerSettings()
        {
        }

        /// <summary>
        /// A null original leaves EnableHid false.
        /// </summary>
        public HidDeviceManagerSettings(HidDeviceManagerSettings original)
        {
            if (original == null)
            {
                return;
            }

            EnableHid = original.EnableHid;
        }

        public HidDeviceManagerSettings DeepCopy() => new HidDeviceManagerSettings(this);
    }

    /// <summary>
    /// MediaDeviceManagerSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaDeviceManagerSettings
    {
        /// <summary>
        /// The one member is a HidDeviceManagerSettings, the class just above, and it is null until
        /// assigned.
        /// </summary>
        public HidDeviceManagerSettings HidDeviceManagerSettings { get; set; }

        public MediaDeviceManagerSettings()
        {
        }

        public MediaDeviceManagerSettings(MediaDeviceManagerSettings original)
        {
            if (original == null)
            {
                return;
            }

            // Assigned directly, so a copy refers to the same HidDeviceManagerSettings instance as
            // the original, and setting EnableHid through either object is seen through both.
            HidDeviceManagerSettings = original.HidDeviceManagerSettings;
        }

        public MediaDeviceManagerSettings DeepCopy() => new MediaDeviceManagerSettings(this);
    }
}
