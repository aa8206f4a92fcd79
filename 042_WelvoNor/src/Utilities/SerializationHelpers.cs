using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Builders;
using SeldaNix.MediaClient.DTOs.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelvoNor.Exceptions;

namespace WelvoNor.Utilities
{
    /// <summary>
    /// Converts JSON sent by the app layer into media-engine settings objects, and writes
    /// connection settings back as JSON. Public parsers throw ArgumentNullException for null input
    /// and wrap other failures in DataSerializationException, except where noted.
    /// </summary>
    public static class SerializationHelpers
    {
        #region public methods

        /// <summary>
        /// Parses the media client settings from the necessary JSON settings and returns the <see cref="MediaClientSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="MediaClientSettings"/> with the necessary settings according to the JSON data.</returns>
        public static MediaClientSettings ParseMediaClientSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse media client settings");
            }

            // Any failure while reading values or building is rethrown as
            // DataSerializationException with the original exception kept as the inner exception.
            // Only a null argument surfaces as ArgumentNullException.
            try
            {
                // Only the user agent has a non-empty fallback; every path below defaults to an
                // empty string when its key is absent.
                var userAgent = jsonSettings.ValueOrDefault("userAgent", "SeldaNix-Unknown");
                var appVersion = jsonSettings.ValueOrEmptyString("appVersion");
                var configPath = jsonSettings.ValueOrEmptyString("configPath");
                var logPath = jsonSettings.ValueOrEmptyString("logPath");
                var enableCrashDumpOutput = jsonSettings.ValueOrDefault("enableCrashDumpOutput", false);
                var crashDumpOutputPath = jsonSettings.ValueOrEmptyString("crashDumpOutputPath");
                var appPath = jsonSettings.ValueOrEmptyString("appPath");

                // Setup Crash handling
                var crashSettings = new CrashHandlerSettings
                {
                    EnableExceptionHandling = true,
                    CrashDumpSettings = new CrashDumpSettings(
                        enableCrashDumpOutput,
                        CrashDumpType.Full,
                        crashDumpOutputPath),
                    CrashReporterSettings = new CrashReporterSettings(
                        false,
                        string.Empty,
                        string.Empty,
                        string.Empty)
                };

                // Setup Dolby Noise Reduction settings
                var dolbyNoiseReductionSettings = new DolbyNoiseReductionSettings(appPath);

                // Build the finished settings
                MediaClientSettingsBuilder settingsBuilder = new MediaClientSettingsBuilder();
                // The builder's Build call produces the final object, so each setting must be
                // applied before it.
                settingsBuilder.SetMediaPlatformSettings(new MediaPlatformSettings(
                    MediaPlatformType.Desktop, userAgent, appVersion));
                settingsBuilder.SetMediaConfigFileSettings(new MediaConfigFileSettings(configPath, string.Empty));
                settingsBuilder.SetMediaLogSettings(new MediaLogSettings(true, logPath, "SeldaNix-Win-Media"));
                settingsBuilder.SetCrashHandlerSettings(crashSettings);
                settingsBuilder.SetDolbyNoiseReductionSettings(dolbyNoiseReductionSettings);
                return settingsBuilder.Build();
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse media client settings", ex);
            }
        }

        /// <summary>
        /// Parses the media client initialization from the necessary JSON settings and returns the <see cref="MediaClientInitializationSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="MediaClientInitializationSettings"/> with the necessary settings according to the JSON data.</returns>
        public static MediaClientInitializationSettings ParseMediaClientInitializationSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse media client initialization settings");
            }

            // Every step fills the same initSettings instance in place. A throwing step aborts the
            // whole parse, and the failure is wrapped like the one in ParseMediaClientSettings.
            try
            {
                var initSettings = new MediaClientInitializationSettings();

                // Parse video capture settings
                ParseVideoCaptureSettings(jsonSettings, initSettings);

                // Parse screen capture settings
                ParseScreenCaptureSettings(jsonSettings, initSettings);

                // Parse media render initialization settings
                ParseMediaRenderSettings(jsonSettings, initSettings);

                // Parse video frame cache settings
                ParseVideoFrameCacheSettings(jsonSettings, initSettings);

                // Parse media device manager settings
                ParseMediaDeviceManagerSettings(jsonSettings, initSettings);

                return initSettings;
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse media client initialization settings", ex);
            }
        }

        /// <summary>
        /// Parses the media session connect settings from the necessary JSON settings and returns the <see cref="MediaSessionConnectSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="MediaSessionConnectSettings"/> object with the necessary settings according to the JSON data.</returns>
        public static MediaSessionConnectSettings ParseMediaSessionConnectSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse media session connect settings");
            }

            try
            {
                // All sub-parsers run before the builder is touched, so a failure in any of them
                // aborts without a partially configured builder.
                var meetingNumericId = jsonSettings.ValueOrEmptyString("meetingNumericId");
                var meetingGuid = jsonSettings.ValueOrEmptyString("meetingGuid");
                var pairingCode = jsonSettings.ValueOrEmptyString("pairingCode");
                var sipIpAddress = ParseSipServerIpAddress(jsonSettings);
                var turnSettings = ParseTurnServerSettings(jsonSettings);
                var meetingParticipant = ParseMeetingParticipant(jsonSettings);
                var meetingFeatures = ParseMeetingFeatureCollection(jsonSettings);
                var meetingCapabilities = ParseMeetingCapabilities(jsonSettings);
                var mediaArchitectureSettings = ParseMediaArchitectureSettings(jsonSettings);
                var flowState = ParseMediaFlowStateFromConnectSettings(jsonSettings);
                var mediaAttributes = ParseMediaAttributes(jsonSettings);
                var mediaDebugSettings = ParseMediaDebugSettings(jsonSettings);
                var audioSystemSettings = ParseAudioSystemSettings(jsonSettings);
                var videoLayoutSettings = ParseVideoStreamLayoutSettings(jsonSettings);
                var videoFrameCacheSettings = ParseVideoFrameCacheFilterSettingsForMediaSession(jsonSettings);

                var builder = new MediaSessionConnectSettingsBuilder();
                builder.SetMeetingId(meetingNumericId);
                builder.SetMeetingGuid(meetingGuid);
                builder.SetMeetingUri(pairingCode);
                builder.SetSipIpAddress(sipIpAddress);
                builder.SetTurnServerSettings(turnSettings);
                builder.SetMeetingParticipant(meetingParticipant);
                builder.SetMeetingFeatures(meetingFeatures);
                builder.SetMeetingCapabilities(meetingCapabilities);
                builder.SetMediaArchitectureSettings(mediaArchitectureSettings);
                builder.SetAudioSystemSettings(audioSystemSettings);
                builder.SetMediaFlowState(flowState);
                builder.SetMediaAttributes(mediaAttributes);
                builder.SetMediaDebugOptions(mediaDebugSettings);
                builder.SetVideoStreamLayoutSettings(videoLayoutSettings);
                builder.SetVideoFrameCacheFilterSettings(videoFrameCacheSettings);

                return builder.Build();
            }

            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse media session connect settings", ex);
            }
        }

        /// <summary>
        /// Parses the <see cref="TurnServerSettings"/> from the necessary JSON settings and returns the <see cref="MediaSessionConnectSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="TurnServerSettings"/> object with the necessary settings according to the JSON data.</returns>
        public static TurnServerSettings ParseTurnServerSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse turn server collection");
            }

            try
            {
                // Value<bool> yields false when "forceTURN" is absent, so relaying is forced only
                // when explicitly requested.
                var forceTurn = jsonSettings.Value<bool>("forceTURN");
                var jsonTurnServers = jsonSettings.Value<JArray>("turnServers");
                var turnServers = new TurnServerCollection();

                // A missing "turnServers" array gives an empty collection instead of null.
                if (jsonTurnServers != null)
                {
                    foreach (var item in jsonTurnServers)
                    {
                        var turnServer = new TurnServer
                        {
                            Address = item.Value<string>("address") ?? string.Empty,
                            Protocol = item.Value<string>("protocol") ?? string.Empty,
                            Port = item.Value<uint?>("port") ?? default(uint),
                            Username = item.Value<string>("username") ?? string.Empty,
                            Password = item.Value<string>("password") ?? string.Empty,
                            Hostname = item.Value<string>("hostname") ?? string.Empty,
                            Priority = item.Value<uint?>("priority") ?? default(uint),
                            Bandwidth = item.Value<uint?>("browserbw") ?? default(uint),
                        };

                        turnServers.Add(turnServer);
                    }
                }

                return new TurnServerSettings { ForceTurn = forceTurn, TurnServers = turnServers };
            }

            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse the turn server collection", ex);
            }
        }

        /// <summary>
        /// Parses the SIP Server IP address from the necessary JSON settings and returns it as a string.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the value.</param>
        /// <returns>Returns the SIP Server IP address as a string.</returns>
        public static string ParseSipServerIpAddress(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse sip server settings");
            }

            try
            {
                JObject sipServerInfo = jsonSettings.Value<JObject>("sipServerInfo");
				// A missing "sipServerInfo" object or a missing address both become an empty
				// string, so callers never receive null.
				return sipServerInfo != null
					? sipServerInfo.Value<string>("address") ?? String.Empty
					: String.Empty;
            }

            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse the turn server collection", ex);
            }
        }

        /// <summary>
        /// Parses the meeting participant from the necessary JSON settings and returns a <see cref="MeetingParticipant"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="MeetingParticipant"/> object with the necessary settings according to the JSON data.</returns>
        public static MeetingParticipant ParseMeetingParticipant(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse meeting participant");
            }

            try
            {
                string endpointName = jsonSettings.ValueOrEmptyString("endpointName");
                string endpointGuid = jsonSettings.ValueOrEmptyString("endpointGuid");

                // Missing names or ids become empty strings, so the participant never carries null
                // fields.
                return new MeetingParticipant
                {
                    Id = endpointGuid,
                    DisplayName = endpointName,
                };
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse meeting participant", ex);
            }
        }

        /// <summary>
        /// Parses the meeting feature collection from the necessary JSON settings and returns it as a <see cref="FeatureCollection"/>.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the value.</param>
        /// <returns>Returns the meeting feature collection as a <see cref="FeatureCollection"/>.</returns>
        public static FeatureCollection ParseMeetingFeatureCollection(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse meeting feature collection");
            }

            FeatureCollection featureCollection = null;

            try
            {
                JArray jsonFeatureCollection = jsonSettings.Value<JArray>("enabledFeatures");
                string[] items = jsonFeatureCollection?.ToObject<string[]>();

                // A missing or empty array yields an empty collection instead of null. For
                // example, ["a","b"] is joined to "a,b" before being handed to
                // FromCommaSeparatedList.
                if ((items != null) && (items.Length > 0))
                {
                    string commaDelimitedCollection = string.Join(",", items);
                    if (!string.IsNullOrWhiteSpace(commaDelimitedCollection))
                    {
                        featureCollection = FeatureCollection.FromCommaSeparatedList(commaDelimitedCollection);
                    }
                }
                else
                {
                    // An absent array and an empty array both produce a new empty collection.
                    featureCollection = new FeatureCollection();
                }
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse the media feature collection", ex);
            }

            return featureCollection;
        }

        /// <summary>
        /// Parses the meeting capabilities from the necessary JSON settings and returns a <see cref="MeetingCapabilities"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="MeetingCapabilities"/> object with the necessary settings according to the JSON data.</returns>
        public static MeetingCapabilities ParseMeetingCapabilities(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse meeting capabilities");
            }

            try
            {
                var enableRemoteDesktopControl = jsonSettings.ValueOrDefault<bool>("enableRemoteDesktopControl");

                return new MeetingCapabilities
                {
                    EnableRemoteDesktopControl = enableRemoteDesktopControl
                };
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse meeting capabilities", ex);
            }
        }

        /// <summary>
        /// Parses the media architecture settings from the necessary JSON settings and returns a <see cref="MediaArchitectureSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="MediaArchitectureSettings"/> object with the necessary settings according to the JSON data.</returns>
        public static MediaArchitectureSettings ParseMediaArchitectureSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse media architecture settings");
            }

            try
            {
                var version = jsonSettings.ValueOrEmptyString("version");

                // An absent architecture gives MediaArchitectureType.Default, and both layout flags default
                // to false.
                var mediaArchitecture = jsonSettings.ValueOrDefault("mediaArchitecture", MediaArchitectureType.Default);
                var enableClientLayoutOrdering = jsonSettings.ValueOrDefault("enableClientLayoutOrdering", false);
                var isXLMEnabled = jsonSettings.ValueOrDefault("isXLMEnabled", false);

                return new MediaArchitectureSettings
                {
                    MediaArchitecture = mediaArchitecture,
                    Version = version,
                    EnableClientLayoutOrdering = enableClientLayoutOrdering,
                    IsXLMEnabled = isXLMEnabled
                };
            }
            catch (Exception ex)
            {
                throw new DataSerializationException("Failed to parse media architecture settings.", ex);
            }
        }

        /// <summary>
        /// Parses the media flow state from the necessary JSON settings and returns a <see cref="MediaFlowState"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="MediaFlowState"/> object with the necessary settings according to the JSON data.</returns>
        public static MediaFlowState ParseMediaFlowStateFromConnectSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse media flow state");
            }

            try
            {
                var outgoingAudioMuted = false;
                var outgoingVideoMuted = false;
                var remoteAudioEnabled = true;
                var remoteVideoEnabled = true;
                var contentStreamEnabled = true;
                JToken optionalSetting;

                // Each flag keeps the default declared above when its key is absent. When the key
                // is present, the fallback passed to ValueOrDefault is false, which differs from
                // the true defaults of the three remote/content flags, so a present key and a
                // missing key can give different results.
                if (jsonSettings.TryGetValue("outgoingAudioMuted", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    outgoingAudioMuted = jsonSettings.ValueOrDefault("outgoingAudioMuted", false);
                }

                if (jsonSettings.TryGetValue("outgoingVideoMuted", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    outgoingVideoMuted = jsonSettings.ValueOrDefault("outgoingVideoMuted", false);
                }

                if (jsonSettings.TryGetValue("remoteAudioEnabled", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    remoteAudioEnabled = jsonSettings.ValueOrDefault("remoteAudioEnabled", false);
                }

                if (jsonSettings.TryGetValue("remoteVideoEnabled", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    remoteVideoEnabled = jsonSettings.ValueOrDefault("remoteVideoEnabled", false);
                }

                if (jsonSettings.TryGetValue("contentStreamEnabled", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    contentStreamEnabled = jsonSettings.ValueOrDefault("contentStreamEnabled", false);
                }

                return new MediaFlowState
                {
                    OutgoingAudioMuted = outgoingAudioMuted,
                    OutgoingVideoMuted = outgoingVideoMuted,
                    RemoteAudioEnabled = remoteAudioEnabled,
                    RemoteVideoEnabled = remoteVideoEnabled,
                    ContentStreamEnabled = contentStreamEnabled
                };
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse the media flow state", ex);
            }
        }

        /// <summary>
        /// Parses the media attributes from the necessary JSON settings and returns a <see cref="MediaAttributes"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="MediaAttributes"/> object with the necessary settings according to the JSON data.</returns>
        public static MediaAttributes ParseMediaAttributes(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse media attributes");
            }

            try
            {
                JToken optionalSetting;
                // A present "mediaAttributes" key is deserialised directly, with a new empty
                // MediaAttributes as the fallback.
                if (jsonSettings.TryGetValue("mediaAttributes", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    return jsonSettings.ValueOrDefault("mediaAttributes", new MediaAttributes());
                }
                else if (jsonSettings.TryGetValue("overrideConfigXml", StringComparison.OrdinalIgnoreCase, out optionalSetting)
                    || jsonSettings.TryGetValue("mediaSessionAttributes", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    var overrideConfigXml = jsonSettings.ValueOrEmptyString("overrideConfigXml");
                    var mediaSessionAttributes =
                        jsonSettings.ValueOrDefault("mediaSessionAttributes",
                            new MediaSessionAttributeCollection());

                    return new MediaAttributes
                    {
                        OverrideConfigXml = overrideConfigXml,
                        MediaSessionAttributes = mediaSessionAttributes
                    };
                }
            }
            catch (Exception ex)
            {
                throw new DataSerializationException("Failed to parse media attributes", ex);
            }

            // An absent key gives an empty MediaAttributes, so the builder never receives null
            // from this method.
            return new MediaAttributes();
        }

        /// <summary>
        /// Parse the media debugging settings from the necessary JSON settings and returns
        /// a <see cref="MediaDebugSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="MediaDebugSettings"/> object with the necessary settings according to the JSON data.</returns>
        public static MediaDebugSettings ParseMediaDebugSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse media debug settings");
            }

            try
            {
                var enableVideoDebugging = jsonSettings.ValueOrDefault("enableVideoDebugging", false);

                return new MediaDebugSettings
                {
                    EnableVideoDebugging = enableVideoDebugging
                };
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse media debug settings", ex);
            }
        }

        /// <summary>
        /// Parses the audio system settings from the necessary JSON settings and returns a <see cref="AudioSystemSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns an initialized <see cref="AudioSystemSettings"/> object.</returns>
        public static AudioSystemSettings ParseAudioSystemSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse audio system settings");
            }

            try
            {
                var enableAudioDebugging = jsonSettings.ValueOrDefault("enableAudioDebugging", false);
                var enableAudioStateDumping = jsonSettings.ValueOrDefault("enableAudioStateDumping", false);
                AudioCaptureMode captureMode = jsonSettings.ValueOrDefault("audioCaptureMode", AudioCaptureMode.Default);

                // Parse a list of features and check if any contain the name needed to enable the feature
                var features = jsonSettings.ValueOrDefault("enabledFeatures", Enumerable.Empty<string>());
                // The match is exact and case-sensitive, so the feature is enabled only by that
                // precise entry in "enabledFeatures".
                var enableDolbyNoiseReductionFeature = features.Any((f) => f == "blue_win_dolby_dnr");

                var audioSystemSettings = new AudioSystemSettings
                {
                    EnableAudioDebugging = enableAudioDebugging,
                    EnableAudioStateDumping = enableAudioStateDumping,
                    AudioCaptureMode = captureMode,
                    EnableDolbyNoiseReductionFeature = enableDolbyNoiseReductionFeature,
                };

                return audioSystemSettings;
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse audio system settings", ex);
            }
        }

        /// <summary>
        /// Parses the video stream layout settings from the necessary JSON settings and returns
        /// a <see cref="VideoStreamLayoutSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the object.</param>
        /// <returns>Returns an initialized <see cref="VideoStreamLayoutSettings"/> object.</returns>
        public static VideoStreamLayoutSettings ParseVideoStreamLayoutSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse video stream layout settings");
            }

            VideoStreamLayoutSettings layoutSettings = null;

            try
            {
                JToken optionalSetting;
                // "videoLayoutSettings" takes precedence over "videoLayoutProfile"; the profile is
                // consulted only when the first key is absent. If neither key exists, the method
                // returns null.
                if (jsonSettings.TryGetValue("videoLayoutSettings", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    layoutSettings = optionalSetting.ToObject<VideoStreamLayoutSettings>();
                }
                else if (jsonSettings.TryGetValue("videoLayoutProfile", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    // A JSON null profile yields a null object, which is skipped so that
                    // ToVideoStreamLayoutSettings is never called on null.
                    var layoutProfile = optionalSetting.ToObject<VideoLayoutProfileSettings>();
                    if (layoutProfile != null)
                    {
                        layoutSettings = layoutProfile.ToVideoStreamLayoutSettings();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse video stream layout settings", ex);
            }

            return layoutSettings;
        }

        /// <summary>
        /// Parses the content share settings from the necessary JSON settings and returns a <see cref="ContentShareSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the object.</param>
        /// <returns>Returns an initialized <see cref="ContentShareSettings"/> object.</returns>
        public static ContentShareSettings ParseContentShareSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse content share settings");
            }

            try
            {
                ContentShareSettings shareSettings = null;
                // Upper-casing makes the share type case-insensitive, so "window", "Window" and
                // "WINDOW" all match. An absent key or an unrecognised type matches no case,
                // leaves shareSettings null, and the method returns null instead of throwing.
                string shareType = jsonSettings.ValueOrEmptyString("contentShareType").ToUpperInvariant();

                switch (shareType)
                {
                    case "DESKTOP":
                        shareSettings = ParseAndValidateDesktopContentShareSettings(jsonSettings);
                        break;

                    case "APPLICATION":
                        shareSettings = ParseAndValidateApplicationContentShareSettings(jsonSettings);
                        break;

                    case "WINDOW":
                        shareSettings = ParseAndValidateWindowContentShareSettings(jsonSettings);
                        break;
                }

                if (shareSettings != null)
                {
                    JToken optionalSetting;
                    if (jsonSettings.TryGetValue("sharingBorderSettings", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                    {
                        shareSettings.SharingBorderSettings = optionalSetting.ToObject<SharingBorderSettings>();
                    }

                    // This fallback runs both when "sharingBorderSettings" is absent and when it
                    // deserialises to null, for example a JSON null. In either case the border is
                    // built from the flat top-level keys.
                    if (shareSettings.SharingBorderSettings == null)
                    {
                        shareSettings.SharingBorderSettings = new SharingBorderSettings
                        {
                            ShowSharingBorder = jsonSettings.ValueOrDefault("showSharingBorder", false),
                            DesktopSharingTitleFormat = jsonSettings.ValueOrEmptyString("desktopSharingTitleFormat"),
                            AppSharingTitleFormat = jsonSettings.ValueOrEmptyString("appSharingTitleFormat"),
                            WinSharingTitleFormat = jsonSettings.ValueOrEmptyString("winSharingTitleFormat"),
                            SharingBorderTitleText = jsonSettings.ValueOrEmptyString("sharingBorderTitleText"),
                            SharingBorderStopText = jsonSettings.ValueOrEmptyString("sharingBorderStopText"),
                            SharingBorderStopRdcText = jsonSettings.ValueOrEmptyString("sharingBorderStopRdcText")
                        };
                    }

                    // Value<bool> returns false when either key is missing, so audio sharing and
                    // local playback are off unless explicitly set.
                    shareSettings.EnableAudioSharing = jsonSettings.Value<bool>("enableAudioSharing");
                    shareSettings.AudioShareSettings = new AudioContentShareSettings
                    {
                        EnableLocalAudioPlayback = jsonSettings.Value<bool>("enableLocalAudioPlayback")
                    };
                    return shareSettings;
                }
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse the content share settings", ex);
            }

            return null;
        }

        /// <summary>
        /// Parses the content share settings for display from the necessary JSON settings and returns a <see cref="ContentShareSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the object.</param>
        /// <returns>Returns an initialized <see cref="ContentShareSettings"/> object.</returns>
        public static ContentShareSettings ParseAndValidateDesktopContentShareSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse desktop content share settings");
            }

            try
            {
                string monitorDeviceName = ParseDeviceName(jsonSettings);
                if (string.IsNullOrEmpty(monitorDeviceName))
                {
                    return null;
                }

                ContentShareSettings shareSettings = new ContentShareSettings
                {
                    ShareType = ContentShareType.Desktop,
                    MonitorDeviceName = monitorDeviceName
                };

                return shareSettings;
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse the desktop content share settings", ex);
            }
        }

        /// <summary>
        /// Parses the application content share settings from the necessary JSON settings and returns a <see cref="ContentShareSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the object.</param>
        /// <returns>Returns an initialized <see cref="ContentShareSettings"/> object.</returns>
        public static ContentShareSettings ParseAndValidateApplicationContentShareSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse application content share settings");
            }

            try
            {
                string monitorDeviceName = ParseDeviceName(jsonSettings);
                if (string.IsNullOrEmpty(monitorDeviceName))
                {
                    return null;
                }

                int? appId = ParseAppId(jsonSettings);
                if (!appId.HasValue)
                {
                    return null;
                }

                // A present but non-positive appId is treated like a missing one, so application
                // sharing always carries a positive id.
                if (appId <= 0)
                {
                    return null;
                }

                string appName = ParseAppName(jsonSettings);

                ContentShareSettings shareSettings = new ContentShareSettings
                {
                    ShareType = ContentShareType.Application,
                    MonitorDeviceName = monitorDeviceName,
                    AppSharing = new ApplicationSharingSettings
                    {
                        AppId = appId.Value,
                        ApplicationName = appName
                    }
                };

                return shareSettings;
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse the desktop content share settings", ex);
            }
        }

        /// <summary>
        /// Parses the window content share settings from the necessary JSON settings and returns a <see cref="ContentShareSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the object.</param>
        /// <returns>Returns an initialized <see cref="ContentShareSettings"/> object.</returns>
        public static ContentShareSettings ParseAndValidateWindowContentShareSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse window content share settings");
            }

            try
            {
                ulong? windowHandle = ParseWindowHandle(jsonSettings);
                if (!windowHandle.HasValue)
                {
                    return null;
                }

                // A zero handle is rejected the same way as a missing one. The remaining fields
                // below are optional for window sharing and fall back to empty strings, 0 or
                // false.
                if (windowHandle == 0)
                {
                    return null;
                }

                string windowTitle = ParseWindowTitle(jsonSettings);
                bool? excludeTitleBar = ParseExcludeTitleBar(jsonSettings);

                string monitorDeviceName = ParseDeviceName(jsonSettings);
                int? appId = ParseAppId(jsonSettings);
                string appName = ParseAppName(jsonSettings);

                ContentShareSettings shareSettings = new ContentShareSettings
                {
                    ShareType = ContentShareType.Window,
                    MonitorDeviceName = monitorDeviceName,
                    AppSharing = new ApplicationSharingSettings
                    {
                        AppId = appId.GetValueOrDefault(),
                        ApplicationName = appName
                    },
                    WinSharing = new WindowSharingSettings
                    {
                        WindowHandle = windowHandle.Value,
                        WindowTitle = windowTitle,
                        ExcludeTitleBarFromCapture = excludeTitleBar.GetValueOrDefault()
                    }
                };

                return shareSettings;
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse the window content share settings", ex);
            }
        }

        /// <summary>
        /// Parses the content share device name value from the necessary JSON settings and returns it as a string.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the value.</param>
        /// <returns>Returns the device or monitor name as a string from the JSON data.</returns>
        public static string ParseDeviceName(JObject jsonSettings)
        {
            // A null object gives an empty string instead of throwing, unlike the parsers above.
            return jsonSettings == null
                ? string.Empty
                : jsonSettings.ValueOrEmptyString("deviceName");
        }

        /// <summary>
        /// Parses the content share monitor number from the necessary JSON settings and returns it as an int.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the value.</param>
        /// <returns>Returns the monitor number from the JSON data.</returns>
        public static int? ParseMonitorNumber(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                return null;
            }

            JToken optionalSetting;
            // An absent key gives null, distinct from a present key, which falls back to 0 when
            // its value cannot be read.
            if (!jsonSettings.TryGetValue("monitorNumber", StringComparison.OrdinalIgnoreCase, out optionalSetting))
            {
                return null;
            }

            return jsonSettings.ValueOrDefault("monitorNumber", 0);
        }

        /// <summary>
        /// Parses the content share application id from the necessary JSON settings and returns it as an int.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the value.</param>
        /// <returns>Returns the application id from the JSON data.</returns>
        public static int? ParseAppId(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                return null;
            }

            JToken optionalSetting;
            // Null means the key is absent. Callers use this to tell "not given" apart from an
            // explicit 0.
            if (!jsonSettings.TryGetValue("appId", StringComparison.OrdinalIgnoreCase, out optionalSetting))
            {
                return null;
            }

            return jsonSettings.ValueOrDefault("appId", 0);
        }

        /// <summary>
        /// Parses the content share application name from the necessary JSON settings and returns it as a string.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the value.</param>
        /// <returns>Returns the application name from the JSON data.</returns>
        public static string ParseAppName(JObject jsonSettings)
        {
            return jsonSettings == null
                ? string.Empty
                : jsonSettings.ValueOrEmptyString("appName");
        }

        /// <summary>
        /// Parses the content share window handle from the necessary JSON settings and returns it as a ulong.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the value.</param>
        /// <returns>Returns the window handle from the JSON data.</returns>
        public static ulong? ParseWindowHandle(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                return null;
            }

            JToken optionalSetting;
            // Null means the key is absent, which window sharing treats the same as a zero handle.
            if (!jsonSettings.TryGetValue("windowHandle", StringComparison.OrdinalIgnoreCase, out optionalSetting))
            {
                return null;
            }

            return jsonSettings.ValueOrDefault("windowHandle", 0ul);
        }

        /// <summary>
        /// Parses the content share window title from the necessary JSON settings and returns it as a string.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the value.</param>
        /// <returns>Returns the window title from the JSON data.</returns>
        public static string ParseWindowTitle(JObject jsonSettings)
        {
            return jsonSettings == null
                ? string.Empty
                : jsonSettings.ValueOrEmptyString("windowTitle");
        }

        /// <summary>
        /// Parses the content share exclude title bar from the necessary JSON settings and returns it as a bool.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the value.</param>
        /// <returns>Returns the exclude title bar value from the JSON data.</returns>
        public static bool? ParseExcludeTitleBar(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                return null;
            }

            JToken optionalSetting;
            // An absent key gives null, which callers turn into false through GetValueOrDefault.
            if (!jsonSettings.TryGetValue("excludeTitleBar", StringComparison.OrdinalIgnoreCase, out optionalSetting))
            {
                return null;
            }

            return jsonSettings.ValueOrDefault("excludeTitleBar", false);
        }

        /// <summary>
        /// Serializes the media session connect settings from the necessary .NET Framework settings and returns a <see cref="JObject"/> object.
        /// </summary>
        /// <param name="settings">The collection of settings used to serialize the object.</param>
        /// <returns>Returns a <see cref="JObject"/> object with the necessary settings according to
        /// the .NET Framework data that is stored inside the media session connect settings.</returns>
        public static JObject SerializeMediaSessionConnectSettings(MediaSessionConnectSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings),
                    $"Failed to serialize media session settings");
            }

            // MeetingParticipant and MediaArchitectureSettings are dereferenced without checks, so
            // both must be non-null on the settings passed in. The key names mirror those read by
            // ParseMediaSessionConnectSettings so that the output can be parsed back.
            var mediaSessionConnectSettings = new JObject
            {
                ["meetingNumericId"] = settings.MeetingId,
                ["meetingGuid"] = settings.MeetingGuid,
                ["pairingCode"] = settings.MeetingUri,
                ["endpointName"] = settings.MeetingParticipant.DisplayName,
                ["endpointGuid"] = settings.MeetingParticipant.Id,
                ["version"] = settings.MediaArchitectureSettings.Version
            };

            // Flow-state keys are written only when a flow state exists. A reader then falls back
            // to its own defaults, with audio and video unmuted and remote media enabled.
            if (settings.MediaFlowState != null)
            {
                mediaSessionConnectSettings["outgoingAudioMuted"] = settings.MediaFlowState.OutgoingAudioMuted;
                mediaSessionConnectSettings["outgoingVideoMuted"] = settings.MediaFlowState.OutgoingVideoMuted;
                mediaSessionConnectSettings["remoteAudioEnabled"] = settings.MediaFlowState.RemoteAudioEnabled;
                mediaSessionConnectSettings["remoteVideoEnabled"] = settings.MediaFlowState.RemoteVideoEnabled;
            }

            return mediaSessionConnectSettings;
        }

        /// <summary>
        /// Parse the audio device statistics from the necessary JSON structure and returns a <see cref="AudioDeviceStats"/> object value.
        /// </summary>
        /// <param name="value">The JSON data structure to parse the value from.</param>
        /// <returns>The <see cref="AudioDeviceStats"/> object value from the result of parsing the given JSON object data.</returns>
        public static AudioDeviceStats ParseAudioDeviceStatistics(JObject value)
        {
            // Null input returns null, matching the failure result, so callers must treat null as
            // "no statistics".
            if (value == null)
            {
                return null;
            }

            try
            {
                // Round-tripping through a string lets JsonConvert apply its default
                // deserialisation rules. Any failure, including malformed input, is reported as
                // null instead of an exception.
                return JsonConvert.DeserializeObject<AudioDeviceStats>(value.ToString());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the <see cref="VideoFrameCacheFilterSettings"/> for the <see cref="MediaSessionConnectSettings"/> from the necessary JSON settings.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="VideoFrameCacheFilterSettings"/> object
        /// with the necessary settings according to the JSON data passed in.</returns>
        public static VideoFrameCacheFilterSettings ParseVideoFrameCacheFilterSettingsForMediaSession(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse video cache settings");
            }

            VideoFrameCacheFilterSettings cacheFilterSettings;

            try
            {
                // An explicit "videoFrameCacheFilterSettings" object takes precedence over the
                // boolean flag. The flag is read only when that object is absent or deserialises
                // to null. If neither is given, the result is null and the builder receives null.
                cacheFilterSettings = ParseVideoFrameCacheFilterSettings(jsonSettings);
                if (cacheFilterSettings == null)
                {
                    // Value<bool> gives false for a missing key, so caching of all participants is
                    // switched on only when the flag is present and true.
                    var enableRemoteVideoFrameCaching = jsonSettings.Value<bool>("enableRemoteVideoFrameCaching");
                    if (enableRemoteVideoFrameCaching)
                    {
                        cacheFilterSettings = new VideoFrameCacheFilterSettings(VideoFrameCacheFilterProfile.AllParticipants);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse video cache filter settings", ex);
            }

            return cacheFilterSettings;
        }

        /// <summary>
        /// Parses the <see cref="VideoFrameCacheFilterSettings"/> from the necessary JSON settings.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="VideoFrameCacheFilterSettings"/> object
        /// with the necessary settings according to the JSON data passed in.</returns>
        public static VideoFrameCacheFilterSettings ParseVideoFrameCacheFilterSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse video cache settings");
            }

            VideoFrameCacheFilterSettings cacheFilterSettings = null;

            try
            {
                JToken optionalSetting;
                // The key is matched case-insensitively. An absent key returns null so that the
                // caller can apply its own fallback.
                if (jsonSettings.TryGetValue("videoFrameCacheFilterSettings", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    cacheFilterSettings = optionalSetting.ToObject<VideoFrameCacheFilterSettings>();
                }
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse video cache filter settings", ex);
            }

            return cacheFilterSettings;
        }

        /// <summary>
        /// Parses the <see cref="VideoFrameCacheSettings"/> from the necessary JSON settings.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <returns>Returns a <see cref="VideoFrameCacheSettings"/> object
        /// with the necessary settings according to the JSON data passed in.</returns>
        public static VideoFrameCacheSettings ParseVideoFrameCacheSettings(JObject jsonSettings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse video cache settings");
            }

            VideoFrameCacheSettings cacheSettings = null;

            try
            {
                JToken optionalSetting;
                // An absent key returns null so that the caller can substitute defaults.
                if (jsonSettings.TryGetValue("videoFrameCacheSettings", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    cacheSettings = optionalSetting.ToObject<VideoFrameCacheSettings>();
                }
            }
            catch (Exception ex)
            {
                throw new DataSerializationException($"Failed to parse video cache settings", ex);
            }

            return cacheSettings;
        }

        /// <summary>
        /// Parses the video frame cache settings from the necessary JSON settings and stores them in the initialization settings.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <param name="settings"><see cref="MediaClientInitializationSettings"/> object to hold the resulting video frame cache settings.</param>
        private static void ParseVideoFrameCacheSettings(JObject jsonSettings, MediaClientInitializationSettings settings)
        {
            // A missing key gives default cache settings, so VideoFrameCacheSettings is never null
            // after initialization parsing.
            var videoFrameCacheSettings = ParseVideoFrameCacheSettings(jsonSettings);
            if (videoFrameCacheSettings == null)
            {
                videoFrameCacheSettings = new VideoFrameCacheSettings();
            }

            settings.VideoFrameCacheSettings = videoFrameCacheSettings;
        }

        /// <summary>
        /// Parses the video capture settings from the necessary JSON settings and returns a <see cref="VideoCaptureSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <param name="settings"><see cref="MediaClientInitializationSettings"/> object to hold the resulting video capture settings.</param>
        private static void ParseVideoCaptureSettings(JObject jsonSettings, MediaClientInitializationSettings settings)
        {
            // An existing capture settings object is reused, so values set earlier survive keys
            // that are absent here.
            if (settings.VideoCaptureSettings == null)
            {
                settings.VideoCaptureSettings = new VideoCaptureSettings();
            }

            var frameworkType = jsonSettings.ValueOrEmptyString("captureSessionType");
            if (!string.IsNullOrWhiteSpace(frameworkType))
            {
                VideoCaptureFrameworkType captureFramework;
                // An unrecognised value falls back to MediaFoundation, while an empty value leaves
                // the framework already on the settings untouched. Enum.TryParse here is
                // case-sensitive and also accepts numeric strings, for example "1".
                if (!Enum.TryParse(frameworkType, out captureFramework))
                {
                    captureFramework = VideoCaptureFrameworkType.MediaFoundation;
                }

                settings.VideoCaptureSettings.VideoCaptureFramework = captureFramework;
            }

            // mirrorView is read as a string and parsed with bool.TryParse, which accepts
            // "true"/"false" in any letter case. Any other text leaves MirrorViewMode unchanged.
            var mirrorView = jsonSettings.ValueOrEmptyString("mirrorView");
            if (!string.IsNullOrWhiteSpace(mirrorView))
            {
                bool mirrorViewValue;
                if (bool.TryParse(mirrorView, out mirrorViewValue))
                {
                    settings.VideoCaptureSettings.MirrorViewMode = mirrorViewValue
                        ? MirrorViewMode.Mirrored
                        : MirrorViewMode.NotMirrored;
                }
            }
        }

        /// <summary>
        /// Parses the screen capture settings from the necessary JSON settings and returns a <see cref="ScreenCaptureSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the object.</param>
        /// <param name="settings"><see cref="MediaClientInitializationSettings"/> object to hold the resulting screen capture settings.</param>
        private static void ParseScreenCaptureSettings(JObject jsonSettings, MediaClientInitializationSettings settings)
        {
            var capturerAppPath = jsonSettings.ValueOrEmptyString("capturerAppPath");
            // Without a capturer path, ScreenCaptureSettings is left exactly as it was, possibly
            // null; avoidWindowFiltering is ignored in that case.
            if (string.IsNullOrWhiteSpace(capturerAppPath))
            {
                return;
            }

            var avoidWindowFiltering = jsonSettings.ValueOrDefault<bool>("avoidWindowFiltering");

            if (settings.ScreenCaptureSettings == null)
            {
                settings.ScreenCaptureSettings = new ScreenCaptureSettings();
            }

            settings.ScreenCaptureSettings.CapturerAppPath = capturerAppPath;
            settings.ScreenCaptureSettings.AvoidWindowFiltering = avoidWindowFiltering;
        }

        /// <summary>
        /// Parses the media render settings from the necessary JSON settings and returns a <see cref="VideoRenderSettings"/> object.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <param name="settings"><see cref="MediaClientInitializationSettings"/> object to hold the resulting media render settings.</param>
        private static void ParseMediaRenderSettings(JObject jsonSettings, MediaClientInitializationSettings settings)
        {
            // Both modes share one VideoRenderSettings object; whichever parser runs first creates
            // it and the second only sets its own field.
            ParseRenderCreateModeSetting(jsonSettings, settings);
            ParseRenderDeviceModeSetting(jsonSettings, settings);
        }

        /// <summary>
        /// Parses the create mode from the JSON settings and populates the proper field.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the object.</param>
        /// <param name="settings"><see cref="MediaClientInitializationSettings"/> object to hold the resulting render create mode.</param>
        private static void ParseRenderCreateModeSetting(JObject jsonSettings, MediaClientInitializationSettings settings)
        {
            var mode = jsonSettings.ValueOrEmptyString("renderCreateMode");
            if (string.IsNullOrWhiteSpace(mode))
            {
                return;
            }

            RenderCreateMode createMode;
            // A name that does not parse is ignored without error. VideoRenderSettings is created
            // only once a valid mode exists, so it stays null if neither render key parses.
            if (!Enum.TryParse(mode, out createMode))
            {
                return;
            }

            if (settings.VideoRenderSettings == null)
            {
                settings.VideoRenderSettings = new VideoRenderSettings();
            }

            settings.VideoRenderSettings.CreateMode = createMode;
        }

        /// <summary>
        /// Parses the device mode from the JSON settings and populates the proper field.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings to parse the object.</param>
        /// <param name="settings"><see cref="MediaClientInitializationSettings"/> object to hold the resulting render device mode.</param>
        private static void ParseRenderDeviceModeSetting(JObject jsonSettings, MediaClientInitializationSettings settings)
        {
            var mode = jsonSettings.ValueOrEmptyString("renderDeviceMode");
            if (string.IsNullOrWhiteSpace(mode))
            {
                return;
            }

            RenderDeviceMode deviceMode;
            if (!Enum.TryParse(mode, out deviceMode))
            {
                return;
            }

            if (settings.VideoRenderSettings == null)
            {
                settings.VideoRenderSettings = new VideoRenderSettings();
            }

            settings.VideoRenderSettings.DeviceMode = deviceMode;
        }

        /// <summary>
        /// Parses the media device manager settings from the necessary JSON settings and
        /// stores a <see cref="MediaDeviceManagerSettings"/> object in the initialization settings,
        /// or a default one if the JSON configuration is missing or invalid.
        /// </summary>
        /// <param name="jsonSettings">The collection of JSON settings used to parse the object.</param>
        /// <param name="settings"><see cref="MediaClientInitializationSettings"/> object to hold the resulting media device manager settings.</param>
        private static void ParseMediaDeviceManagerSettings(JObject jsonSettings, MediaClientInitializationSettings settings)
        {
            if (jsonSettings == null)
            {
                throw new ArgumentNullException(nameof(jsonSettings),
                    $"Failed to parse media device manager settings");
            }

            MediaDeviceManagerSettings managerSettings = null;

            try
            {
                JToken optionalSetting;
                // Errors in the custom settings are swallowed so that startup always gets a usable
                // default, unlike the other parsers, which wrap and rethrow.
                if (jsonSettings.TryGetValue("mediaDeviceManagerSettings", StringComparison.OrdinalIgnoreCase, out optionalSetting))
                {
                    managerSettings = optionalSetting.ToObject<MediaDeviceManagerSettings>();
                }
            }
            catch (Exception)
            {
                // Ignore any issues with the custom settings.
            }

            // A missing key, a JSON null, or a failed conversion all end in a default-constructed
            // instance, so this property is never left null.
            settings.MediaDeviceManagerSettings = managerSettings ?? new MediaDeviceManagerSettings();
        }

        /// <summary>
        /// Checks if the directory exists and will create the directory if instructed.
        /// </summary>
        /// <param name="directory">The directory object to validate the existence of.</param>
        /// <param name="create">Indicates to create a directory if it does not exist.</param>
        /// <returns>Returns true if the given directory exists, otherwise false.</returns>
        private static bool CheckDirectoryExists(string directory, bool create)
        {
            // Null, empty and whitespace-only paths are all rejected before any file system call.
            if (String.IsNullOrEmpty(directory) || (String.IsNullOrWhiteSpace(directory)))
            {
                return false;
            }

            // Paths containing characters invalid for the platform are rejected before touching
            // the file system, since Directory calls would throw on them.
            if (directory.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            // Any I/O or permission failure, including a failed create, is reported as false
            // instead of being thrown.
            try
            {
                if (!Directory.Exists(directory))
                {
                    if (create)
                    {
                        Directory.CreateDirectory(directory);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            // True is also returned when the directory is missing and create is false.
            return true;
        }
        #endregion
    }
}
