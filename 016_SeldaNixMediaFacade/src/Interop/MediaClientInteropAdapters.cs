/*
 * Converts the media client's managed DTOs to the interop layer's types and back, one extension
 * overload per pair: ToInteropType flattens a model object and ToModelType rebuilds one from
 * interop data. Composite settings call the converters of their members, so one top-level call
 * such as MediaSessionConnectSettings.ToInteropType walks the whole settings tree. Enums cross
 * either as their names or as ints. Variable-length lists cross as a fixed-length array plus a
 * count, and null strings mostly become empty strings. Most forward converters turn a null model
 * into a default interop instance, while the single-object ToModelType converters read their
 * argument without a null check.
 */
using System;
using System.IO;
using SeldaNix.MediaClient;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Extensions;
using Newtonsoft.Json;
using AudioDeviceStats = SeldaNix.MediaClient.DTOs.AudioDeviceStats;
using PropertyObject = SeldaNix.MediaClient.DTOs.PropertyObject;
using VariantObject = SeldaNix.MediaClient.DTOs.VariantObject;
using VideoCaptureResolution = SeldaNix.MediaClient.DTOs.VideoCaptureResolution;

namespace SeldaNix.MediaFacade.Interop
{
    /// <summary>
    /// Holds only static extension methods and keeps no fields, so no state is shared between calls
    /// and the converters can be called in any order.
    /// </summary>
    internal static class MediaClientInteropAdapters
    {
        /// <summary>
        /// A null model yields a default interop instance rather than null, so parent converters
        /// such as the client settings one can pass members through without checking them. The
        /// platform enum crosses as its name, which ToModelType parses back.
        /// </summary>
        public static MediaClientInteropTypes.MediaPlatformSettings ToInteropType(this MediaClient.DTOs.MediaPlatformSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.MediaPlatformSettings() : new MediaClientInteropTypes.MediaPlatformSettings
            {
                MediaPlatformType = obj.MediaPlatformType.ToString(),
                UserAgent = obj.UserAgent ?? string.Empty,
                AppVersion = obj.AppVersion ?? string.Empty
            };
        }

        /// <summary>
        /// The interop object is read directly, so callers must not pass null here.
        /// </summary>
        public static MediaClient.DTOs.MediaPlatformSettings ToModelType(this MediaClientInteropTypes.MediaPlatformSettings obj)
        {
            // Enum.TryParse with this overload is case-sensitive and accepts a member name or a
            // numeric string. Null or empty text fails it. There is no fallback to a default here,
            // unlike the render and capture modes, so a missing platform type throws
            // InvalidDataException.
            if (!Enum.TryParse(obj.MediaPlatformType, out MediaPlatformType platformType))
            {
                throw new InvalidDataException("Invalid media platform type returned by interop layer!");
            }
            return new MediaClient.DTOs.MediaPlatformSettings()
            {
                MediaPlatformType = platformType, UserAgent = obj.UserAgent ?? string.Empty, AppVersion = obj.AppVersion ?? string.Empty
            };
        }

        /// <summary>
        /// Both path parts are copied with nulls replaced by empty strings. A null settings object
        /// gives a default interop instance.
        /// </summary>
        public static MediaClientInteropTypes.MediaConfigFileSettings ToInteropType(this MediaClient.DTOs.MediaConfigFileSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.MediaConfigFileSettings() : new MediaClientInteropTypes.MediaConfigFileSettings
            {
                ConfigPath = obj.ConfigPath ?? string.Empty, ConfigFileName = obj.ConfigFileName ?? string.Empty
            };
        }

        /// <summary>
        /// Mirrors the forward conversion, so a null path on either side reaches the other side as
        /// an empty string.
        /// </summary>
        public static MediaClient.DTOs.MediaConfigFileSettings ToModelType(this MediaClientInteropTypes.MediaConfigFileSettings obj)
        {
            return new MediaClient.DTOs.MediaConfigFileSettings()
            {
                ConfigPath = obj.ConfigPath ?? string.Empty, ConfigFileName = obj.ConfigFileName ?? string.Empty
            };
        }

        public static MediaClientInteropTypes.MediaConfigSettings ToInteropType(this MediaClient.DTOs.MediaConfigSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.MediaConfigSettings() : new MediaClientInteropTypes.MediaConfigSettings
            {
                OverrideConfigXml = obj.OverrideConfigXml ?? string.Empty
            };
        }

        /// <summary>
        /// Only the override XML text crosses; it is copied as-is apart from null becoming empty.
        /// </summary>
        public static MediaClient.DTOs.MediaConfigSettings ToModelType(this MediaClientInteropTypes.MediaConfigSettings obj)
        {
            return new MediaClient.DTOs.MediaConfigSettings()
            {
                OverrideConfigXml = obj.OverrideConfigXml ?? string.Empty
            };
        }

        /// <summary>
        /// The logging flag is copied unchanged, and a null path or prefix becomes an empty string
        /// so the interop side always receives text.
        /// </summary>
        public static MediaClientInteropTypes.MediaLogSettings ToInteropType(this MediaClient.DTOs.MediaLogSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.MediaLogSettings() : new MediaClientInteropTypes.MediaLogSettings
            {
                EnableLogging = obj.EnableLogging,
                LogPath = obj.LogPath ?? string.Empty,
                LogPrefix = obj.LogPrefix ?? string.Empty
            };
        }

        /// <summary>
        /// Rebuilds log settings field by field; the interop object must not be null because its
        /// members are read directly.
        /// </summary>
        public static MediaClient.DTOs.MediaLogSettings ToModelType(this MediaClientInteropTypes.MediaLogSettings obj)
        {
            return new MediaClient.DTOs.MediaLogSettings()
            {
                EnableLogging = obj.EnableLogging,
                LogPath = obj.LogPath ?? string.Empty,
                LogPrefix = obj.LogPrefix ?? string.Empty
            };
        }

        /// <summary>
        /// CrashDumpType crosses as its enum name. A value that names no member turns into its
        /// digits under ToString, and Enum.TryParse in ToModelType still accepts those digits.
        /// </summary>
        public static MediaClientInteropTypes.CrashDumpSettings ToInteropType(this MediaClient.DTOs.CrashDumpSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.CrashDumpSettings() : new MediaClientInteropTypes.CrashDumpSettings
            {
                EnableCrashDumpGeneration = obj.EnableCrashDumpGeneration,
                CrashDumpType = obj.CrashDumpType.ToString(),
                CrashDumpOutputPath = obj.CrashDumpOutputPath ?? string.Empty
            };
        }

        /// <summary>
        /// Reads the interop object without a null check; the dump type is the only field that can
        /// make the conversion fail.
        /// </summary>
        public static MediaClient.DTOs.CrashDumpSettings ToModelType(this MediaClientInteropTypes.CrashDumpSettings obj)
        {
            // A null or empty dump type is treated as bad interop data and throws; it does not
            // fall back to a default.
            if (!Enum.TryParse(obj.CrashDumpType, out CrashDumpType crashDumpType))
            {
                throw new InvalidDataException("Invalid crash dump type returned by interop layer!");
            }
            return new MediaClient.DTOs.CrashDumpSettings()
            {
                EnableCrashDumpGeneration = obj.EnableCrashDumpGeneration,
                CrashDumpType = crashDumpType,
                CrashDumpOutputPath = obj.CrashDumpOutputPath ?? string.Empty
            };
        }

        /// <summary>
        /// All three reporter strings are null-coalesced to empty, and the enable flag is copied
        /// unchanged.
        /// </summary>
        public static MediaClientInteropTypes.CrashReporterSettings ToInteropType(this MediaClient.DTOs.CrashReporterSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.CrashReporterSettings() : new MediaClientInteropTypes.CrashReporterSettings
            {
                EnableCrashReporting = obj.EnableCrashReporting,
                CrashReporterAppPath = obj.CrashReporterAppPath ?? string.Empty,
                CrashReporterAppFileName = obj.CrashReporterAppFileName ?? string.Empty,
                CrashReporterConfiguration = obj.CrashReporterConfiguration ?? string.Empty
            };
        }

        /// <summary>
        /// Reverse of the reporter conversion with the same empty-string substitution.
        /// </summary>
        public static MediaClient.DTOs.CrashReporterSettings ToModelType(this MediaClientInteropTypes.CrashReporterSettings obj)
        {
            return new MediaClient.DTOs.CrashReporterSettings()
            {
                EnableCrashReporting = obj.EnableCrashReporting,
                CrashReporterAppPath = obj.CrashReporterAppPath ?? string.Empty,
                CrashReporterAppFileName = obj.CrashReporterAppFileName ?? string.Empty,
                CrashReporterConfiguration = obj.CrashReporterConfiguration ?? string.Empty
            };
        }

        /// <summary>
        /// The nested dump and reporter settings go through their own overloads, each of which
        /// returns a default interop instance when the model member is null.
        /// </summary>
        public static MediaClientInteropTypes.CrashHandlerSettings ToInteropType(this MediaClient.DTOs.CrashHandlerSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.CrashHandlerSettings() : new MediaClientInteropTypes.CrashHandlerSettings
            {
                EnableExceptionHandling = obj.EnableExceptionHandling, CrashDumpSettings = obj.CrashDumpSettings.ToInteropType(), CrashReporterSettings = obj.CrashReporterSettings.ToInteropType()
            };
        }

        /// <summary>
        /// The nested converters run in order, dump settings first; an unparsable dump type throws
        /// before the reporter settings are read.
        /// </summary>
        public static MediaClient.DTOs.CrashHandlerSettings ToModelType(this MediaClientInteropTypes.CrashHandlerSettings obj)
        {
            return new MediaClient.DTOs.CrashHandlerSettings()
            {
                EnableExceptionHandling = obj.EnableExceptionHandling, CrashDumpSettings = obj.CrashDumpSettings.ToModelType(), CrashReporterSettings = obj.CrashReporterSettings.ToModelType()
            };
        }

        /// <summary>
        /// Top of the client settings tree. Each of the five members goes through its own overload,
        /// so a null member arrives as a default interop object rather than null.
        /// </summary>
        public static MediaClientInteropTypes.MediaClientSettings ToInteropType(this MediaClient.DTOs.MediaClientSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.MediaClientSettings() : new MediaClientInteropTypes.MediaClientSettings
            {
                MediaPlatformSettings = obj.MediaPlatformSettings.ToInteropType(),
                MediaConfigFileSettings = obj.MediaConfigFileSettings.ToInteropType(),
                MediaLogSettings = obj.MediaLogSettings.ToInteropType(),
                CrashHandlerSettings = obj.CrashHandlerSettings.ToInteropType(),
                DolbyNoiseReductionSettings = obj.DolbyNoiseReductionSettings.ToInteropType()
            };
        }

        /// <summary>
        /// An InvalidDataException from a nested parse, such as the platform type or crash dump
        /// type, propagates from here, and no partial result is returned.
        /// </summary>
        public static MediaClient.DTOs.MediaClientSettings ToModelType(this MediaClientInteropTypes.MediaClientSettings obj)
        {
            return new MediaClient.DTOs.MediaClientSettings()
            {
                MediaPlatformSettings = obj.MediaPlatformSettings.ToModelType(),
                MediaConfigFileSettings = obj.MediaConfigFileSettings.ToModelType(),
                MediaLogSettings = obj.MediaLogSettings.ToModelType(),
                CrashHandlerSettings = obj.CrashHandlerSettings.ToModelType(),
                DolbyNoiseReductionSettings = obj.DolbyNoiseReductionSettings.ToModelType()
            };
        }

        /// <summary>
        /// Copies width and height one to one; there is no null branch for this pair.
        /// </summary>
        public static MediaClientInteropTypes.VideoFrameSize ToInteropType(this MediaClient.DTOs.VideoFrameSize obj)
        {
            return new MediaClientInteropTypes.VideoFrameSize
            {
                Width = obj.Width, Height = obj.Height
            };
        }

        public static MediaClient.DTOs.VideoFrameSize ToModelType(this MediaClientInteropTypes.VideoFrameSize obj)
        {
            return new MediaClient.DTOs.VideoFrameSize
            {
                Width = obj.Width, Height = obj.Height
            };
        }

        /// <summary>
        /// FrameRate is copied with the dimensions, and no range check is applied in either
        /// direction.
        /// </summary>
        public static MediaClientInteropTypes.VideoCaptureResolution ToInteropType(this MediaClient.DTOs.VideoCaptureResolution obj)
        {
            return obj == null ? new MediaClientInteropTypes.VideoCaptureResolution() : new MediaClientInteropTypes.VideoCaptureResolution
            {
                Width = obj.Width, Height = obj.Height, FrameRate = obj.FrameRate
            };
        }

        /// <summary>
        /// Plain field copy; the interop resolution is read without a null check.
        /// </summary>
        public static MediaClient.DTOs.VideoCaptureResolution ToModelType(this MediaClientInteropTypes.VideoCaptureResolution obj)
        {
            return new MediaClient.DTOs.VideoCaptureResolution
            {
                Width    = obj.Width,
                Height   = obj.Height,
                FrameRate = obj.FrameRate
            };
        }

        /// <summary>
        /// DeliverFrameMode crosses as its underlying int, while CreateMode and DeviceMode cross as
        /// enum names. ToModelType therefore decodes the two kinds differently.
        /// </summary>
        public static MediaClientInteropTypes.VideoRenderSettings ToInteropType(this MediaClient.DTOs.VideoRenderSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.VideoRenderSettings() : new MediaClientInteropTypes.VideoRenderSettings
            {
                DeliverFrameMode = (int)obj.DeliverFrameMode, CreateMode = obj.CreateMode.ToString(), DeviceMode = obj.DeviceMode.ToString()
            };
        }

        /// <summary>
        /// Each mode string is decoded on its own before the result is built, so the first bad
        /// string throws and stops the conversion.
        /// </summary>
        public static MediaClient.DTOs.VideoRenderSettings ToModelType(this MediaClientInteropTypes.VideoRenderSettings obj)
        {
            // Starts from Default, so a null or empty CreateMode means "not specified" and keeps
            // Default. Because && short-circuits, TryParse is only called for non-empty text.
            // Example: "" yields RenderCreateMode.Default, while a name that matches no member
            // throws InvalidDataException.
            RenderCreateMode createMode = RenderCreateMode.Default;
            if (string.IsNullOrEmpty(obj.CreateMode) == false && Enum.TryParse(obj.CreateMode, out createMode) == false)
            {
                throw new InvalidDataException("Invalid render create mode type returned by interop layer!");
            }

            // Same rule for the device mode: empty text keeps Default and only unparsable
            // non-empty text throws.
            RenderDeviceMode deviceMode = RenderDeviceMode.Default;
            if (string.IsNullOrEmpty(obj.DeviceMode) == false && Enum.TryParse(obj.DeviceMode, out deviceMode) == false)
            {
                throw new InvalidDataException("Invalid render device mode type returned by interop layer!");
            }

            // The DeliverFrameMode int is cast back with no check, so a number that names no
            // member becomes an unnamed enum value.
            return new MediaClient.DTOs.VideoRenderSettings
            {
                CreateMode = createMode, DeviceMode = deviceMode, DeliverFrameMode = (DeliverFrameMode)obj.DeliverFrameMode
            };
        }

        /// <summary>
        /// The framework and mirror mode cross as enum names, the nested resolution goes through
        /// its own overload, and the HD flag is copied unchanged.
        /// </summary>
        public static MediaClientInteropTypes.VideoCaptureSettings ToInteropType(this MediaClient.DTOs.VideoCaptureSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.VideoCaptureSettings() : new MediaClientInteropTypes.VideoCaptureSettings
            {
                VideoCaptureFramework = obj.VideoCaptureFramework.ToString(),
                VideoCaptureResolution = obj.VideoCaptureResolution.ToInteropType(),
                MirrorViewMode = obj.MirrorViewMode.ToString(),
                IsHDCameraCaptureEnabled = obj.IsHDCameraCaptureEnabled
            };
        }

        /// <summary>
        /// Decodes both enum strings before touching the nested resolution, which is then converted
        /// without a null check.
        /// </summary>
        public static MediaClient.DTOs.VideoCaptureSettings ToModelType(this MediaClientInteropTypes.VideoCaptureSettings obj)
        {
            // Same empty-means-Default rule as the render modes: null or empty text leaves
            // VideoCaptureFrameworkType.Default, and only non-empty text that fails Enum.TryParse
            // throws.
            VideoCaptureFrameworkType captureFramework = VideoCaptureFrameworkType.Default;
            if (string.IsNullOrEmpty(obj.VideoCaptureFramework) == false &&
                Enum.TryParse(obj.VideoCaptureFramework, out captureFramework) == false)
            {
                throw new InvalidDataException("Invalid video capture framework type returned by interop layer!");
            }

            // The mirror mode follows the same rule and falls back to MirrorViewMode.Default when
            // no text was sent.
            MirrorViewMode mirrorViewMode = MirrorViewMode.Default;
            if (string.IsNullOrEmpty(obj.MirrorViewMode) == false && Enum.TryParse(obj.MirrorViewMode, out mirrorViewMode) == false)
            {
                throw new InvalidDataException("Invalid mirror view mode type returned by interop layer!");
            }

            // The resolution converter is called here, so its precondition (a non-null interop
            // resolution) also applies to this method.
            return new MediaClient.DTOs.VideoCaptureSettings
            {
                VideoCaptureFramework = captureFramework, VideoCaptureResolution = obj.VideoCaptureResolution.ToModelType(), MirrorViewMode = mirrorViewMode, IsHDCameraCaptureEnabled = obj.IsHDCameraCaptureEnabled
            };
        }

        /// <summary>
        /// The capturer path is null-coalesced to empty, and the window-filtering flag is copied
        /// unchanged.
        /// </summary>
        public static MediaClientInteropTypes.ScreenCaptureSettings ToInteropType(this MediaClient.DTOs.ScreenCaptureSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.ScreenCaptureSettings() : new MediaClientInteropTypes.ScreenCaptureSettings
            {
                CapturerAppPath = obj.CapturerAppPath ?? string.Empty, AvoidWindowFiltering = obj.AvoidWindowFiltering
            };
        }

        public static MediaClient.DTOs.ScreenCaptureSettings ToModelType(this MediaClientInteropTypes.ScreenCaptureSettings obj)
        {
            return new MediaClient.DTOs.ScreenCaptureSettings
            {
                CapturerAppPath = obj.CapturerAppPath ?? string.Empty, AvoidWindowFiltering = obj.AvoidWindowFiltering
            };
        }

        /// <summary>
        /// Groups four sub-settings, each converted by its own overload. The frame cache settings
        /// in turn carry their own filter settings.
        /// </summary>
        public static MediaClientInteropTypes.MediaClientInitializationSettings ToInteropType(this MediaClient.DTOs.MediaClientInitializationSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.MediaClientInitializationSettings() : new MediaClientInteropTypes.MediaClientInitializationSettings
            {
                VideoRenderSettings = obj.VideoRenderSettings.ToInteropType(),
                VideoCaptureSettings = obj.VideoCaptureSettings.ToInteropType(),
                ScreenCaptureSettings = obj.ScreenCaptureSettings.ToInteropType(),
                VideoFrameCacheSettings = obj.VideoFrameCacheSettings.ToInteropType()
            };
        }

        /// <summary>
        /// Rebuilding the render and capture settings can throw InvalidDataException on unparsable
        /// mode strings, which fails the whole initialization conversion.
        /// </summary>
        public static MediaClient.DTOs.MediaClientInitializationSettings ToModelType(this MediaClientInteropTypes.MediaClientInitializationSettings obj)
        {
            return new MediaClient.DTOs.MediaClientInitializationSettings
            {
                VideoRenderSettings = obj.VideoRenderSettings.ToModelType(),
                VideoCaptureSettings = obj.VideoCaptureSettings.ToModelType(),
                ScreenCaptureSettings = obj.ScreenCaptureSettings.ToModelType(),
                VideoFrameCacheSettings = obj.VideoFrameCacheSettings.ToModelType()
            };
        }

        /// <summary>
        /// The file path is null-coalesced and the loop flag copied unchanged; there is no path
        /// validation here.
        /// </summary>
        public static MediaClientInteropTypes.AudioFilePlaybackSettings ToInteropType(this MediaClient.DTOs.AudioFilePlaybackSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.AudioFilePlaybackSettings() : new MediaClientInteropTypes.AudioFilePlaybackSettings()
            {
                FilePath = obj.FilePath ?? string.Empty,
                Loop = obj.Loop
            };
        }

        public static MediaClient.DTOs.AudioFilePlaybackSettings ToModelType(this MediaClientInteropTypes.AudioFilePlaybackSettings obj)
        {
            return new MediaClient.DTOs.AudioFilePlaybackSettings()
            {
                FilePath = obj.FilePath ?? string.Empty,
                Loop = obj.Loop
            };
        }

        /// <summary>
        /// Flattens three device slots (AudioOut, AudioIn, VideoIn) into six flat id and name
        /// fields. Only a null selection gets the default branch, so each slot must be non-null
        /// whenever the selection is.
        /// </summary>
        public static MediaClientInteropTypes.MediaDeviceSelection ToInteropType(this MediaClient.DTOs.MediaDeviceSelection obj)
        {
            if (obj == null)
            {
                return new MediaClientInteropTypes.MediaDeviceSelection();
            }

            return new MediaClientInteropTypes.MediaDeviceSelection
            {
                SpeakerId = obj.AudioOut.DeviceId.DeepCopy(),
                SpeakerName = obj.AudioOut.DeviceName.DeepCopy(),
                MicrophoneId = obj.AudioIn.DeviceId.DeepCopy(),
                MicrophoneName = obj.AudioIn.DeviceName.DeepCopy(),
                CameraId = obj.VideoIn.DeviceId.DeepCopy(),
                CameraName = obj.VideoIn.DeviceName.DeepCopy(),
            };
        }

        /// <summary>
        /// Every string field, the password included, is copied with null replaced by empty. Port,
        /// priority and bandwidth are copied unchanged.
        /// </summary>
        public static MediaClientInteropTypes.TurnServer ToInteropType(this TurnServer obj)
        {
            return obj == null ? new MediaClientInteropTypes.TurnServer() : new MediaClientInteropTypes.TurnServer
            {
                Protocol = obj.Protocol ?? string.Empty,
                Address = obj.Address ?? string.Empty,
                Port = obj.Port,
                Username = obj.Username ?? string.Empty,
                Password = obj.Password ?? string.Empty,
                Hostname = obj.Hostname ?? string.Empty,
                Priority = obj.Priority,
                Bandwidth = obj.Bandwidth
            };
        }

        /// <summary>
        /// Reverse of the single-server conversion, using the same null-to-empty rule for the
        /// strings.
        /// </summary>
        public static TurnServer ToModelType(this MediaClientInteropTypes.TurnServer obj)
        {
            return new TurnServer
            {
                Protocol = obj.Protocol ?? string.Empty,
                Address = obj.Address ?? string.Empty,
                Port = obj.Port,
                Username = obj.Username ?? string.Empty,
                Password = obj.Password ?? string.Empty,
                Hostname = obj.Hostname ?? string.Empty,
                Priority = obj.Priority,
                Bandwidth = obj.Bandwidth
            };
        }

        /// <summary>
        /// Packs the model's server list into a fixed-length array of MaxTurnServerArraySize slots
        /// plus a count field, the same packing used by the other interop lists in this class.
        /// </summary>
        public static MediaClientInteropTypes.TurnServerSettings ToInteropType(this TurnServerSettings obj)
        {
            if (obj == null)
            {
                return new MediaClientInteropTypes.TurnServerSettings();
            }

            // Using one constant for both the array length and the loop cap keeps the write index
            // from ever reaching past the end of the array.
            const int TurnServerElements = MediaClientInteropTypes.TurnServerSettings.MaxTurnServerArraySize;
            var dto = new MediaClientInteropTypes.TurnServerSettings
            {
                ForceTurn = obj.ForceTurn, TurnServers = new MediaClientInteropTypes.TurnServer[TurnServerElements]
            };

            // A null or empty list leaves every slot at its default value.
            if (obj.TurnServers != null && obj.TurnServers.Count > 0)
            {
                var turnServers = obj.TurnServers;
                var i = 0;

                foreach (var entry in turnServers)
                {
                    // Null entries are skipped without using a slot, so written servers stay
                    // packed at the front. Example: the list [A, null, B] writes A to slot 0 and B
                    // to slot 1.
                    if (entry == null)
                    {
                        continue;
                    }

                    dto.TurnServers[i++] = entry.ToInteropType();

                    // Stops as soon as the last slot has been written; any further servers in the
                    // list are dropped without an error.
                    if (i == TurnServerElements)
                    {
                        break;
                    }

                    dto.TurnServerCount++;
                }
            }
            else
            {
                dto.TurnServerCount = 0;
            }

            return dto;
        }

        /// <summary>
        /// Id and display name are the only participant fields that cross, each null-coalesced to
        /// empty.
        /// </summary>
        public static MediaClientInteropTypes.MeetingParticipant ToInteropType(this MeetingParticipant obj)
        {
            return obj == null ? new MediaClientInteropTypes.MeetingParticipant() : new MediaClientInteropTypes.MeetingParticipant
            {
                Id = obj.Id ?? string.Empty, DisplayName = obj.DisplayName ?? string.Empty
            };
        }

        public static MeetingParticipant ToModelType(this MediaClientInteropTypes.MeetingParticipant obj)
        {
            return new MeetingParticipant
            {
                Id = obj.Id ?? string.Empty, DisplayName = obj.DisplayName ?? string.Empty
            };
        }

        /// <summary>
        /// Only the remote desktop control flag crosses; it is copied unchanged in both directions.
        /// </summary>
        public static MediaClientInteropTypes.MeetingCapabilities ToInteropType(this MeetingCapabilities obj)
        {
            return obj == null ? new MediaClientInteropTypes.MeetingCapabilities() : new MediaClientInteropTypes.MeetingCapabilities
            {
                EnableRemoteDesktopControl = obj.EnableRemoteDesktopControl
            };
        }

        public static MeetingCapabilities ToModelType(this MediaClientInteropTypes.MeetingCapabilities obj)
        {
            return new MeetingCapabilities
            {
                EnableRemoteDesktopControl = obj.EnableRemoteDesktopControl
            };
        }

        /// <summary>
        /// The architecture crosses as its enum name. The version string is null-coalesced, and the
        /// two flags are copied as they are.
        /// </summary>
        public static MediaClientInteropTypes.MediaArchitectureSettings ToInteropType(this MediaClient.DTOs.MediaArchitectureSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.MediaArchitectureSettings() : new MediaClientInteropTypes.MediaArchitectureSettings
            {
                MediaArchitecture = obj.MediaArchitecture.ToString(),
                Version = obj.Version ?? string.Empty,
                EnableClientLayoutOrdering = obj.EnableClientLayoutOrdering,
                IsXLMEnabled = obj.IsXLMEnabled
            };
        }

        /// <summary>
        /// Reads the interop object without a null check and throws only when the architecture text
        /// cannot be parsed.
        /// </summary>
        public static MediaClient.DTOs.MediaArchitectureSettings ToModelType(this MediaClientInteropTypes.MediaArchitectureSettings obj)
        {
            MediaArchitectureType architectureType;
            // No empty-text fallback here: anything Enum.TryParse rejects, including null, throws
            // InvalidDataException.
            if (!Enum.TryParse(obj.MediaArchitecture, out architectureType))
            {
                throw new InvalidDataException("Invalid media architecture type returned by interop layer!");
            }
            return new MediaClient.DTOs.MediaArchitectureSettings
            {
                MediaArchitecture = architectureType,
                Version = obj.Version ?? string.Empty,
                EnableClientLayoutOrdering = obj.EnableClientLayoutOrdering,
                IsXLMEnabled = obj.IsXLMEnabled
            };
        }

        /// <summary>
        /// AudioCaptureMode crosses as its underlying int, and the three flags are copied
        /// unchanged.
        /// </summary>
        public static MediaClientInteropTypes.AudioSystemSettings ToInteropType(this AudioSystemSettings obj)
        {
            return obj == null ?  new MediaClientInteropTypes.AudioSystemSettings() : new MediaClientInteropTypes.AudioSystemSettings
            {
                EnableAudioDebugging = obj.EnableAudioDebugging,
                EnableAudioStateDumping = obj.EnableAudioStateDumping,
                AudioCaptureMode = (int)obj.AudioCaptureMode,
                EnableDolbyNoiseReductionFeature = obj.EnableDolbyNoiseReductionFeature
            };
        }

        /// <summary>
        /// The int is cast back to AudioCaptureMode with no range check, so a number outside the
        /// enum survives as an unnamed value.
        /// </summary>
        public static AudioSystemSettings ToModelType(this MediaClientInteropTypes.AudioSystemSettings obj)
        {
            return new AudioSystemSettings
            {
                EnableAudioDebugging = obj.EnableAudioDebugging,
                EnableAudioStateDumping = obj.EnableAudioStateDumping,
                AudioCaptureMode = (AudioCaptureMode)obj.AudioCaptureMode,
                EnableDolbyNoiseReductionFeature = obj.EnableDolbyNoiseReductionFeature
            };
        }

        /// <summary>
        /// Copies the six mute and enable flags one to one; a null state gives a default interop
        /// instance.
        /// </summary>
        public static MediaClientInteropTypes.MediaFlowState ToInteropType(this MediaFlowState mediaFlowState)
        {
            return mediaFlowState == null ? new MediaClientInteropTypes.MediaFlowState() : new MediaClientInteropTypes.MediaFlowState
            {
                OutgoingAudioMuted = mediaFlowState.OutgoingAudioMuted,
                OutgoingVideoMuted = mediaFlowState.OutgoingVideoMuted,
                RemoteAudioEnabled = mediaFlowState.RemoteAudioEnabled,
                RemoteVideoEnabled = mediaFlowState.RemoteVideoEnabled,
                ContentStreamEnabled = mediaFlowState.ContentStreamEnabled,
                AuxiliaryAudioSendEnabled = mediaFlowState.AuxiliaryAudioSendEnabled
            };
        }

        public static MediaFlowState ToModelType(this MediaClientInteropTypes.MediaFlowState mediaFlowState)
        {
            return new MediaFlowState
            {
                OutgoingAudioMuted = mediaFlowState.OutgoingAudioMuted,
                OutgoingVideoMuted = mediaFlowState.OutgoingVideoMuted,
                RemoteAudioEnabled = mediaFlowState.RemoteAudioEnabled,
                RemoteVideoEnabled = mediaFlowState.RemoteVideoEnabled,
                ContentStreamEnabled = mediaFlowState.ContentStreamEnabled,
                AuxiliaryAudioSendEnabled = mediaFlowState.AuxiliaryAudioSendEnabled
            };
        }

        /// <summary>
        /// The override XML travels as text, while the session attribute collection is serialized
        /// to a JSON string with Json.NET, so the interop layer receives a single string for it.
        /// </summary>
        public static MediaClientInteropTypes.MediaAttributes ToInteropType(this MediaAttributes obj)
        {
            if (obj == null)
            {
                return new MediaClientInteropTypes.MediaAttributes();
            }

            // The XML override is set before serialization is tried, so it is delivered even if
            // the JSON step fails.
            var interopType = new MediaClientInteropTypes.MediaAttributes
            {
                OverrideConfigXml = obj.OverrideConfigXml ?? string.Empty
            };

            // Any serialization exception is swallowed and sends an empty string, which
            // ToModelType reads back as an empty collection. A null collection serializes to the
            // text "null", which ToModelType also turns into an empty collection.
            try
            {
                interopType.MediaSessionAttributesJSON = JsonConvert.SerializeObject(obj.MediaSessionAttributes);
            }
            catch
            {
                interopType.MediaSessionAttributesJSON = string.Empty;
            }
            
            return interopType;
        }

        /// <summary>
        /// Builds the result in two steps so that the finally block below can fill in the
        /// collection whatever the JSON held.
        /// </summary>
        public static MediaAttributes ToModelType(this MediaClientInteropTypes.MediaAttributes obj)
        {
            var retVal = new MediaAttributes
            {
                OverrideConfigXml = obj.OverrideConfigXml ?? string.Empty,
            };

            try
            {
                // Blank or whitespace text is never parsed. The literal JSON null parses to a null
                // collection. The finally block covers both cases.
                if (!string.IsNullOrWhiteSpace(obj.MediaSessionAttributesJSON))
                {
                    retVal.MediaSessionAttributes = JsonConvert.DeserializeObject<MediaSessionAttributeCollection>(obj.MediaSessionAttributesJSON);
                }
            }
            finally
            {
                // Ensures the collection is non-null on every normal return. A malformed JSON
                // string still makes DeserializeObject throw; this block runs, but the exception
                // propagates and nothing is returned.
                if (retVal.MediaSessionAttributes == null)
                {
                    retVal.MediaSessionAttributes = new MediaSessionAttributeCollection();
                }
            }

            return retVal;
        }

        /// <summary>
        /// The seven degradation indicators are plain flags and are copied one to one.
        /// </summary>
        public static MediaClientInteropTypes.MediaDegradationSettings ToInteropType(this MediaDegradationSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.MediaDegradationSettings() : new MediaClientInteropTypes.MediaDegradationSettings
            {
                LocalEchoProbable = obj.LocalEchoProbable,
                SpeakingWhileMuted = obj.SpeakingWhileMuted,
                ChoppyRxClientAudio = obj.ChoppyRxClientAudio,
                ChoppyTxClientAudio = obj.ChoppyTxClientAudio,
                ExcessiveSystemCpuLoad = obj.ExcessiveSystemCpuLoad,
                VideoInboundBandwidthIsInsufficient = obj.VideoInboundBandwidthIsInsufficient,
                VideoOutboundBandwidthIsInsufficient = obj.VideoOutboundBandwidthIsInsufficient
            };
        }

        public static MediaDegradationSettings ToModelType(this MediaClientInteropTypes.MediaDegradationSettings obj)
        {
            return new MediaDegradationSettings
            {
                LocalEchoProbable = obj.LocalEchoProbable,
                SpeakingWhileMuted = obj.SpeakingWhileMuted,
                ChoppyRxClientAudio = obj.ChoppyRxClientAudio,
                ChoppyTxClientAudio = obj.ChoppyTxClientAudio,
                ExcessiveSystemCpuLoad = obj.ExcessiveSystemCpuLoad,
                VideoInboundBandwidthIsInsufficient = obj.VideoInboundBandwidthIsInsufficient,
                VideoOutboundBandwidthIsInsufficient = obj.VideoOutboundBandwidthIsInsufficient
            };
        }

        /// <summary>
        /// The model type is MediaDebugSettings while the interop type is MediaDebugOptions; only
        /// the video debugging flag crosses.
        /// </summary>
        public static MediaClientInteropTypes.MediaDebugOptions ToInteropType(this MediaDebugSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.MediaDebugOptions() : new MediaClientInteropTypes.MediaDebugOptions
            {
                EnableVideoDebugging = obj.EnableVideoDebugging
            };
        }

        public static MediaDebugSettings ToModelType(this MediaClientInteropTypes.MediaDebugOptions obj)
        {
            return new MediaDebugSettings
            {
                EnableVideoDebugging = obj.EnableVideoDebugging
            };
        }

        /// <summary>
        /// The four fields are copied as they are, without the empty-string substitution used by
        /// most converters here. A null settings object gives a default interop instance.
        /// </summary>
        public static MediaClientInteropTypes.DCPSettings ToInteropType(this DCPSettings settings)
        {
            return settings == null ? new MediaClientInteropTypes.DCPSettings() : new MediaClientInteropTypes.DCPSettings
            {
                CallGuid = settings.CallGuid, IpAddress = settings.IpAddress, SerialNumber = settings.SerialNumber, SipPort = settings.SipPort
            };
        }

        /// <summary>
        /// Only the local playback flag crosses, in both directions.
        /// </summary>
        public static MediaClientInteropTypes.AudioContentShareSettings ToInteropType(this AudioContentShareSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.AudioContentShareSettings() : new MediaClientInteropTypes.AudioContentShareSettings
            {
                EnableLocalAudioPlayback = obj.EnableLocalAudioPlayback
            };
        }

        public static AudioContentShareSettings ToModelType(this MediaClientInteropTypes.AudioContentShareSettings obj)
        {
            return new AudioContentShareSettings
            {
                EnableLocalAudioPlayback = obj.EnableLocalAudioPlayback
            };
        }

        /// <summary>
        /// Flattens everything sent when joining a media session. Strings pass through the Safe
        /// extension, the two feature collections cross as their ToString text, and each nested
        /// settings object goes through its own overload, each of which handles a null member.
        /// </summary>
        public static MediaClientInteropTypes.MediaSessionConnectSettings ToInteropType(this MediaSessionConnectSettings settings)
        {
            if (settings == null)
            {
                return new MediaClientInteropTypes.MediaSessionConnectSettings();
            }

            // When MeetingFeatures or UserFeatures is null, the ?. chain short-circuits as a
            // whole, so neither ToString nor Safe is called and the interop field receives null.
            var result = new MediaClientInteropTypes.MediaSessionConnectSettings
            {
                MeetingId = settings.MeetingId.Safe(),
                MeetingGuid = settings.MeetingGuid.Safe(),
                MeetingUri = settings.MeetingUri.Safe(),
                SipIpAddress = settings.SipIpAddress.Safe(),
                TurnServerSettings = settings.TurnServerSettings.ToInteropType(),
                MeetingParticipant = settings.MeetingParticipant.ToInteropType(),
                MeetingFeatures = settings.MeetingFeatures?.ToString().Safe(),
                UserFeatures = settings.UserFeatures?.ToString().Safe(),
                MeetingCapabilities = settings.MeetingCapabilities.ToInteropType(),
                MediaArchitectureSettings = settings.MediaArchitectureSettings.ToInteropType(),
                MediaFlowState = settings.MediaFlowState.ToInteropType(),
                MediaAttributes = settings.MediaAttributes.ToInteropType(),
                MediaDegradationSettings = settings.MediaDegradationSettings.ToInteropType(),
                MediaDebugSettings = settings.MediaDebugSettings.ToInteropType(),
                DCPSettings = settings.DCPSettings.ToInteropType(),
                VideoFrameCacheFilterSettings = settings.VideoFrameCacheFilterSettings.ToInteropType(),
                AudioSystemSettings = settings.AudioSystemSettings.ToInteropType()
            };

            // Whether layout settings are present decides who owns the video layout. Supplied
            // settings mark the client as the authority and are sent along. Without them the
            // server is the authority and the interop layout fields keep their defaults.
            if (settings.VideoStreamLayoutSettings != null)
            {
                result.VideoStreamLayoutAuthority = (int)VideoStreamLayoutAuthority.Client;
                result.VideoStreamLayoutSettings = settings.VideoStreamLayoutSettings.ToInteropType();
            }
            else
            {
                result.VideoStreamLayoutAuthority = (int)VideoStreamLayoutAuthority.Server;
            }

            return result;
        }

        /// <summary>
        /// Copies the four edges one to one; this overload has no null branch.
        /// </summary>
        internal static MediaClientInteropTypes.GeometryRect ToInteropType(this GeometryRect rect)
        {
            return new MediaClientInteropTypes.GeometryRect
            {
                Left = rect.Left, Top = rect.Top, Right = rect.Right, Bottom = rect.Bottom
            };
        }

        /// <summary>
        /// Only the bounds rectangle crosses; a null geometry gives a default interop instance.
        /// </summary>
        internal static MediaClientInteropTypes.ContentShareGeometry ToInteropType(this ContentShareGeometry geometry)
        {
            return geometry == null ? new MediaClientInteropTypes.ContentShareGeometry() : new MediaClientInteropTypes.ContentShareGeometry
            {
                Bounds = geometry.Bounds.ToInteropType()
            };
        }

        /// <summary>
        /// Combines a share type with optional per-kind sub-objects. A null sub-object leaves its
        /// interop fields at their defaults, so only the fields of the sub-objects that are set get
        /// filled.
        /// </summary>
        internal static MediaClientInteropTypes.ContentShareSettings ToInteropType(this ContentShareSettings settings)
        {
            if (settings == null)
            {
                return new MediaClientInteropTypes.ContentShareSettings();
            }

            // A missing SharingBorderSettings turns into "no border" with empty texts through the
            // ?. and ?? pairs. The share type crosses as an int.
            var result = new MediaClientInteropTypes.ContentShareSettings()
            {
                ShowSharingBorder = settings.SharingBorderSettings?.ShowSharingBorder ?? false,
                ContentShareType = (int)settings.ShareType,
                SharingBorderTitleText = settings.SharingBorderSettings?.SharingBorderTitleText ?? string.Empty,
                SharingBorderStopText = settings.SharingBorderSettings?.SharingBorderStopText ?? string.Empty,
                MonitorDeviceName = settings.MonitorDeviceName,
                SharingBorderStopRdcText = settings.SharingBorderSettings?.SharingBorderStopRdcText ?? string.Empty,
                EnableAudioSharing = settings.EnableAudioSharing,
                Context = settings.Context,
            };

            // Audio share settings are only converted when present; otherwise the interop field
            // keeps its default.
            if (settings.AudioShareSettings != null)
            {
                result.AudioShareSettings = settings.AudioShareSettings.ToInteropType();
            }

            if (settings.SharingGeometry != null)
            {
                result.SharingGeometry = settings.SharingGeometry.ToInteropType();
            }

            // Application sharing fills the app id and name; the name is null-coalesced, the id is
            // copied as it is.
            if (settings.AppSharing != null)
            {
                result.AppId = settings.AppSharing.AppId;
                result.ApplicationName = settings.AppSharing.ApplicationName ?? string.Empty;
            }

            // Window sharing fills the handle, the title (null-coalesced) and the flag that leaves
            // the title bar out of the capture.
            if (settings.WinSharing != null)
            {
                result.WindowHandle = settings.WinSharing.WindowHandle;
                result.WindowTitle = settings.WinSharing.WindowTitle ?? string.Empty;
                result.ExcludeTitleBarFromCapture = settings.WinSharing.ExcludeTitleBarFromCapture;
            }

            // Device sharing fills the device id and the null-coalesced device name.
            if (settings.DeviceSharing != null)
            {
                result.DeviceId = settings.DeviceSharing.DeviceId;
                result.DeviceName = settings.DeviceSharing.DeviceName ?? string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Only the context string crosses, with null replaced by empty.
        /// </summary>
        internal static MediaClientInteropTypes.CollaborationTokenAcquisitionSettings ToInteropType(this CollaborationTokenAcquisitionSettings settings)
        {
            return settings == null ? new MediaClientInteropTypes.CollaborationTokenAcquisitionSettings() : new MediaClientInteropTypes.CollaborationTokenAcquisitionSettings
            {
                Context = settings.Context ?? string.Empty
            };
        }

        /// <summary>
        /// The request guid is null-coalesced, and the clipboard access value is copied unchanged.
        /// </summary>
        internal static MediaClientInteropTypes.RdcRequestSettings ToInteropType(this MediaClient.DTOs.Rdc.RdcRequestSettings settings)
        {
            if (settings == null)
            {
                return new MediaClientInteropTypes.RdcRequestSettings();
            }

            return new MediaClientInteropTypes.RdcRequestSettings
            {
                Guid = settings.Guid ?? string.Empty,
                ClipboardAccess = settings.ClipboardAccess,
            };
        }

        /// <summary>
        /// Status and ClipboardStatus cross as their underlying ints, and both URLs are
        /// null-coalesced to empty.
        /// </summary>
        internal static MediaClientInteropTypes.RdcGrantSettings ToInteropType(this MediaClient.DTOs.Rdc.RdcGrantSettings settings)
        {
            if (settings == null)
            {
                return new MediaClientInteropTypes.RdcGrantSettings();
            }

            return new MediaClientInteropTypes.RdcGrantSettings
            {
                Guid = settings.Guid ?? string.Empty,
                Status = (int)settings.Status,
                ClipboardStatus = (int)settings.ClipboardStatus,
                DownloadUrl = settings.DownloadUrl ?? string.Empty,
                UploadUrl = settings.UploadUrl ?? string.Empty
            };
        }

        /// <summary>
        /// Maps each named stream type to the interop enum's number explicitly, so the two enums
        /// need not share numeric values. Any other value, such as Unknown, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int ToInteropType(this MediaStreamType streamType)
        {
            switch (streamType)
            {
                case MediaStreamType.Camera: return (int)MediaClientInteropTypes.MediaStreamType.Camera;
                case MediaStreamType.ScreenShare: return (int)MediaClientInteropTypes.MediaStreamType.ScreenShare;
                case MediaStreamType.ProprietaryApp: return (int)MediaClientInteropTypes.MediaStreamType.ProprietaryApp;
                case MediaStreamType.AudioFilePlayback: return (int)MediaClientInteropTypes.MediaStreamType.AudioFilePlayback;
                case MediaStreamType.RemoteDesktopControl: return (int)MediaClientInteropTypes.MediaStreamType.RemoteDesktopControl;
                case MediaStreamType.ClosedCaption: return (int)MediaClientInteropTypes.MediaStreamType.ClosedCaption;
                default: throw new ArgumentOutOfRangeException(nameof(streamType));
            }
        }

        /// <summary>
        /// This is not an extension method: it takes the raw int and is called through the class
        /// name. Unlike the forward direction it never throws; a number that matches no listed
        /// interop member returns Unknown.
        /// </summary>
        public static MediaStreamType ToModelType(int streamType)
        {
            switch (streamType)
            {
                case (int)MediaClientInteropTypes.MediaStreamType.Camera: return MediaStreamType.Camera;
                case (int)MediaClientInteropTypes.MediaStreamType.ScreenShare: return MediaStreamType.ScreenShare;
                case (int)MediaClientInteropTypes.MediaStreamType.ProprietaryApp: return MediaStreamType.ProprietaryApp;
                case (int)MediaClientInteropTypes.MediaStreamType.AudioFilePlayback: return MediaStreamType.AudioFilePlayback;
                case (int)MediaClientInteropTypes.MediaStreamType.RemoteDesktopControl: return MediaStreamType.RemoteDesktopControl;
                case (int)MediaClientInteropTypes.MediaStreamType.ClosedCaption: return MediaStreamType.ClosedCaption;
                default: return MediaStreamType.Unknown;
            }
        }

        /// <summary>
        /// Sends the variant kind as an int plus the one payload field that belongs to that kind.
        /// The other payload fields keep their defaults.
        /// </summary>
        public static MediaClientInteropTypes.VariantObject ToInteropType(this VariantObject value)
        {
            if (value == null)
            {
                return new MediaClientInteropTypes.VariantObject();
            }

            // VarType is always set, even for kinds the switch below does not handle, so such a
            // variant crosses with its kind but no payload.
            var obj = new MediaClientInteropTypes.VariantObject
            {
                VarType = (int) value.VariantType
            };

            switch (value.VariantType)
            {
                // Exactly one branch runs per kind, so a boolean variant never carries stale
                // integer or string data.
                case VariantObjectType.Boolean:
                {
                    obj.BooleanValue = value.BooleanValue;
                    break;
                }

                case VariantObjectType.Integer:
                {
                    obj.IntegerValue = value.IntegerValue;
                    break;
                }

                // String and Color share the string payload, so a colour crosses as text; null
                // text becomes empty.
                case VariantObjectType.String:
                case VariantObjectType.Color:
                {
                    obj.StringValue = value.StringValue ?? string.Empty;
                    break;
                }
            }

            return obj;
        }

        /// <summary>
        /// The key is copied as it is, and the value goes through the variant converter, which
        /// turns a null value into a default interop variant.
        /// </summary>
        public static MediaClientInteropTypes.PropertyObject ToInteropType(this PropertyObject value)
        {
            return value == null ? new MediaClientInteropTypes.PropertyObject() : new MediaClientInteropTypes.PropertyObject
            {
                Key = value.Key, Value = value.Value.ToInteropType()
            };
        }

        /// <summary>
        /// Flattens the nested speaker and microphone volumes into flat fields. Each ...Set flag
        /// records whether that volume object existed, because a missing volume also produces the
        /// -1 level.
        /// </summary>
        public static MediaClientInteropTypes.AudioDeviceStats ToInteropType(this AudioDeviceStats value)
        {
            if (value == null)
            {
                return new MediaClientInteropTypes.AudioDeviceStats();
            }

            // Levels become whole percentages with -1 as the fallback, and a missing volume also
            // reports not muted. Example: a speaker master volume of 0.75 gives SpeakerVolumeLevel
            // 75; a null Speaker gives -1, false and SpeakerMasterVolumeSet false.
            return new MediaClientInteropTypes.AudioDeviceStats
            {
                SpeakerMasterVolumeSet = (value.Speaker?.MasterVolume != null),
                SpeakerSessionVolumeSet = (value.Speaker?.SessionVolume != null),
                MicrophoneMasterVolumeSet = (value.Microphone?.MasterVolume != null),

                SpeakerMuted = value.Speaker?.MasterVolume?.IsMuted ?? false,
                SpeakerVolumeLevel = ConvertDecimalToPercentage(value.Speaker?.MasterVolume?.Volume, -1),

                SpeakerSessionVolumeMuted = value.Speaker?.SessionVolume?.IsMuted ?? false,
                SpeakerSessionVolumeLevel = ConvertDecimalToPercentage(value.Speaker?.SessionVolume?.Volume, -1),

                MicrophoneMuted = value.Microphone?.MasterVolume?.IsMuted ?? false,
                MicrophoneVolumeLevel = ConvertDecimalToPercentage(value.Microphone?.MasterVolume?.Volume, -1)
            };
        }

        /// <summary>
        /// Rebuilds both devices with both volume slots always present. A negative level becomes
        /// -1f, and any other level is divided by 100. Example: 75 becomes 0.75f and -1 becomes
        /// -1f.
        /// </summary>
        public static AudioDeviceStats ToModelType(this MediaClientInteropTypes.AudioDeviceStats value)
        {
            return new AudioDeviceStats
            {
                Speaker = new AudioDeviceVolume
                {
                    MasterVolume = new AudioVolume
                    {
                        IsMuted = value.SpeakerMuted,
                        Volume = value.SpeakerVolumeLevel < 0 ? -1f : value.SpeakerVolumeLevel / 100f,
                    },
                    
                    SessionVolume = new AudioVolume
                    {
                        IsMuted = value.SpeakerSessionVolumeMuted,
                        Volume = value.SpeakerSessionVolumeLevel < 0 ? -1f : value.SpeakerSessionVolumeLevel / 100f,
                    },
                },

                Microphone = new AudioDeviceVolume
                {
                    MasterVolume = new AudioVolume
                    {
                        IsMuted = value.MicrophoneMuted,
                        Volume = value.MicrophoneVolumeLevel < 0 ? -1f : value.MicrophoneVolumeLevel / 100f,
                    },
                    
                    SessionVolume = new AudioVolume
                    {
                        IsMuted = false, // Capture side does not support session volume
                        Volume = -1f,
                    },
                },
            };;
        }

        /// <summary>
        /// Dispatches on the exact runtime type with == rather than "is", so only those exact
        /// classes match the mouse and keyboard branches. Mouse and keyboard objects become RDC
        /// input events through RdcSendEventHelpers, and every other object is handled as a
        /// clipboard object.
        /// </summary>
        internal static MediaClientInteropTypes.ClientRdcEventInterop Convert(MediaClient.DTOs.Rdc.CollaborationObject collaborationObject)
        {
            // A null input returns default(ClientRdcEventInterop), the same value a mouse event
            // with an unlisted event type produces.
            if (collaborationObject == null)
            {
                return default(MediaClientInteropTypes.ClientRdcEventInterop);
            }

            // The type is read once and compared against each branch in turn: mouse, then
            // keyboard, then the clipboard fallback.
            var type = collaborationObject.GetType();

            if (type == typeof(MediaClient.DTOs.Rdc.MouseCollaborationObject))
            {
                var mouseEvent = (MediaClient.DTOs.Rdc.MouseCollaborationObject)collaborationObject;
                var clientEvent = default(MediaClientInteropTypes.ClientRdcEventInterop);
                
                // Button masks and key codes are narrowed to ushort for the helpers. Move carries
                // only the position, and scroll adds both wheel deltas instead of buttons. An
                // event type not listed leaves clientEvent at its default.
                switch (mouseEvent.EventType)
                {
                    case MediaClient.DTOs.CollaborationEventType.MouseDown:
                        clientEvent = RdcSendEventHelpers.CreateMouseKeyDown((ushort)mouseEvent.PressedMouseButtons, mouseEvent.PosX, mouseEvent.PosY);
                        break;

                    case MediaClient.DTOs.CollaborationEventType.MouseUp:
                        clientEvent = RdcSendEventHelpers.CreateMouseKeyUp((ushort)mouseEvent.PressedMouseButtons, mouseEvent.PosX, mouseEvent.PosY);
                        break;

                    case MediaClient.DTOs.CollaborationEventType.MouseDoubleClick:
                        clientEvent = RdcSendEventHelpers.CreateMouseDoubleClick((ushort)mouseEvent.PressedMouseButtons, mouseEvent.PosX, mouseEvent.PosY);
                        break;

                    case MediaClient.DTOs.CollaborationEventType.MouseMove:
                        clientEvent = RdcSendEventHelpers.CreateMouseMove(mouseEvent.PosX, mouseEvent.PosY);
                        break;

                    case MediaClient.DTOs.CollaborationEventType.MouseDragged:
                        clientEvent = RdcSendEventHelpers.CreateMouseDrag((ushort)mouseEvent.PressedMouseButtons, mouseEvent.PosX, mouseEvent.PosY);
                        break;

                    case MediaClient.DTOs.CollaborationEventType.MouseScroll:
                        clientEvent = RdcSendEventHelpers.CreateMouseScroll(mouseEvent.PosX, mouseEvent.PosY, mouseEvent.WheelDeltaX, mouseEvent.WheelDeltaY);
                        break;
                }

                return clientEvent;
            }

            if (type == typeof(MediaClient.DTOs.Rdc.KeyboardCollaborationObject))
            {
                var keyboardCollaborationObject = (MediaClient.DTOs.Rdc.KeyboardCollaborationObject)collaborationObject;
                // Any action other than KeyDown is sent as a key-up, so an unrecognised action
                // type releases the key instead of pressing it.
                if (keyboardCollaborationObject.ActionType != MediaClient.DTOs.KeyActionType.KeyDown)
                {
                    return RdcSendEventHelpers.CreateKeyUp((ushort)keyboardCollaborationObject.Key);
                }
                
                return RdcSendEventHelpers.CreateKeyDown((ushort)keyboardCollaborationObject.Key);
            }
              
            // Reached for every type other than the two above; the explicit cast throws
            // InvalidCastException when the object is not a clipboard object.
            var cbCollaborationObject = (MediaClient.DTOs.Rdc.ClipboardCollaborationObject)collaborationObject;
            return RdcSendEventHelpers.CreateClipboardUploadStatus((ushort)cbCollaborationObject.UploadStatus);
        }

        /// <summary>
        /// The four constraint enums cross as uint values; a null value gives a default interop
        /// instance.
        /// </summary>
        public static MediaClientInteropTypes.VideoStreamConstraints ToInteropType(this VideoStreamConstraints value)
        {
            return value == null ? new MediaClientInteropTypes.VideoStreamConstraints() : new MediaClientInteropTypes.VideoStreamConstraints()
            {
                MaxQuality = (uint)value.MaxQuality,
                MaxFps = (uint)value.MaxFps,
                MinQuality = (uint)value.MinQuality,
                MinFps = (uint)value.MinFps
            };
        }

        /// <summary>
        /// Each of the four fields is checked with Enum.IsDefined and falls back to Default when
        /// the number names no member, so out-of-range numbers from the interop layer never reach
        /// the model. Example: a MaxFps number that matches no VideoFrameRateConstraint member
        /// becomes VideoFrameRateConstraint.Default.
        /// </summary>
        public static VideoStreamConstraints ToModelType(this MediaClientInteropTypes.VideoStreamConstraints value)
        {
            var maxQuality = VideoQualityConstraint.Default;
            if (Enum.IsDefined(typeof(VideoQualityConstraint), (VideoQualityConstraint)value.MaxQuality))
            {
                maxQuality = (VideoQualityConstraint)value.MaxQuality;
            }

            var maxFps = VideoFrameRateConstraint.Default;
            if (Enum.IsDefined(typeof(VideoFrameRateConstraint), (VideoFrameRateConstraint)value.MaxFps))
            {
                maxFps = (VideoFrameRateConstraint)value.MaxFps;
            }

            var minQuality = VideoQualityConstraint.Default;
            if (Enum.IsDefined(typeof(VideoQualityConstraint), (VideoQualityConstraint)value.MinQuality))
            {
                minQuality = (VideoQualityConstraint)value.MinQuality;
            }

            var minFps = VideoFrameRateConstraint.Default;
            if (Enum.IsDefined(typeof(VideoFrameRateConstraint), (VideoFrameRateConstraint)value.MinFps))
            {
                minFps = (VideoFrameRateConstraint)value.MinFps;
            }

            return new VideoStreamConstraints(maxQuality, maxFps, minQuality, minFps);
        }

        /// <summary>
        /// Name and Tag are null-coalesced, and the quality index crosses as an int. The two
        /// collections are converted to (count, fixed array) pairs whose parts go into separate
        /// fields.
        /// </summary>
        public static MediaClientInteropTypes.VideoStreamLayoutSettings ToInteropType(this VideoStreamLayoutSettings value)
        {
            if (value == null)
            {
                return new MediaClientInteropTypes.VideoStreamLayoutSettings();
            }

            var result = new MediaClientInteropTypes.VideoStreamLayoutSettings
            {
                Name = value.Name ?? string.Empty,
                Tag = value.Tag ?? string.Empty,
                VideoQualityIndex = (int)value.VideoQualityIndex
            };

            // Item1 is the number of used entries and Item2 the full-length array. ToModelType
            // reads only the first StreamsCount slots back.
            var streams = value.Streams.ToInteropType();
            result.StreamsCount = streams.Item1;
            result.Streams = streams.Item2;

            // Occupancy groups are packed the same way; both collection converters throw
            // NativeInteropException when their capacity is exceeded, which fails the whole layout
            // conversion.
            var groups = value.OccupancyGroups.ToInteropType();
            result.OccupancyGroupsCount = groups.Item1;
            result.OccupancyGroups = groups.Item2;

            return result;
        }

        /// <summary>
        /// Hands the stored counts to the array converters, so unused trailing slots are never
        /// read.
        /// </summary>
        public static VideoStreamLayoutSettings ToModelType(this MediaClientInteropTypes.VideoStreamLayoutSettings value)
        {
            return new VideoStreamLayoutSettings(
                value.Name ?? string.Empty,
                value.Tag ?? string.Empty,
                (VideoQualityIndex)value.VideoQualityIndex,
                value.Streams.ToModelType(value.StreamsCount),
                value.OccupancyGroups.ToModelType(value.OccupancyGroupsCount));
        }

        /// <summary>
        /// Here, going over capacity is an error: more speaker groups than MaxSpeakerGroupsCount
        /// throws NativeInteropException, where the turn server and conference lists truncate
        /// instead.
        /// </summary>
        public static MediaClientInteropTypes.VideoStreamOccupancyGroup ToInteropType(this VideoStreamOccupancyGroup value)
        {
            if (value == null)
            {
                return new MediaClientInteropTypes.VideoStreamOccupancyGroup();
            }

            const int MaxSpeakerGroupsLimit = MediaClientInteropTypes.VideoStreamOccupancyGroup.MaxSpeakerGroupsCount;
            var result = new MediaClientInteropTypes.VideoStreamOccupancyGroup
            {
                Id = value.Id,
                Name = value.Name,
                OccupancyLimits = value.OccupancyLimits.ToInteropType(),
            };

            // With no speaker groups the array is not allocated and keeps its interop default; the
            // zero count tells readers not to look at it.
            if ((value.SpeakerGroups == null) || (value.SpeakerGroups.Count == 0))
            {
                result.SpeakerGroupsCount = 0;
                return result;
            }
            else if (value.SpeakerGroups.Count > MaxSpeakerGroupsLimit)
            {
                throw new MediaClient.Exceptions.NativeInteropException("Failed to convert to interop VideoStreamOccupancyGroup - Too many speaker groups");
            }

            // The array is allocated at full capacity and unused trailing slots keep their
            // defaults. Example: three groups fill slots 0, 1 and 2 and set the count to 3.
            result.SpeakerGroups = new MediaClientInteropTypes.VideoStreamSpeakerGroup[MaxSpeakerGroupsLimit];
            result.SpeakerGroupsCount = (uint)value.SpeakerGroups.Count;

            var index = 0;
            foreach( var speakerGroup in value.SpeakerGroups )
            {
                // Nulls are not skipped: a null group is written as a default interop group
                // through the element converter's null branch, and it still counts.
                result.SpeakerGroups[index++] = speakerGroup.ToInteropType();
            }

            return result;
        }

        /// <summary>
        /// Starts from an empty speaker group collection and adds to it, so a zero count gives an
        /// empty collection rather than null.
        /// </summary>
        public static VideoStreamOccupancyGroup ToModelType(this MediaClientInteropTypes.VideoStreamOccupancyGroup value)
        {
            var result = new VideoStreamOccupancyGroup(
                value.Id,
                value.Name,
                value.OccupancyLimits.ToModelType(),
                new VideoStreamSpeakerGroupCollection());

            // Reads exactly SpeakerGroupsCount entries without comparing against the array length,
            // so the count must not exceed the entries actually present.
            for (var index = 0; index < value.SpeakerGroupsCount; index++)
            {
                result.SpeakerGroups.Add(value.SpeakerGroups[index].ToModelType());
            }

            return result;
        }

        /// <summary>
        /// Returns the count and the array together as a Tuple so one call yields both parts of the
        /// interop form. The array always has MaxOccupancyCount slots, even when the collection is
        /// empty.
        /// </summary>
        public static Tuple<uint, MediaClientInteropTypes.VideoStreamOccupancyGroup[]> ToInteropType(this VideoStreamOccupancyGroupCollection collection)
        {
            const int MaxOccupancyGroupsLimit = MediaClientInteropTypes.VideoStreamLayoutSettings.MaxOccupancyCount;
            // Null and empty collections both give a zero count with a full-length array of
            // default entries.
            if ((collection == null) || (collection.Count <= 0))
            {
                return new Tuple<uint, MediaClientInteropTypes.VideoStreamOccupancyGroup[]>(0, 
                    new MediaClientInteropTypes.VideoStreamOccupancyGroup[MaxOccupancyGroupsLimit]);
            }
            else if (collection.Count > MaxOccupancyGroupsLimit)
            {
                // Rejects oversized collections instead of truncating them, so a layout is never
                // sent with groups silently missing.
                throw new MediaClient.Exceptions.NativeInteropException("Failed to convert to interop [VideoStreamOccupancyGroupCollection] - Too many objects");
            }

            Tuple<uint, MediaClientInteropTypes.VideoStreamOccupancyGroup[]> result =
                new Tuple<uint, MediaClientInteropTypes.VideoStreamOccupancyGroup[]>(
                    (uint)collection.Count,
                    new MediaClientInteropTypes.VideoStreamOccupancyGroup[MaxOccupancyGroupsLimit]
                );

            var index = 0;
            // Entries are written in enumeration order with no null skipping; each null becomes a
            // default group through the element converter.
            foreach (var entry in collection)
            {
                result.Item2[index++] = entry.ToInteropType();
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the collection from the first count slots of a fixed array. Example: count 2
        /// with an array that has unused trailing slots converts slots 0 and 1 and ignores the
        /// rest.
        /// </summary>
        public static VideoStreamOccupancyGroupCollection ToModelType(this MediaClientInteropTypes.VideoStreamOccupancyGroup[] interopCollection, uint count)
        {
            const int MaxOccupancyGropusLimit = MediaClientInteropTypes.VideoStreamLayoutSettings.MaxOccupancyCount;
            // Nothing to read — a null array, an empty array or a zero count — gives an empty
            // collection instead of an error.
            if ((interopCollection == null) || (interopCollection.Length == 0) || (count == 0))
            {
                return new VideoStreamOccupancyGroupCollection();
            }
            else if ((interopCollection.Length > MaxOccupancyGropusLimit) || (count > MaxOccupancyGropusLimit))
            {
                throw new MediaClient.Exceptions.NativeInteropException("Failed to convert to model [VideoStreamOccupancyGroup] - Too many objects");
            }

            var retval = new VideoStreamOccupancyGroupCollection();

            // Each slot is converted in order, so the model collection keeps the interop ordering.
            for (var index = 0; index < (int)count; index++)
            {
                retval.Add(interopCollection[index].ToModelType());
            }

            return retval;
        }

        /// <summary>
        /// Copies stream id, pinned participant, speaker group and bandwidth priority one to one; a
        /// null value gives a default interop instance.
        /// </summary>
        public static MediaClientInteropTypes.VideoStreamParameters ToInteropType(this VideoStreamParameters value)
        {
            return value == null ? new MediaClientInteropTypes.VideoStreamParameters() : new MediaClientInteropTypes.VideoStreamParameters()
            {
                StreamId = value.StreamId,
                PinnedParticipant = value.PinnedParticipant,
                SpeakerGroup = value.SpeakerGroup,
                BandwidthPriority = value.BandwidthPriority,
            };
        }

        /// <summary>
        /// Passes the four fields to the model constructor in the same order as the forward
        /// conversion.
        /// </summary>
        public static VideoStreamParameters ToModelType(this MediaClientInteropTypes.VideoStreamParameters value)
        {
            return new VideoStreamParameters(
                value.StreamId,
                value.PinnedParticipant,
                value.SpeakerGroup,
                value.BandwidthPriority);
        }

        /// <summary>
        /// Same (count, fixed array) packing as the occupancy groups, with MaxStreamsCount as the
        /// capacity. Null and empty collections give a zero count, and too many entries throws
        /// NativeInteropException.
        /// </summary>
        public static Tuple<uint, MediaClientInteropTypes.VideoStreamParameters[]> ToInteropType(this VideoStreamParametersCollection collection)
        {
            const int MaxParametersLimit = MediaClientInteropTypes.VideoStreamLayoutSettings.MaxStreamsCount;
            if ((collection == null) || (collection.Count <= 0))
            {
                return new Tuple<uint, MediaClientInteropTypes.VideoStreamParameters[]>(0, 
                    new MediaClientInteropTypes.VideoStreamParameters[MaxParametersLimit]);
            }
            else if (collection.Count > MaxParametersLimit)
            {
                throw new MediaClient.Exceptions.NativeInteropException("Failed to convert to interop [VideoStreamParametersCollection] - Too many objects");
            }

            Tuple<uint, MediaClientInteropTypes.VideoStreamParameters[]> result =
                new Tuple<uint, MediaClientInteropTypes.VideoStreamParameters[]>(
                    (uint)collection.Count,
                    new MediaClientInteropTypes.VideoStreamParameters[MaxParametersLimit]
                );

            // Entries are written in enumeration order and nulls are not skipped; a null becomes a
            // default parameters entry.
            var index = 0;
            foreach (var entry in collection)
            {
                result.Item2[index++] = entry.ToInteropType();
            }
            return result;
        }

        /// <summary>
        /// Same rules as the occupancy group reader: nothing to read gives an empty collection, an
        /// array or count above MaxStreamsCount throws, and only the first count slots are
        /// converted.
        /// </summary>
        public static VideoStreamParametersCollection ToModelType(this MediaClientInteropTypes.VideoStreamParameters[] interopCollection, uint count)
        {
            const int maxCollectionLimit = MediaClientInteropTypes.VideoStreamLayoutSettings.MaxStreamsCount;
            if ((interopCollection == null) || (interopCollection.Length == 0) || (count == 0))
            {
                return new VideoStreamParametersCollection();
            }
            else if ((interopCollection.Length > maxCollectionLimit) || (count > maxCollectionLimit))
            {
                throw new MediaClient.Exceptions.NativeInteropException("Failed to convert to model [VideoStreamParameters] - Too many objects");
            }

            var retval = new VideoStreamParametersCollection();
            for (var index = 0; index < (int)count; index++)
            {
                retval.Add(interopCollection[index].ToModelType());
            }

            return retval;
        }

        /// <summary>
        /// Copies minimum and maximum as they are; no check that the minimum is at most the
        /// maximum.
        /// </summary>
        public static MediaClientInteropTypes.VideoStreamRange ToInteropType(this VideoStreamRange value)
        {
            return (value == null) ? new MediaClientInteropTypes.VideoStreamRange() : new MediaClientInteropTypes.VideoStreamRange()
            {
                Minimum = value.Minimum,
                Maximum = value.Maximum
            };
        }

        public static VideoStreamRange ToModelType(this MediaClientInteropTypes.VideoStreamRange value)
        {
            return new VideoStreamRange(value.Minimum, value.Maximum);
        }

        /// <summary>
        /// The nested constraints and membership range go through their own overloads, so null
        /// members become default interop instances.
        /// </summary>
        public static MediaClientInteropTypes.VideoStreamSpeakerGroup ToInteropType(this VideoStreamSpeakerGroup value)
        {
            return value == null ? new MediaClientInteropTypes.VideoStreamSpeakerGroup() : new MediaClientInteropTypes.VideoStreamSpeakerGroup
            {
                Id = value.Id,
                Name = value.Name,
                Constraints = value.Constraints.ToInteropType(),
                MembershipRange = value.MembershipRange.ToInteropType()
            };
        }

        /// <summary>
        /// The nested constraints pass through the Enum.IsDefined fallbacks, so undefined quality
        /// or frame-rate numbers arrive as Default.
        /// </summary>
        public static VideoStreamSpeakerGroup ToModelType(this MediaClientInteropTypes.VideoStreamSpeakerGroup value)
        {
            return new VideoStreamSpeakerGroup(
                value.Id,
                value.Name,
                value.Constraints.ToModelType(),
                value.MembershipRange.ToModelType());
        }

        /// <summary>
        /// The library crosses as its underlying int; the path and auto-enable flag are copied
        /// unchanged.
        /// </summary>
        public static MediaClientInteropTypes.VideoEffectsSettings ToInteropType(this VideoEffectsSettings value)
        {
            return value == null ? new MediaClientInteropTypes.VideoEffectsSettings() : new MediaClientInteropTypes.VideoEffectsSettings
            {
                LibraryPath = value.LibraryPath,
                Library = (int)value.Library,
                AutoEnabled = value.AutoEnabled
            };
        }

        /// <summary>
        /// Any library number other than None maps to VideoEffectService, so an unknown number is
        /// treated as the service rather than rejected.
        /// </summary>
        public static VideoEffectsSettings ToModelType(this MediaClientInteropTypes.VideoEffectsSettings value)
        {
            return new VideoEffectsSettings(
                value.LibraryPath,
                value.Library == (int)VideoEffectLibrary.None ? VideoEffectLibrary.None : VideoEffectLibrary.VideoEffectService,
                value.AutoEnabled);
        }

        /// <summary>
        /// Only the blur strength crosses, with no range check in either direction.
        /// </summary>
        public static MediaClientInteropTypes.VideoBlurEffectSettings ToInteropType(this VideoBlurEffectSettings value)
        {
            return value == null ? new MediaClientInteropTypes.VideoBlurEffectSettings() : new MediaClientInteropTypes.VideoBlurEffectSettings
            {
                Strength = value.Strength,
            };
        }

        public static VideoBlurEffectSettings ToModelType(this MediaClientInteropTypes.VideoBlurEffectSettings value)
        {
            return new VideoBlurEffectSettings(value.Strength);
        }

        /// <summary>
        /// The image path is null-coalesced to empty on the way to the interop layer.
        /// </summary>
        public static MediaClientInteropTypes.VideoBackgroundEffectSettings ToInteropType(this VideoBackgroundEffectSettings value)
        {
            return value == null ? new MediaClientInteropTypes.VideoBackgroundEffectSettings() : new MediaClientInteropTypes.VideoBackgroundEffectSettings
            {
                ImagePath = value.ImagePath ?? string.Empty
            };
        }

        public static VideoBackgroundEffectSettings ToModelType(this MediaClientInteropTypes.VideoBackgroundEffectSettings value)
        {
            return new VideoBackgroundEffectSettings(value.ImagePath);
        }

        /// <summary>
        /// Only the lighting strength crosses, copied unchanged.
        /// </summary>
        public static MediaClientInteropTypes.VideoLightingEffectSettings ToInteropType(this VideoLightingEffectSettings value)
        {
            return value == null ? new MediaClientInteropTypes.VideoLightingEffectSettings() : new MediaClientInteropTypes.VideoLightingEffectSettings
            {
                Strength = value.Strength
            };
        }

        public static VideoLightingEffectSettings ToModelType(this MediaClientInteropTypes.VideoLightingEffectSettings value)
        {
            return new VideoLightingEffectSettings(value.Strength);
        }

        /// <summary>
        /// FilterTypes crosses as the collection's ToString text, and a null collection
        /// short-circuits the ?. chain to null. ToModelType parses the text with
        /// FromCommaSeparatedList, so ToString must produce text that parser reads.
        /// </summary>
        public static MediaClientInteropTypes.VideoFrameCacheFilterSettings ToInteropType(this VideoFrameCacheFilterSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.VideoFrameCacheFilterSettings() : new MediaClientInteropTypes.VideoFrameCacheFilterSettings
            {
                FilterTypes = obj.FilterTypes?.ToString().Safe()
            };
        }

        public static VideoFrameCacheFilterSettings ToModelType(this MediaClientInteropTypes.VideoFrameCacheFilterSettings obj)
        {
            // The filter text is handed to the parser as it is, without a null check in this
            // method.
            return new VideoFrameCacheFilterSettings
            {
                FilterTypes = VideoFrameCacheFilterCollection.FromCommaSeparatedList(obj.FilterTypes)
            };
        }

        /// <summary>
        /// MaxFrameCacheDuration is copied into MaxCacheDurationInSeconds without any unit
        /// conversion, and the filter settings go through their own overload.
        /// </summary>
        public static MediaClientInteropTypes.VideoFrameCacheSettings ToInteropType(this VideoFrameCacheSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.VideoFrameCacheSettings() : new MediaClientInteropTypes.VideoFrameCacheSettings
            {
                MaxCacheDurationInSeconds = obj.MaxFrameCacheDuration,
                FilterSettings = obj.FilterSettings.ToInteropType()
            };
        }

        /// <summary>
        /// Copies the duration back unchanged and rebuilds the filter collection from its text
        /// form.
        /// </summary>
        public static VideoFrameCacheSettings ToModelType(this MediaClientInteropTypes.VideoFrameCacheSettings obj)
        {
            return new VideoFrameCacheSettings
            {
                MaxFrameCacheDuration = obj.MaxCacheDurationInSeconds, FilterSettings = obj.FilterSettings.ToModelType()
            };
        }
        
        /// <summary>
        /// Uses empty strings rather than nulls for both filters. The null branches of the filter
        /// and request converters both use this helper.
        /// </summary>
        public static MediaClientInteropTypes.MediaSessionStatsFilter EmptyMediaSessionStatsFilter()
        {
            return new MediaClientInteropTypes.MediaSessionStatsFilter{ Filter = string.Empty, VideoStreamFilter = string.Empty };
        }

        /// <summary>
        /// Filter and VideoStreamFilter cross as their ToString text, or as empty strings when
        /// missing.
        /// </summary>
        public static MediaClientInteropTypes.MediaSessionStatsFilter ToInteropType(this MediaClient.DTOs.MediaSessionStatsFilter obj)
        {
            if (obj == null)
            {
                return EmptyMediaSessionStatsFilter();
            }

            return new MediaClientInteropTypes.MediaSessionStatsFilter
            {
                Filter = obj.Filter?.ToString() ?? string.Empty,
                VideoStreamFilter = obj.VideoStreamFilter?.ToString() ?? string.Empty
            };
        }

        /// <summary>
        /// Nests an empty filter, so even an empty request carries a populated filter object.
        /// </summary>
        public static MediaClientInteropTypes.MediaSessionStatsRequest EmptyMediaSessionStatsRequest()
        {
            return new MediaClientInteropTypes.MediaSessionStatsRequest{ Filter = EmptyMediaSessionStatsFilter(), UserData = string.Empty };
        }

        /// <summary>
        /// A null request returns the fully populated empty request rather than a default interop
        /// instance.
        /// </summary>
        public static MediaClientInteropTypes.MediaSessionStatsRequest ToInteropType(this MediaClient.DTOs.MediaSessionStatsRequest obj)
        {
            if (obj == null)
            {
                return EmptyMediaSessionStatsRequest();
            }


            // A request without a filter gets a new filter object here, so the interop request
            // never carries a null filter.
            var filter = obj.Filter ?? new MediaClient.DTOs.MediaSessionStatsFilter();;
        
            return new MediaClientInteropTypes.MediaSessionStatsRequest
            {
                Filter = filter.ToInteropType(),
                UserData = obj.UserData ?? string.Empty
            };
        }

        /// <summary>
        /// The direction crosses as an int, the guid is null-coalesced, and the gain is copied
        /// unchanged.
        /// </summary>
        public static MediaClientInteropTypes.AudioConferenceSetting ToInteropType(this AudioConferenceSetting obj)
        {
            return obj == null ? new MediaClientInteropTypes.AudioConferenceSetting() : new MediaClientInteropTypes.AudioConferenceSetting()
            {
                ConferenceGuid = obj.ConferenceGuid ?? string.Empty,
                Direction = (int)obj.Direction,
                Gain = obj.Gain,
            };
        }

        /// <summary>
        /// Only Incoming and Outgoing are accepted; any other number falls back to
        /// default(AudioConferenceDirection), the enum's zero value.
        /// </summary>
        public static AudioConferenceSetting ToModelType(this MediaClientInteropTypes.AudioConferenceSetting obj)
        {
            return new AudioConferenceSetting()
            {
                ConferenceGuid = obj.ConferenceGuid ?? string.Empty,
                Direction =
                    (obj.Direction == (int)AudioConferenceDirection.Incoming) || (obj.Direction == (int)AudioConferenceDirection.Outgoing)
                    ? (AudioConferenceDirection)obj.Direction
                    : default(AudioConferenceDirection),
                Gain = obj.Gain,
            };
        }

        /// <summary>
        /// A null request gives a default interop instance, while a request with null Settings gets
        /// an empty collection so it crosses with a zero count.
        /// </summary>
        public static MediaClientInteropTypes.AudioConferenceRequest ToInteropType(this AudioConferenceRequest obj)
        {
            if (obj == null)
            {
                return new MediaClientInteropTypes.AudioConferenceRequest();
            }

            // Substituting an empty collection sends an allocated, empty settings array instead of
            // a default Settings object.
            var settings = obj.Settings ?? new AudioConferenceSettings();
            return new MediaClientInteropTypes.AudioConferenceRequest
            {
                RequestId = obj.RequestId ?? string.Empty,
                Settings = settings.ToInteropType()
            };
        }

        /// <summary>
        /// The settings are rebuilt from the first AudioConferenceSettingCount slots by the
        /// collection reader below.
        /// </summary>
        public static AudioConferenceRequest ToModelType(this MediaClientInteropTypes.AudioConferenceRequest obj)
        {
            return new AudioConferenceRequest()
            {
                RequestId = obj.RequestId ?? string.Empty,
                Settings = obj.Settings.ToModelType()
            };
        }

        /// <summary>
        /// Packs the conference settings into a fixed array of MaxAudioConferenceSettingArraySize
        /// slots plus a count, using the same loop shape as the turn server list.
        /// </summary>
        public static MediaClientInteropTypes.AudioConferenceSettings ToInteropType(this AudioConferenceSettings obj)
        {
            if (obj == null)
            {
                return new MediaClientInteropTypes.AudioConferenceSettings();
            }

            // One constant serves as both the array length and the loop cap, so writes stay within
            // the array.
            const int MaxAudioConferenceSettings = MediaClientInteropTypes.AudioConferenceSettings.MaxAudioConferenceSettingArraySize;
            var interopObj = new MediaClientInteropTypes.AudioConferenceSettings
            {
                AudioConferenceSettingCount = 0,
                Settings = new MediaClientInteropTypes.AudioConferenceSetting[MaxAudioConferenceSettings],
            };

            if ((obj != null) && (obj.Count > 0))
            {
                var i = 0;
                foreach(var entry in obj)
                {
                    // Null entries are skipped without using a slot, so the written settings stay
                    // packed at the front.
                    if (entry == null)
                    {
                        continue;
                    }

                    interopObj.Settings[i++] = entry.ToInteropType();
                    // Stops once the last slot is written; further settings are dropped without an
                    // error.
                    if (i == MaxAudioConferenceSettings)
                    {
                        break;
                    }

                    interopObj.AudioConferenceSettingCount++;
                }
            }
            else
            {
                interopObj.AudioConferenceSettingCount = 0;
            }

            return interopObj;
        }

        /// <summary>
        /// Reads the first AudioConferenceSettingCount slots without a length check, so the count
        /// must not exceed the entries present. Each entry goes through the direction fallback.
        /// </summary>
        public static AudioConferenceSettings ToModelType(this MediaClientInteropTypes.AudioConferenceSettings value)
        {
            var modelType = new AudioConferenceSettings();
            for (var i = 0; i < value.AudioConferenceSettingCount; i++)
            {
                modelType.Add(value.Settings[i].ToModelType());
            }
            return modelType;
        }

        /// <summary>
        /// The image format crosses as Type, alongside height and width; the values are copied
        /// without validation.
        /// </summary>
        public static MediaClientInteropTypes.PhotoCaptureSettings ToInteropType(this MediaClient.DTOs.PhotoCaptureSettings settings)
        {
            return settings == null ? new MediaClientInteropTypes.PhotoCaptureSettings() : new MediaClientInteropTypes.PhotoCaptureSettings
            {
                Type = settings.ImageFormat, Height = settings.Height, Width = settings.Width
            };
        }
        /// <summary>
        /// The full path, directory and file name are copied as they are, without empty-string
        /// substitution.
        /// </summary>
        public static MediaClientInteropTypes.SaveFileSettings ToInteropType(this MediaClient.DTOs.SaveFileSettings settings)
        {
            return settings == null ? new MediaClientInteropTypes.SaveFileSettings() : new MediaClientInteropTypes.SaveFileSettings
            {
                FullPath = settings.FullPath, DirectoryName = settings.DirectoryName, FileName = settings.FileName
            };
        }
        /// <summary>
        /// The overlay type crosses as an int. Offsets, size, z-order and the background removal
        /// flag are copied unchanged.
        /// </summary>
        public static MediaClientInteropTypes.OverlayCompositionSettings ToInteropType(this OverlayCompositionSettings settings)
        {
            if (settings == null)
            {
                return new MediaClientInteropTypes.OverlayCompositionSettings();
            }

            return new MediaClientInteropTypes.OverlayCompositionSettings
            {
                Type = (int) settings.Type,
                Xoffset = settings.Xoffset,
                Yoffset = settings.Yoffset,
                Width = settings.Width,
                Height = settings.Height,
                ZOrder = settings.ZOrder,
                RemoveBackground = settings.RemoveBackground
            };
        }
        
        /// <summary>
        /// Packs the overlays into a fixed array of MaxArraySize slots plus a count, with the base
        /// layer type as an int.
        /// </summary>
        public static MediaClientInteropTypes.VideoCompositionSettings ToInteropType(this MediaClient.DTOs.VideoCompositionSettings obj)
        {
            if (obj == null)
            {
                return new MediaClientInteropTypes.VideoCompositionSettings();
            }

            const int MaxOverlayCompositionSettings = MediaClientInteropTypes.VideoCompositionSettings.MaxArraySize;
            var interopObj = new MediaClientInteropTypes.VideoCompositionSettings
            {
                BaseCompositionLayerType = (int)obj.BaseCompositionLayerType,
                OverlayCompositionSettings = new MediaClientInteropTypes.OverlayCompositionSettings[MaxOverlayCompositionSettings],
            };

            // A null or empty overlay list leaves every slot at its default value and the count at
            // zero.
            if ((obj.OverlayCompositionConfigs != null) && (obj.OverlayCompositionConfigs.Count > 0))
            {
                var i = 0;
                foreach (var entry in obj.OverlayCompositionConfigs)
                {
                    if (entry == null)
                    {
                        continue;
                    }

                    // The count is raised right after each write and before the capacity check, so
                    // it always equals the number of filled slots. Example: with a capacity of 4
                    // and six non-null overlays, slots 0 to 3 are filled, the count is 4 and the
                    // last two are dropped.
                    interopObj.OverlayCompositionSettings[i++] = entry.ToInteropType();
                    interopObj.OverlayCompositionSettingsCount++;
                    if (i == MaxOverlayCompositionSettings)
                    {
                        break;
                    }
                }
            }
            else
            {
                interopObj.OverlayCompositionSettingsCount = 0;
            }

            return interopObj;
        }

        /// <summary>
        /// Both noise reduction paths, the model and the binary, are null-coalesced to empty in
        /// this direction and in ToModelType below.
        /// </summary>
        public static MediaClientInteropTypes.DolbyNoiseReductionSettings ToInteropType(this DolbyNoiseReductionSettings obj)
        {
            return obj == null ? new MediaClientInteropTypes.DolbyNoiseReductionSettings() : new MediaClientInteropTypes.DolbyNoiseReductionSettings
            {
                DolbyNoiseReductionModelPath = obj.DolbyNoiseReductionModelPath ?? string.Empty,
                DolbyNoiseReductionBinaryPath = obj.DolbyNoiseReductionBinaryPath ?? string.Empty
            };
        }

        public static DolbyNoiseReductionSettings ToModelType(this MediaClientInteropTypes.DolbyNoiseReductionSettings obj)
        {
            return new DolbyNoiseReductionSettings
            {
                DolbyNoiseReductionModelPath = obj.DolbyNoiseReductionModelPath ?? string.Empty,
                DolbyNoiseReductionBinaryPath = obj.DolbyNoiseReductionBinaryPath ?? string.Empty
            };
        }

        /// <summary>
        /// Turns a fraction into a whole percentage by multiplying by 100 in double precision and
        /// truncating toward zero. A missing value or a negative result yields fallbackValue.
        /// Example: 0.756f gives about 75.6 and returns 75; -0.2f gives -20 and returns the
        /// fallback.
        /// </summary>
        internal static int ConvertDecimalToPercentage(float? value, int fallbackValue)
        {
            if (!value.HasValue)
            {
                return fallbackValue;
            }

            // Multiplying the float? by the double 100.0 lifts the result to double?. .Value
            // cannot throw here because HasValue was checked above.
            var converted = (value * 100.0).Value;
            var retVal = (int)converted;

            // Only negative results are replaced, so results above 100 pass through. Example: 1.5f
            // returns 150, and -0.004f truncates to 0, which is returned as 0 rather than the
            // fallback.
            if (retVal < 0)
            {
                retVal = fallbackValue;
            }

            return retVal;
        }
    }
}
