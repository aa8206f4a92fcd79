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
        public AudioConferenceRequest()
        {
        }

        public AudioConferenceRequest(AudioConferenceRequest original)
        {
            if (original == null)
            {
                return;
            }

        }

        public AudioConferenceRequest DeepCopy() => new AudioConferenceRequest(this);
    }

    /// <summary>
    /// AudioFilePlaybackSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioFilePlaybackSettings
    {
        public AudioFilePlaybackSettings()
        {
        }

        public AudioFilePlaybackSettings(AudioFilePlaybackSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public CollaborationTokenAcquisitionSettings()
        {
        }

        public CollaborationTokenAcquisitionSettings(CollaborationTokenAcquisitionSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public ContentShareSettings()
        {
        }

        public ContentShareSettings(ContentShareSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public DolbyNoiseReductionSettings()
        {
        }

        public DolbyNoiseReductionSettings(DolbyNoiseReductionSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public MediaClientInitializationSettings()
        {
        }

        public MediaClientInitializationSettings(MediaClientInitializationSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public string LogPath { get; set; } = string.Empty;

        public string LogPrefix { get; set; } = string.Empty;

        public MediaLogSettings()
        {
        }

        public MediaLogSettings(MediaLogSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public MediaSessionConnectSettings()
        {
        }

        public MediaSessionConnectSettings(MediaSessionConnectSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public PhotoCaptureSettings()
        {
        }

        public PhotoCaptureSettings(PhotoCaptureSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public SaveFileSettings()
        {
        }

        public SaveFileSettings(SaveFileSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public VideoCompositionSettings()
        {
        }

        public VideoCompositionSettings(VideoCompositionSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public VideoEffectsSettings()
        {
        }

        public VideoEffectsSettings(VideoEffectsSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public VideoFrameCacheSettings()
        {
        }

        public VideoFrameCacheSettings(VideoFrameCacheSettings original)
        {
            if (original == null)
            {
                return;
            }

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
        public VideoLightingEffectSettings()
        {
        }

        public VideoLightingEffectSettings(VideoLightingEffectSettings original)
        {
            if (original == null)
            {
                return;
            }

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

            HidDeviceManagerSettings = original.HidDeviceManagerSettings;
        }

        public MediaDeviceManagerSettings DeepCopy() => new MediaDeviceManagerSettings(this);
    }
}
