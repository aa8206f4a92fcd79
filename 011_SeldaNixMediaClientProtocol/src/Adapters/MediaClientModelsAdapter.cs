/*
 * Converts the media client's DTO models to and from their Protobuf messages through paired
 * extension methods: each ToProto builds a new message from a DTO, and each ToModel builds a new
 * DTO from a message. Composite types convert by calling the converters of their members, so a
 * whole settings or statistics tree is translated in one call and each child is handled by its own
 * overload. Most converters return null for a null argument. A few return a sentinel such as
 * Invalid or a default-constructed DTO instead, and several ToProto methods use the argument with
 * no null check at all. Collections are copied through the ModelToProto and ProtoToModel helpers
 * with a per-element lambda, and most text fields pass through Safe() in both directions. The
 * class keeps no fields, so its methods can be called in any order and from any thread without
 * sharing anything between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Extensions;
using SeldaNix.MediaClient.Protocol.Protobuf;

using DTOKeys = SeldaNix.MediaClient.DTOs.Keys;
using AppSharingSettingsDTO = SeldaNix.MediaClient.DTOs.ApplicationSharingSettings;
using AppSharingSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.ApplicationSharingSettings;
using AudioConferenceRequestDTO = SeldaNix.MediaClient.DTOs.AudioConferenceRequest;
using AudioConferenceRequestProto = SeldaNix.MediaClient.Protocol.Protobuf.AudioConferenceRequest;
using AudioConferenceSettingDTO = SeldaNix.MediaClient.DTOs.AudioConferenceSetting;
using AudioConferenceSettingProto = SeldaNix.MediaClient.Protocol.Protobuf.AudioConferenceSetting;
using AudioContentShareSettingsDTO = SeldaNix.MediaClient.DTOs.AudioContentShareSettings;
using AudioContentShareSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareSettings;
using AudioDeviceStatsDTO = SeldaNix.MediaClient.DTOs.AudioDeviceStats;
using AudioDeviceStatsProto = SeldaNix.MediaClient.Protocol.Protobuf.AudioDeviceStats;
using AudioDeviceVolumeDTO = SeldaNix.MediaClient.DTOs.AudioDeviceVolume;
using AudioDeviceVolumeProto = SeldaNix.MediaClient.Protocol.Protobuf.AudioDeviceVolume;
using AudioFilePlaybackSettingsDTO = SeldaNix.MediaClient.DTOs.AudioFilePlaybackSettings;
using AudioFilePlaybackSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.AudioFilePlaybackSettings;
using AudioStreamStatsDTO = SeldaNix.MediaClient.DTOs.AudioStreamStats;
using AudioStreamStatsProto = SeldaNix.MediaClient.Protocol.Protobuf.AudioStreamStats;
using AudioSystemSettingsDTO = SeldaNix.MediaClient.DTOs.AudioSystemSettings;
using AudioSystemSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.AudioSystemSettings;
using AudioVolumeDTO = SeldaNix.MediaClient.DTOs.AudioVolume;
using AudioVolumeProto = SeldaNix.MediaClient.Protocol.Protobuf.AudioVolume;
using ContentShareGeometryDTO = SeldaNix.MediaClient.DTOs.ContentShareGeometry;
using ContentShareGeometryProto = SeldaNix.MediaClient.Protocol.Protobuf.ContentShareGeometry;
using ContentShareInfoDTO = SeldaNix.MediaClient.DTOs.ContentShareInfo;
using ContentShareInfoProto = SeldaNix.MediaClient.Protocol.Protobuf.ContentShareInfo;
using ContentShareParticipantInfoDTO = SeldaNix.MediaClient.DTOs.ContentShareParticipantInfo;
using ContentShareParticipantInfoProto = SeldaNix.MediaClient.Protocol.Protobuf.ContentShareParticipantInfo;
using ContentShareSettingsDTO = SeldaNix.MediaClient.DTOs.ContentShareSettings;
using ContentShareSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.ContentShareSettings;
using CollaborationObjectDTO = SeldaNix.MediaClient.DTOs.Rdc.CollaborationObject;
using CollaborationObjectProto = SeldaNix.MediaClient.Protocol.Protobuf.SendCollaborationEventsRequest.Types.CollaborationObject;
using KeyboardCollaborationObjectDTO = SeldaNix.MediaClient.DTOs.Rdc.KeyboardCollaborationObject;
using KeyboardCollaborationObjectProto = SeldaNix.MediaClient.Protocol.Protobuf.SendCollaborationEventsRequest.Types.KeyboardCollaborationObject;
using MouseCollaborationObjectDTO = SeldaNix.MediaClient.DTOs.Rdc.MouseCollaborationObject;
using MouseCollaborationObjectProto = SeldaNix.MediaClient.Protocol.Protobuf.SendCollaborationEventsRequest.Types.MouseCollaborationObject;
using ClipboardCollaborationObjectDTO = SeldaNix.MediaClient.DTOs.Rdc.ClipboardCollaborationObject;
using ClipboardCollaborationObjectProto = SeldaNix.MediaClient.Protocol.Protobuf.SendCollaborationEventsRequest.Types.ClipboardCollaborationObject;
using RdcRequestSettingsDTO = SeldaNix.MediaClient.DTOs.Rdc.RdcRequestSettings;
using RdcRequestSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.RdcRequestSettings;
using RdcGrantSettingsDTO = SeldaNix.MediaClient.DTOs.Rdc.RdcGrantSettings;
using RdcGrantSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.RdcGrantSettings;
using CrashDumpSettingsDTO = SeldaNix.MediaClient.DTOs.CrashDumpSettings;
using CrashDumpSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.CrashDumpSettings;
using CrashHandlerSettingsDTO = SeldaNix.MediaClient.DTOs.CrashHandlerSettings;
using CrashHandlerSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.CrashHandlerSettings;
using CrashReporterSettingsDTO = SeldaNix.MediaClient.DTOs.CrashReporterSettings;
using CrashReporterSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.CrashReporterSettings;
using CSRCKeyDTO = SeldaNix.MediaClient.DTOs.CSRCKey;
using CSRCKeyProto = SeldaNix.MediaClient.Protocol.Protobuf.CSRCKey;
using DCPSettingsDTO = SeldaNix.MediaClient.DTOs.DCPSettings;
using DCPSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.DCPSettings;
using DeviceSharingSettingsDTO = SeldaNix.MediaClient.DTOs.DeviceSharingSettings;
using DeviceSharingSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.DeviceSharingSettings;
using DisplayDeviceDTO = SeldaNix.MediaClient.DTOs.DisplayDevice;
using DisplayDeviceProto = SeldaNix.MediaClient.Protocol.Protobuf.DisplayDevice;
using DisplayDeviceSetDTO = SeldaNix.MediaClient.DTOs.DisplayDeviceSet;
using DisplayDeviceSetProto = SeldaNix.MediaClient.Protocol.Protobuf.DisplayDeviceSet;
using MediaArchitectureSettingsDTO = SeldaNix.MediaClient.DTOs.MediaArchitectureSettings;
using MediaArchitectureSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaArchitectureSettings;
using MediaAttributesDTO = SeldaNix.MediaClient.DTOs.MediaAttributes;
using MediaAttributesProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaAttributes;
using MediaSessionAttributeDTO = SeldaNix.MediaClient.DTOs.MediaSessionAttribute;
using MediaSessionAttributeProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionAttribute;
using HidDeviceManagerSettingsDTO = SeldaNix.MediaClient.DTOs.HidDeviceManagerSettings;
using HidDeviceManagerSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.HidDeviceManagerSettings;
using MediaDeviceManagerSettingsDTO = SeldaNix.MediaClient.DTOs.MediaDeviceManagerSettings;
using MediaDeviceManagerSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceManagerSettings;
using MediaClientInitializationSettingsDTO = SeldaNix.MediaClient.DTOs.MediaClientInitializationSettings;
using MediaClientInitializationSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializationSettings;
using MediaClientSettingsDTO = SeldaNix.MediaClient.DTOs.MediaClientSettings;
using MediaClientSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaClientSettings;
using MediaConfigFileSettingsDTO = SeldaNix.MediaClient.DTOs.MediaConfigFileSettings;
using MediaConfigFileSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaConfigFileSettings;
using MediaConstraintsDTO = SeldaNix.MediaClient.DTOs.MediaConstraints;
using MediaConstraintsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaConstraints;
using MediaConfigSettingsDTO = SeldaNix.MediaClient.DTOs.MediaConfigSettings;
using MediaConfigSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaConfigSettings;
using MediaDegradationSettingsDTO = SeldaNix.MediaClient.DTOs.MediaDegradationSettings;
using MediaDegradationSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaDegradationSettings;
using MediaDeviceDTO = SeldaNix.MediaClient.DTOs.MediaDevice;
using MediaDeviceProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaDevice;
using MediaDeviceSelectionDTO = SeldaNix.MediaClient.DTOs.MediaDeviceSelection;
using MediaDeviceSelectionProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceSelection;
using MediaDeviceCollectionDTO = SeldaNix.MediaClient.DTOs.MediaDeviceCollection;
using MediaDeviceCollectionProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceCollection;
using MediaDeviceKeyDTO = SeldaNix.MediaClient.DTOs.MediaDeviceKey;
using MediaDeviceKeyProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceKey;
using MediaDebugSettingsDTO = SeldaNix.MediaClient.DTOs.MediaDebugSettings;
using MediaDebugSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaDebugSettings;
using MediaFlowStateDTO = SeldaNix.MediaClient.DTOs.MediaFlowState;
using MediaFlowStateProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaFlowState;
using MediaLogSettingsDTO = SeldaNix.MediaClient.DTOs.MediaLogSettings;
using MediaLogSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaLogSettings;
using MediaPlatformSettingsDTO = SeldaNix.MediaClient.DTOs.MediaPlatformSettings;
using MediaPlatformSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaPlatformSettings;
using MediaSessionAudioStatisticsDTO = SeldaNix.MediaClient.DTOs.MediaSessionAudioStatistics;
using MediaSessionAudioStatisticsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionAudioStatistics;
using MediaSessionConnectSettingsDTO = SeldaNix.MediaClient.DTOs.MediaSessionConnectSettings;
using MediaSessionConnectSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionConnectSettings;
using MediaSessionDisconnectInfoDTO = SeldaNix.MediaClient.DTOs.MediaSessionDisconnectInfo;
using MediaSessionDisconnectInfoProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionDisconnectInfo;
using MediaSessionInfoDTO = SeldaNix.MediaClient.DTOs.MediaSessionInfo;
using MediaSessionInfoProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionInfo;
using MediaSessionStatisticsDTO = SeldaNix.MediaClient.DTOs.MediaSessionStatistics;
using MediaSessionStatisticsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionStatistics;
using MediaSessionVideoStatisticsDTO = SeldaNix.MediaClient.DTOs.MediaSessionVideoStatistics;
using MediaSessionVideoStatisticsProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionVideoStatistics;
using MediaStreamKeyDTO = SeldaNix.MediaClient.DTOs.MediaStreamKey;
using MediaStreamKeyProto = SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamKey;
using MeetingCapabilitiesDTO = SeldaNix.MediaClient.DTOs.MeetingCapabilities;
using MeetingCapabilitiesProto = SeldaNix.MediaClient.Protocol.Protobuf.MeetingCapabilities;
using MeetingParticipantDTO = SeldaNix.MediaClient.DTOs.MeetingParticipant;
using MeetingParticipantProto = SeldaNix.MediaClient.Protocol.Protobuf.MeetingParticipant;
using PairedMediaDeviceDTO = SeldaNix.MediaClient.DTOs.PairedMediaDevice;
using PairedMediaDeviceProto = SeldaNix.MediaClient.Protocol.Protobuf.PairedMediaDevice;
using PhotoCaptureSettingsDTO = SeldaNix.MediaClient.DTOs.PhotoCaptureSettings;
using PhotoCaptureSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.PhotoCaptureSettings;
using CapturedPhotoFileDTO = SeldaNix.MediaClient.DTOs.CapturedPhotoFile;
using CapturedPhotoFileProto = SeldaNix.MediaClient.Protocol.Protobuf.CapturedPhotoFile;
using CapturedPhotoChunkDescriptorDTO = SeldaNix.MediaClient.DTOs.CapturedPhotoChunkDescriptor;
using CapturedPhotoChunkDescriptorProto = SeldaNix.MediaClient.Protocol.Protobuf.CapturedPhotoChunkDescriptor;
using PropertyObjectDTO = SeldaNix.MediaClient.DTOs.PropertyObject;
using PropertyObjectProto = SeldaNix.MediaClient.Protocol.Protobuf.PropertyObject;
using SharingBorderSettingsDTO = SeldaNix.MediaClient.DTOs.SharingBorderSettings;
using SharingBorderSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.SharingBorderSettings;
using ScreenCaptureSettingsDTO = SeldaNix.MediaClient.DTOs.ScreenCaptureSettings;
using ScreenCaptureSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.ScreenCaptureSettings;
using StreamKeyDTO = SeldaNix.MediaClient.DTOs.StreamKey;
using StreamKeyProto = SeldaNix.MediaClient.Protocol.Protobuf.StreamKey;
using TurnServerDTO = SeldaNix.MediaClient.DTOs.TurnServer;
using TurnServerProto = SeldaNix.MediaClient.Protocol.Protobuf.TurnServer;
using TurnServerSettingsDTO = SeldaNix.MediaClient.DTOs.TurnServerSettings;
using TurnServerSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.TurnServerSettings;
using VariantObjectDTO = SeldaNix.MediaClient.DTOs.VariantObject;
using VariantObjectProto = SeldaNix.MediaClient.Protocol.Protobuf.VariantObject;
using VideoCaptureInfoDTO = SeldaNix.MediaClient.DTOs.VideoCaptureInfo;
using VideoCaptureInfoProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoCaptureInfo;
using VideoCaptureResolutionDTO = SeldaNix.MediaClient.DTOs.VideoCaptureResolution;
using VideoCaptureResolutionProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoCaptureResolution;
using VideoCaptureSettingsDTO = SeldaNix.MediaClient.DTOs.VideoCaptureSettings;
using VideoCaptureSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoCaptureSettings;
using VideoFileInfoDTO = SeldaNix.MediaClient.DTOs.VideoFileInfo;
using VideoFileInfoProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoFileInfo;
using VideoFrameDataDTO = SeldaNix.MediaClient.DTOs.VideoFrameData;
using VideoFrameDataProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoFrameData;
using VideoFrameFormatDTO = SeldaNix.MediaClient.DTOs.VideoFrameFormat;
using VideoFrameFormatProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoFrameFormat;
using VideoFrameSizeDTO = SeldaNix.MediaClient.DTOs.VideoFrameSize;
using VideoFrameSizeProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoFrameSize;
using VideoParametersDTO = SeldaNix.MediaClient.DTOs.VideoParameters;
using VideoParametersProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoParameters;
using VideoFrameCacheFilterSettingsDTO = SeldaNix.MediaClient.DTOs.VideoFrameCacheFilterSettings;
using VideoFrameCacheFilterSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoFrameCacheFilterSettings;
using VideoFrameCacheSettingsDTO = SeldaNix.MediaClient.DTOs.VideoFrameCacheSettings;
using VideoFrameCacheSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoFrameCacheSettings;
using VideoFrameParametersDTO = SeldaNix.MediaClient.DTOs.VideoFrameParameters;
using VideoFrameParametersProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoFrameParameters;
using VideoLightingEffectSettingsDTO = SeldaNix.MediaClient.DTOs.VideoLightingEffectSettings;
using VideoLightingEffectSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoLightingEffectSettings;
using VideoRenderSettingsDTO = SeldaNix.MediaClient.DTOs.VideoRenderSettings;
using VideoRenderSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoRenderSettings;
using VideoStreamConstraintsDTO = SeldaNix.MediaClient.DTOs.VideoStreamConstraints;
using VideoStreamConstraintsProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamConstraints;
using VideoStreamParametersDTO = SeldaNix.MediaClient.DTOs.VideoStreamParameters;
using VideoStreamParametersProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamParameters;
using VideoStreamLayoutSettingsDTO = SeldaNix.MediaClient.DTOs.VideoStreamLayoutSettings;
using VideoStreamLayoutSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamLayoutSettings;
using VideoStreamOccupancyGroupDTO = SeldaNix.MediaClient.DTOs.VideoStreamOccupancyGroup;
using VideoStreamOccupancyGroupProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamOccupancyGroup;
using VideoStreamRangeDTO = SeldaNix.MediaClient.DTOs.VideoStreamRange;
using VideoStreamRangeProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamRange;
using VideoStreamSpeakerGroupDTO = SeldaNix.MediaClient.DTOs.VideoStreamSpeakerGroup;
using VideoStreamSpeakerGroupProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamSpeakerGroup;
using VideoStreamStatsDTO = SeldaNix.MediaClient.DTOs.VideoStreamStats;
using VideoStreamStatsProto = SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats;
using WindowSharingSettingsDTO = SeldaNix.MediaClient.DTOs.WindowSharingSettings;
using WindowSharingSettingsProto = SeldaNix.MediaClient.Protocol.Protobuf.WindowSharingSettings;

namespace SeldaNix.MediaClient.Protocol.Adapters
{
    using DTOs = SeldaNix.MediaClient.DTOs;
    /// <summary>
    /// Every conversion is an extension method, so callers write value.ToProto() or value.ToModel()
    /// and the compiler picks the overload from the receiver's static type. That is why the DTO and
    /// Proto aliases above matter: many DTO and message types share a simple name across the two
    /// namespaces, and only the alias tells them apart. A new type needs both a DTO alias and a
    /// Proto alias before its pair can be added here without ambiguity.
    /// </summary>
    internal static class MediaClientModelsAdapter
    {
        /// <summary>
        /// AppId is copied unchanged while ApplicationName goes through Safe(). ToModel below
        /// applies the same treatment to each field, so the two directions stay symmetric, and a
        /// change to one side has to be repeated on the other.
        /// </summary>
        public static AppSharingSettingsProto ToProto(this AppSharingSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            AppSharingSettingsProto proto = new AppSharingSettingsProto
            {
                AppId = value.AppId,
                ApplicationName = value.ApplicationName.Safe(),
            };

            return proto;
        }

        /// <summary>
        /// Reverse of the method above. It builds a fresh DTO on every call, so the caller owns the
        /// result, and later changes to the DTO do not write back into the message it came from.
        /// </summary>
        public static AppSharingSettingsDTO ToModel(this AppSharingSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            AppSharingSettingsDTO model = new AppSharingSettingsDTO
            {
                AppId = value.AppId,
                ApplicationName = value.ApplicationName.Safe(), 
            };

            return model;
        }

        /// <summary>
        /// Direction is an enum converted by its own ToProto overload. Gain is assigned directly,
        /// which compiles only because the DTO's Gain type converts implicitly to the message
        /// field's type.
        /// </summary>
        public static AudioConferenceSettingProto ToProto(this AudioConferenceSettingDTO value)
        {
            if (value == null)
            {
                return null;
            }

            AudioConferenceSettingProto proto = new AudioConferenceSettingProto()
            {
                ConferenceGuid = value.ConferenceGuid,
                Direction = value.Direction.ToProto(),
                Gain = value.Gain,
            };

            return proto;
        }

        public static AudioConferenceSettingDTO ToModel(this AudioConferenceSettingProto value)
        {
            if (value == null)
            {
                return null;
            }

            // Gain is cast to int on this side only, so any narrowing between the message field
            // and the DTO happens here rather than in ToProto. A value that is exact on the wire
            // can therefore change on the way into the model.
            AudioConferenceSettingDTO model = new AudioConferenceSettingDTO()
            {
                ConferenceGuid = value.ConferenceGuid,
                Direction = value.Direction.ToModel(),
                Gain = (int)value.Gain,
            };

            return model;
        }

        /// <summary>
        /// RequestId is the only scalar. The settings list is not part of the object initializer
        /// and is added after construction.
        /// </summary>
        public static AudioConferenceRequestProto ToProto(this AudioConferenceRequestDTO value)
        {
            if (value == null)
            {
                return null;
            }

            AudioConferenceRequestProto proto = new AudioConferenceRequestProto()
            {
                RequestId = value.RequestId,
            };

            // The message's Settings repeated field is filled in place: ModelToProto walks the
            // DTO's settings and adds each one after converting it with the single-setting ToProto
            // above.
            value.Settings.ModelToProto(proto.Settings, model => model.ToProto());

            return proto;
        }

        public static AudioConferenceRequestDTO ToModel(this AudioConferenceRequestProto value)
        {
            if (value == null)
            {
                return null;
            }

            // Each message element becomes a DTO through the single-setting ToModel, and the
            // sequence is handed to AudioConferenceSettings.FromEnumerableList, which builds the
            // Settings value. Select is deferred, so the per-element conversions run only when
            // that factory enumerates the sequence, not at this line.
            AudioConferenceRequestDTO model = new AudioConferenceRequestDTO()
            {
                RequestId = value.RequestId,
                Settings = DTOs.AudioConferenceSettings.FromEnumerableList(
                    value.Settings.Select(proto => proto.ToModel())),
            };

            return model;
        }



        /// <summary>
        /// A single flag, EnableLocalAudioPlayback, maps straight across. Apart from the null
        /// argument there is nothing to normalise in either direction.
        /// </summary>
        public static AudioContentShareSettingsProto ToProto(this AudioContentShareSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            AudioContentShareSettingsProto proto = new AudioContentShareSettingsProto
            {
                EnableLocalAudioPlayback = value.EnableLocalAudioPlayback
            };

            return proto;
        }

        /// <summary>
        /// Mirror of the method above. The flag copies back unchanged, so a round trip through both
        /// methods keeps its value.
        /// </summary>
        public static AudioContentShareSettingsDTO ToModel(this AudioContentShareSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            AudioContentShareSettingsDTO model = new AudioContentShareSettingsDTO
            {
                EnableLocalAudioPlayback = value.EnableLocalAudioPlayback
            };

            return model;
        }

        /// <summary>
        /// Speaker and Microphone are converted independently by their own overloads. Whatever one
        /// of them becomes, including a null result, has no effect on the other.
        /// </summary>
        public static AudioDeviceStatsProto ToProto(this AudioDeviceStatsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            AudioDeviceStatsProto proto = new AudioDeviceStatsProto
            {
                Speaker = value.Speaker.ToProto(),
                Microphone = value.Microphone.ToProto()
            };

            return proto;
        }

        /// <summary>
        /// Reverse of the above. Each device side is rebuilt separately, so the DTO never shares a
        /// nested object between Speaker and Microphone.
        /// </summary>
        public static AudioDeviceStatsDTO ToModel(this AudioDeviceStatsProto value)
        {
            if (value == null)
            {
                return null;
            }

            AudioDeviceStatsDTO model = new AudioDeviceStatsDTO
            {
                Speaker = value.Speaker.ToModel(),
                Microphone = value.Microphone.ToModel()
            };

            return model;
        }

        /// <summary>
        /// MasterVolume and SessionVolume are separate nested values, each converted by its own
        /// overload. How a missing volume is represented on the other side is decided by that
        /// overload, not here.
        /// </summary>
        public static AudioDeviceVolumeProto ToProto(this AudioDeviceVolumeDTO value)
        {
            if (value == null)
            {
                return null;
            }

            AudioDeviceVolumeProto proto = new AudioDeviceVolumeProto
            {
                MasterVolume = value.MasterVolume.ToProto(),
                SessionVolume = value.SessionVolume.ToProto()
            };

            return proto;
        }

        /// <summary>
        /// Reads both volumes back through their ToModel overloads, in the same pairing as ToProto:
        /// MasterVolume with MasterVolume and SessionVolume with SessionVolume.
        /// </summary>
        public static AudioDeviceVolumeDTO ToModel(this AudioDeviceVolumeProto value)
        {
            if (value == null)
            {
                return null;
            }

            AudioDeviceVolumeDTO model = new AudioDeviceVolumeDTO
            {
                MasterVolume = value.MasterVolume.ToModel(),
                SessionVolume = value.SessionVolume.ToModel()
            };

            return model;
        }

        /// <summary>
        /// FilePath is copied directly rather than through Safe(), unlike most text fields in this
        /// class, and Loop is a plain flag. Nothing here checks that the path exists or is well
        /// formed.
        /// </summary>
        public static AudioFilePlaybackSettingsProto ToProto(this AudioFilePlaybackSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            AudioFilePlaybackSettingsProto proto = new AudioFilePlaybackSettingsProto
            {
                FilePath = value.FilePath,
                Loop = value.Loop
            };

            return proto;
        }

        /// <summary>
        /// Same two fields in reverse. FilePath again bypasses Safe(), so what arrives in the
        /// message is what the DTO receives.
        /// </summary>
        public static AudioFilePlaybackSettingsDTO ToModel(this AudioFilePlaybackSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            AudioFilePlaybackSettingsDTO model = new AudioFilePlaybackSettingsDTO
            {
                FilePath = value.FilePath,
                Loop = value.Loop
            };

            return model;
        }

        /// <summary>
        /// Eight counters are copied field for field, four per direction. For each of DownLink and
        /// UpLink the same four measures exist: jitter, lost packets, corrected packets and payload
        /// bytes.
        /// </summary>
        public static AudioStreamStatsProto ToProto(this AudioStreamStatsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            AudioStreamStatsProto proto = new AudioStreamStatsProto
            {
                DownLinkJitter = value.DownLinkJitter,
                DownLinkPacketLossCount = value.DownLinkPacketLossCount,
                DownLinkPacketCorrectedCount = value.DownLinkPacketCorrectedCount,
                DownLinkPayloadBytes = value.DownLinkPayloadBytes,
                UpLinkJitter = value.UpLinkJitter,
                UpLinkPacketLossCount = value.UpLinkPacketLossCount,
                UpLinkPacketCorrectedCount = value.UpLinkPacketCorrectedCount,
                UpLinkPayloadBytes = value.UpLinkPayloadBytes
            };

            return proto;
        }

        /// <summary>
        /// The same eight assignments in reverse. None of them is cast, so each DTO field type must
        /// accept the message type implicitly, and a type change on either side shows up as a
        /// compile error here rather than as a silent truncation.
        /// </summary>
        public static AudioStreamStatsDTO ToModel(this AudioStreamStatsProto value)
        {
            if (value == null)
            {
                return null;
            }

            AudioStreamStatsDTO model = new AudioStreamStatsDTO
            {
                DownLinkJitter = value.DownLinkJitter,
                DownLinkPacketLossCount = value.DownLinkPacketLossCount,
                DownLinkPacketCorrectedCount = value.DownLinkPacketCorrectedCount,
                DownLinkPayloadBytes = value.DownLinkPayloadBytes,
                UpLinkJitter = value.UpLinkJitter,
                UpLinkPacketLossCount = value.UpLinkPacketLossCount,
                UpLinkPacketCorrectedCount = value.UpLinkPacketCorrectedCount,
                UpLinkPayloadBytes = value.UpLinkPayloadBytes
            };

            return model;
        }

        /// <summary>
        /// The two debugging flags copy across. AudioCaptureMode is an enum converted by its own
        /// overload, which is where an unmapped value would be handled.
        /// </summary>
        public static AudioSystemSettingsProto ToProto(this AudioSystemSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            AudioSystemSettingsProto proto = new AudioSystemSettingsProto
            {
                EnableAudioDebugging = value.EnableAudioDebugging,
                EnableAudioStateDumping = value.EnableAudioStateDumping,
                AudioCaptureMode = value.AudioCaptureMode.ToProto()
            };

            return proto;
        }

        /// <summary>
        /// Read side of the audio system settings. It uses the same three fields, with the capture
        /// mode going back through its enum ToModel.
        /// </summary>
        public static AudioSystemSettingsDTO ToModel(this AudioSystemSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            AudioSystemSettingsDTO model = new AudioSystemSettingsDTO
            {
                EnableAudioDebugging = value.EnableAudioDebugging,
                EnableAudioStateDumping = value.EnableAudioStateDumping,
                AudioCaptureMode = value.AudioCaptureMode.ToModel()
            };

            return model;
        }

        public static AudioVolumeProto ToProto(this AudioVolumeDTO value)
        {
            if (value == null)
            {
                return null;
            }

            // The explicit double and float casts in this pair take a float volume to double and
            // back. Widening a float is exact, so 0.1f is sent as about 0.100000001490116, and the
            // float cast in ToModel restores exactly 0.1f.
            AudioVolumeProto proto = new AudioVolumeProto
            {
                IsMuted = value.IsMuted,
                Volume = (double)value.Volume,
            };

            return proto;
        }

        public static AudioVolumeDTO ToModel(this AudioVolumeProto value)
        {
            if (value == null)
            {
                return null;
            }

            // A double from the message is rounded to the nearest float here. A value written as a
            // double by another sender, such as 0.1, comes back as 0.1f and no longer equals the
            // original double. IsMuted is independent of Volume, so a muted volume still carries
            // its level.
            AudioVolumeDTO model = new AudioVolumeDTO
            {
                IsMuted = value.IsMuted,
                Volume = (float)value.Volume,
            };

            return model;
        }

        /// <summary>
        /// Only Bounds is carried. Its converter decides how a missing rectangle is represented in
        /// the message.
        /// </summary>
        public static ContentShareGeometryProto ToProto(this ContentShareGeometryDTO value)
        {
            if (value == null)
            {
                return null;
            }

            ContentShareGeometryProto proto = new ContentShareGeometryProto()
            {
                Bounds = value.Bounds.ToProto()
            };

            return proto;
        }

        /// <summary>
        /// Reverse of the above. Bounds is rebuilt by its ToModel overload rather than assigned by
        /// reference.
        /// </summary>
        public static ContentShareGeometryDTO ToModel(this ContentShareGeometryProto value)
        {
            if (value == null)
            {
                return null;
            }

            ContentShareGeometryDTO model = new ContentShareGeometryDTO
            {
                Bounds = value.Bounds.ToModel()
            };

            return model;
        }

        /// <summary>
        /// All share-mode details are converted whatever ShareType says: AppSharing, WinSharing and
        /// DeviceSharing are each translated. A null for the modes not in use is therefore what
        /// keeps them out of the message. MonitorDeviceName is the only text field and goes through
        /// Safe().
        /// </summary>
        public static ContentShareInfoProto ToProto(this ContentShareInfoDTO value)
        {
            if (value == null)
            {
                return null;
            }

            ContentShareInfoProto proto = new ContentShareInfoProto()
            {
                ShareType = value.ShareType.ToProto(),
                MonitorDeviceName = value.MonitorDeviceName.Safe(),
                AppSharing = value.AppSharing.ToProto(),
                WinSharing = value.WinSharing.ToProto(),
                DeviceSharing = value.DeviceSharing.ToProto(),
                AudioSharingEnabled = value.AudioSharingEnabled,
                AudioShareSettings = value.AudioShareSettings.ToProto(),
                SharingGeometry = value.SharingGeometry.ToProto(),
            };

            return proto;
        }

        /// <summary>
        /// Each sub-setting is read back independently of ShareType. Nothing here checks that the
        /// filled sub-setting matches the share type, so that consistency rests with whoever built
        /// the message.
        /// </summary>
        public static ContentShareInfoDTO ToModel(this ContentShareInfoProto value)
        {
            if (value == null)
            {
                return null;
            }

            ContentShareInfoDTO model = new ContentShareInfoDTO
            {
                ShareType = value.ShareType.ToModel(),
                MonitorDeviceName = value.MonitorDeviceName.Safe(),
                AppSharing = value.AppSharing.ToModel(),
                WinSharing = value.WinSharing.ToModel(),
                DeviceSharing = value.DeviceSharing.ToModel(),
                AudioSharingEnabled = value.AudioSharingEnabled,
                AudioShareSettings = value.AudioShareSettings.ToModel(),
                SharingGeometry = value.SharingGeometry.ToModel(),
            };

            return model;
        }

        /// <summary>
        /// ParticipantType is an enum mapped by its own overload, and ParticipantId goes through
        /// Safe() in both directions.
        /// </summary>
        public static ContentShareParticipantInfoProto ToProto(this ContentShareParticipantInfoDTO value)
        {
            if (value == null)
            {
                return null;
            }

            ContentShareParticipantInfoProto proto = new ContentShareParticipantInfoProto()
            {
                ParticipantType = value.ParticipantType.ToProto(),
                ParticipantId = value.ParticipantId.Safe(),
            };

            return proto;
        }

        /// <summary>
        /// Read side of the participant info. It uses the same two fields with the enum mapped back
        /// through ToModel.
        /// </summary>
        public static ContentShareParticipantInfoDTO ToModel(this ContentShareParticipantInfoProto value)
        {
            if (value == null)
            {
                return null;
            }

            ContentShareParticipantInfoDTO model = new ContentShareParticipantInfoDTO
            {
                ParticipantType = value.ParticipantType.ToModel(),
                ParticipantId = value.ParticipantId.Safe(),
            };

            return model;
        }

        /// <summary>
        /// Holds the share fields of ContentShareInfo plus SharingBorderSettings. The audio flag is
        /// named EnableAudioSharing here but AudioSharingEnabled in ContentShareInfo, so the two
        /// converters are not interchangeable even though most of their fields line up.
        /// </summary>
        public static ContentShareSettingsProto ToProto(this ContentShareSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            ContentShareSettingsProto proto = new ContentShareSettingsProto()
            {
                ShareType = value.ShareType.ToProto(),
                MonitorDeviceName = value.MonitorDeviceName.Safe(),
                AppSharing = value.AppSharing.ToProto(),
                WinSharing = value.WinSharing.ToProto(),
                DeviceSharing = value.DeviceSharing.ToProto(),
                SharingBorderSettings = value.SharingBorderSettings.ToProto(),
                EnableAudioSharing = value.EnableAudioSharing,
                AudioShareSettings = value.AudioShareSettings.ToProto(),
                SharingGeometry = value.SharingGeometry.ToProto()
            };

            return proto;
        }

        /// <summary>
        /// Each nested member is rebuilt through its own ToModel overload. A null nested setting in
        /// the message comes back as whatever that overload returns for null.
        /// </summary>
        public static ContentShareSettingsDTO ToModel(this ContentShareSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            ContentShareSettingsDTO model = new ContentShareSettingsDTO()
            {
                ShareType = value.ShareType.ToModel(),
                MonitorDeviceName = value.MonitorDeviceName.Safe(),
                AppSharing = value.AppSharing.ToModel(),
                WinSharing = value.WinSharing.ToModel(),
                DeviceSharing = value.DeviceSharing.ToModel(),
                SharingBorderSettings = value.SharingBorderSettings.ToModel(),
                EnableAudioSharing = value.EnableAudioSharing,
                AudioShareSettings = value.AudioShareSettings.ToModel(),
                SharingGeometry = value.SharingGeometry.ToModel()
            };

            return model;
        }

        #region SeldaNix.MediaClient.DTOs.Rdc
        /// <summary>
        /// Dispatches on the runtime subtype, because the message models the three kinds as a oneof
        /// in which exactly one of KeyboardObject, MouseObject and ClipboardObject is set. The type
        /// tests run in order and the first match wins. A CollaborationObjectDTO that is none of
        /// the three leaves proto null, so the caller gets null rather than a message with no case
        /// set.
        /// </summary>
        public static CollaborationObjectProto ToProto(this CollaborationObjectDTO value)
        {
            if (value == null)
            {
                return null;
            }

            CollaborationObjectProto proto = null;
            if (value is KeyboardCollaborationObjectDTO)
            {
                var keyboard = (KeyboardCollaborationObjectDTO)value;
                proto = new CollaborationObjectProto { KeyboardObject = keyboard.ToProto() };
            }
            else if (value is MouseCollaborationObjectDTO)
            {
                var mouse = (MouseCollaborationObjectDTO)value;
                proto = new CollaborationObjectProto { MouseObject = mouse.ToProto() };
            }
            else if (value is ClipboardCollaborationObjectDTO)
            {
                var clipboard = (ClipboardCollaborationObjectDTO)value;
                proto = new CollaborationObjectProto { ClipboardObject = clipboard.ToProto() };
            }
            return proto;
        }

        /// <summary>
        /// Switches on ObjectCase, the generated discriminator of the oneof. When no case is set,
        /// no branch matches and model stays null, so an empty message and a null argument both
        /// produce null.
        /// </summary>
        public static CollaborationObjectDTO ToModel(this CollaborationObjectProto value)
        {
            if (value == null)
            {
                return null;
            }

            CollaborationObjectDTO model = null;
            switch (value.ObjectCase)
            {
                // Each case calls the subtype's own ToModel, and the result is stored through the
                // base type. The returned object keeps its concrete type, so callers can test it
                // with is, just as ToProto does.
                case CollaborationObjectProto.ObjectOneofCase.KeyboardObject:
                    model = value.KeyboardObject.ToModel();
                    break;
                case CollaborationObjectProto.ObjectOneofCase.MouseObject:
                    model = value.MouseObject.ToModel();
                    break;
                case CollaborationObjectProto.ObjectOneofCase.ClipboardObject:
                    model = value.ClipboardObject.ToModel();
                    break;
            }
            return model;
        }

        /// <summary>
        /// The key enum is cast to uint for the message field. The reverse direction narrows it to
        /// byte, so only keys whose value fits in eight bits survive a round trip unchanged.
        /// </summary>
        public static KeyboardCollaborationObjectProto ToProto(this KeyboardCollaborationObjectDTO value)
        {
            if (value == null)
            {
                return null;
            }

            KeyboardCollaborationObjectProto proto = new KeyboardCollaborationObjectProto
            {
                Key = (uint)value.Key,
                ActionType = value.ActionType.ToProto()
            };
            
            return proto;
        }

        public static KeyboardCollaborationObjectDTO ToModel(this KeyboardCollaborationObjectProto value)
        {
            if (value == null)
            {
                return null;
            }

            // A key that is not a defined DTOKeys member becomes DTOKeys.Undefined instead of an
            // out-of-range enum value, so later switches over the key never see an unnamed number.
            DTOKeys key = DTOKeys.Undefined;
            // The uint from the message is cut to its low eight bits before the check, in the
            // default unchecked context, so 300 is tested as 44 (300 - 256) and a wire value above
            // 255 can land on a defined key. Enum.IsDefined throws ArgumentException when the
            // value's type differs from the enum's underlying type, so this byte cast has to stay
            // in step with how DTOKeys is declared.
            if(Enum.IsDefined(typeof(DTOKeys), (byte)value.Key))
            {
                key = (DTOKeys)(byte)value.Key;
            }

            KeyboardCollaborationObjectDTO model = new KeyboardCollaborationObjectDTO(
                key,
                value.ActionType.ToModel()
                );

            return model;
        }

        /// <summary>
        /// PosX and PosY are assigned without a cast. The signed wheel deltas are cast to uint, so
        /// a delta of -120 is sent as 4294967176 (2^32 - 120), and only the matching short cast in
        /// ToModel turns it back into -120. Anything that reads these message fields as unsigned
        /// sees the large number.
        /// </summary>
        public static MouseCollaborationObjectProto ToProto(this MouseCollaborationObjectDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MouseCollaborationObjectProto proto = new MouseCollaborationObjectProto
            {
                EventType = value.EventType.ToProto(),
                PosX = value.PosX,
                PosY = value.PosY,
                PressedMouseButtons = value.PressedMouseButtons.ToProto(),
                WheelDeltaX = (uint)value.WheelDeltaX,
                WheelDeltaY = (uint)value.WheelDeltaY
            };

            return proto;
        }

        /// <summary>
        /// The event type and pressed buttons map through their enum overloads, and the numeric
        /// fields are narrowed to the DTO's types below.
        /// </summary>
        public static MouseCollaborationObjectDTO ToModel(this MouseCollaborationObjectProto value)
        {
            if (value == null)
            {
                return null;
            }

            // Positions are narrowed to ushort and deltas to short. In the default unchecked
            // context both keep the low 16 bits, so 4294967176 becomes -120 again, while a
            // position of 70000 from another sender would become 4464 (70000 - 65536).
            MouseCollaborationObjectDTO model = new MouseCollaborationObjectDTO()
            {
                EventType = value.EventType.ToModel(),
                PosX = (ushort)value.PosX,
                PosY = (ushort)value.PosY,
                PressedMouseButtons = value.PressedMouseButtons.ToModel(),
                WheelDeltaX = (short)value.WheelDeltaX,
                WheelDeltaY = (short)value.WheelDeltaY
            };

            return model;
        }

        /// <summary>
        /// Only UploadStatus is carried, and its enum overload does the mapping.
        /// </summary>
        public static ClipboardCollaborationObjectProto ToProto(this ClipboardCollaborationObjectDTO value)
        {
            if (value == null)
            {
                return null;
            }

            ClipboardCollaborationObjectProto proto = new ClipboardCollaborationObjectProto
            {
                UploadStatus = value.UploadStatus.ToProto()
            };

            return proto;
        }

        /// <summary>
        /// The DTO receives UploadStatus through its constructor, as the keyboard DTO does for its
        /// key and action, rather than through an object initializer.
        /// </summary>
        public static ClipboardCollaborationObjectDTO ToModel(this ClipboardCollaborationObjectProto value)
        {
            if (value == null)
            {
                return null;
            }

            ClipboardCollaborationObjectDTO model = new ClipboardCollaborationObjectDTO(
                value.UploadStatus.ToModel()
                );

            return model;
        }

        /// <summary>
        /// Guid passes through Safe() in both directions, while ClipboardAccess copies straight
        /// across.
        /// </summary>
        public static RdcRequestSettingsProto ToProto(this RdcRequestSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            RdcRequestSettingsProto proto = new RdcRequestSettingsProto
            {
                Guid = value.Guid.Safe(),
                ClipboardAccess = value.ClipboardAccess
            };

            return proto;
        }

        /// <summary>
        /// Read side of the request settings. The same two fields map back, with no check that Guid
        /// is set.
        /// </summary>
        public static RdcRequestSettingsDTO ToModel(this RdcRequestSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            RdcRequestSettingsDTO model = new RdcRequestSettingsDTO
            {
                Guid = value.Guid.Safe(),
                ClipboardAccess = value.ClipboardAccess
            };

            return model;
        }

        /// <summary>
        /// Status and ClipboardStatus are separate enums, each mapped by its own overload, so a
        /// grant can report a clipboard state that differs from its overall status. DownloadUrl and
        /// UploadUrl stay strings through Safe() and are not parsed into Uri objects, unlike
        /// VideoFileInfo.File.
        /// </summary>
        public static RdcGrantSettingsProto ToProto(this RdcGrantSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            RdcGrantSettingsProto proto = new RdcGrantSettingsProto
            {
                Guid = value.Guid.Safe(),
                Status = value.Status.ToProto(),
                ClipboardStatus = value.ClipboardStatus.ToProto(),
                DownloadUrl = value.DownloadUrl.Safe(),
                UploadUrl = value.UploadUrl.Safe()
            };

            return proto;
        }

        /// <summary>
        /// Symmetric with ToProto. The URLs come back as strings, and no Uri is constructed on this
        /// path, so a malformed URL reaches the DTO as text.
        /// </summary>
        public static RdcGrantSettingsDTO ToModel(this RdcGrantSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            RdcGrantSettingsDTO model = new RdcGrantSettingsDTO
            {
                Guid = value.Guid.Safe(),
                Status = value.Status.ToModel(),
                ClipboardStatus = value.ClipboardStatus.ToModel(),
                DownloadUrl = value.DownloadUrl.Safe(),
                UploadUrl = value.UploadUrl.Safe()
            };

            return model;
        }
        #endregion

        /// <summary>
        /// Three fields: the enabling flag, a dump type enum mapped by its overload, and the output
        /// path through Safe().
        /// </summary>
        public static CrashDumpSettingsProto ToProto(this CrashDumpSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            CrashDumpSettingsProto proto = new CrashDumpSettingsProto
            {
                EnableCrashDumpGeneration = value.EnableCrashDumpGeneration,
                CrashDumpType = value.CrashDumpType.ToProto(),
                CrashDumpOutputPath = value.CrashDumpOutputPath.Safe()
            };

            return proto;
        }

        /// <summary>
        /// Reverse of the above. The output path is taken as text, and this method does not check
        /// that it exists.
        /// </summary>
        public static CrashDumpSettingsDTO ToModel(this CrashDumpSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            CrashDumpSettingsDTO model = new CrashDumpSettingsDTO
            {
                EnableCrashDumpGeneration = value.EnableCrashDumpGeneration,
                CrashDumpType = value.CrashDumpType.ToModel(),
                CrashDumpOutputPath = value.CrashDumpOutputPath.Safe()
            };

            return model;
        }

        /// <summary>
        /// EnableExceptionHandling copies directly, while the dump and reporter settings are nested
        /// members converted by their own overloads.
        /// </summary>
        public static CrashHandlerSettingsProto ToProto(this CrashHandlerSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            CrashHandlerSettingsProto proto = new CrashHandlerSettingsProto
            {
                EnableExceptionHandling = value.EnableExceptionHandling,
                CrashDumpSettings = value.CrashDumpSettings.ToProto(),
                CrashReporterSettings = value.CrashReporterSettings.ToProto()
            };

            return proto;
        }

        /// <summary>
        /// Rebuilds both nested settings from the message, so each can be null independently in the
        /// resulting DTO.
        /// </summary>
        public static CrashHandlerSettingsDTO ToModel(this CrashHandlerSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            CrashHandlerSettingsDTO model = new CrashHandlerSettingsDTO
            {
                EnableExceptionHandling = value.EnableExceptionHandling,
                CrashDumpSettings = value.CrashDumpSettings.ToModel(),
                CrashReporterSettings = value.CrashReporterSettings.ToModel()
            };

            return model;
        }

        /// <summary>
        /// Path, file name and configuration are three independent strings through Safe(). Nothing
        /// here joins the path and file name into one location.
        /// </summary>
        public static CrashReporterSettingsProto ToProto(this CrashReporterSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            CrashReporterSettingsProto proto = new CrashReporterSettingsProto
            {
                EnableCrashReporting = value.EnableCrashReporting,
                CrashReporterAppPath = value.CrashReporterAppPath.Safe(),
                CrashReporterAppFileName = value.CrashReporterAppFileName.Safe(),
                CrashReporterConfiguration = value.CrashReporterConfiguration.Safe()
            };

            return proto;
        }

        /// <summary>
        /// Same four fields in reverse, with the three strings again through Safe().
        /// </summary>
        public static CrashReporterSettingsDTO ToModel(this CrashReporterSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            CrashReporterSettingsDTO model = new CrashReporterSettingsDTO
            {
                EnableCrashReporting = value.EnableCrashReporting,
                CrashReporterAppPath = value.CrashReporterAppPath.Safe(),
                CrashReporterAppFileName = value.CrashReporterAppFileName.Safe(),
                CrashReporterConfiguration = value.CrashReporterConfiguration.Safe()
            };

            return model;
        }

        /// <summary>
        /// There is no null check on this side, so the argument is used directly. A CSRCKeyDTO is
        /// carried as its single Value field.
        /// </summary>
        public static CSRCKeyProto ToProto(this CSRCKeyDTO value)
        {
            CSRCKeyProto proto = new CSRCKeyProto
            {
                Value = value.Value
            };

            return proto;
        }

        /// <summary>
        /// A null message becomes CSRCKeyDTO.Invalid instead of null, so code that reads converted
        /// keys compares against Invalid rather than testing for null.
        /// </summary>
        public static CSRCKeyDTO ToModel(this CSRCKeyProto value)
        {
            if (value == null)
            {
                return CSRCKeyDTO.Invalid;
            }

            CSRCKeyDTO model = new CSRCKeyDTO(value.Value);

            return model;
        }

        /// <summary>
        /// The call GUID, serial number and IP address go through Safe(). SipPort is copied with no
        /// range check, so any port value, 0 included, passes through as is.
        /// </summary>
        public static DCPSettingsProto ToProto(this DCPSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            DCPSettingsProto proto = new DCPSettingsProto
            {
                CallGuid = value.CallGuid.Safe(),
                SerialNumber = value.SerialNumber.Safe(),
                IpAddress = value.IpAddress.Safe(),
                SipPort = value.SipPort,
            };

            return proto;
        }

        /// <summary>
        /// Read side of the DCP settings. It uses the same four fields, with the three strings
        /// again through Safe().
        /// </summary>
        public static DCPSettingsDTO ToModel(this DCPSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            DCPSettingsDTO model = new DCPSettingsDTO
            {
                CallGuid = value.CallGuid.Safe(),
                SerialNumber = value.SerialNumber.Safe(),
                IpAddress = value.IpAddress.Safe(),
                SipPort = value.SipPort,
            };

            return model;
        }

        /// <summary>
        /// DeviceId and DeviceName are the only fields, and both go through Safe().
        /// </summary>
        public static DeviceSharingSettingsProto ToProto(this DeviceSharingSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            DeviceSharingSettingsProto proto = new DeviceSharingSettingsProto
            {
                DeviceId = value.DeviceId.Safe(),
                DeviceName = value.DeviceName.Safe(),
            };

            return proto;
        }

        /// <summary>
        /// Reverse of the above with the same treatment. Neither field is required to be non-empty.
        /// </summary>
        public static DeviceSharingSettingsDTO ToModel(this DeviceSharingSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            DeviceSharingSettingsDTO model = new DeviceSharingSettingsDTO
            {
                DeviceId = value.DeviceId.Safe(),
                DeviceName = value.DeviceName.Safe()
            };

            return model;
        }

        /// <summary>
        /// Copies the four edges of a GeometryRect into the message's Rect. Edges stay as left,
        /// top, right and bottom rather than becoming a width and height, so a rectangle from (10,
        /// 20) to (110, 70) is sent as 10, 20, 110, 70, and its 100 by 50 size is left to the
        /// reader.
        /// </summary>
        public static Rect ToProto(this DTOs.GeometryRect value)
        {
            if (value == null)
            {
                return null;
            }

            Rect proto = new Rect()
            {
                Left = value.Left,
                Top = value.Top,
                Right = value.Right,
                Bottom = value.Bottom,
            };

            return proto;
        }

        /// <summary>
        /// Reverse of the above. A null Rect gives null, which the display device conversion relies
        /// on to keep absent rectangles absent.
        /// </summary>
        public static DTOs.GeometryRect ToModel(this Rect value)
        {
            if (value == null)
            {
                return null;
            }

            // The GeometryRect constructor takes the edges positionally as left, top, right,
            // bottom, the same order as the ToProto initializer. Swapping two arguments would
            // still compile.
            DTOs.GeometryRect model = new DTOs.GeometryRect(
                value.Left, value.Top,
                value.Right, value.Bottom);

            return model;
        }

        /// <summary>
        /// MonitorRect and WorkRect are first rebuilt as GeometryRect values from their four edges
        /// so that the Rect converter above can be reused for them.
        /// </summary>
        public static DisplayDeviceProto ToProto(this DisplayDeviceDTO value)
        {
            if (value == null)
            {
                return null;
            }

            // The is null test must come first, because reading Left on a null MonitorRect would
            // throw NullReferenceException. A null rectangle skips the copy and reaches the Rect
            // converter as null, which returns null.
            var monitorRect = value.MonitorRect is null ? null : new GeometryRect(
                value.MonitorRect.Left, value.MonitorRect.Top,
                value.MonitorRect.Right, value.MonitorRect.Bottom);
            var workRect = value.WorkRect is null ? null : new GeometryRect(
                value.WorkRect.Left, value.WorkRect.Top,
                value.WorkRect.Right, value.WorkRect.Bottom);

            // DisplayNumber, Primary and Flags copy directly, and Flags is not interpreted here.
            // The two rectangles are then converted through the GeometryRect overload.
            return new DisplayDeviceProto
            {
                DisplayNumber = value.DisplayNumber,
                DeviceName = value.DeviceName.Safe(),
                Primary = value.Primary,
                Flags = value.Flags,                 
                MonitorRect = ToProto(monitorRect),
                WorkRect = ToProto(workRect)
            };
        }

        /// <summary>
        /// Runs the chain in reverse: Rect to GeometryRect through ToModel, then GeometryRect to
        /// DesktopRect through ToDesktopRect. Both steps pass null through, so a rectangle missing
        /// from the message is null in the DTO.
        /// </summary>
        public static DisplayDeviceDTO ToModel(this DisplayDeviceProto value)
        {
            if (value == null)
            {
                return null;
            }

            return new DisplayDeviceDTO
            {
                DisplayNumber = value.DisplayNumber,
                DeviceName = value.DeviceName.Safe(),
                Flags = value.Flags,
                Primary = value.Primary,                
                MonitorRect = ToDesktopRect(value.MonitorRect.ToModel()),
                WorkRect = ToDesktopRect(value.WorkRect.ToModel())
            };
        }

        // The reverse of the copy in ToProto(DisplayDeviceDTO): a null rectangle stays null.
        private static DesktopRect ToDesktopRect(DTOs.GeometryRect rect)
        {
            return rect is null ? null : new DesktopRect
            {
                Left = rect.Left,
                Top = rect.Top,
                Right = rect.Right,
                Bottom = rect.Bottom
            };
        }

        /// <summary>
        /// The set itself is the source collection. Each display device in it is converted and
        /// added to the message's repeated DisplayDevices field.
        /// </summary>
        public static DisplayDeviceSetProto ToProto(this DisplayDeviceSetDTO value)
        {
            if (value == null)
            {
                return null;
            }

            var proto = new DisplayDeviceSetProto();
            value.ModelToProto(proto.DisplayDevices, model => model.ToProto());
            return proto;
        }

        /// <summary>
        /// A new, empty DisplayDeviceSetDTO is the target that ProtoToModel adds the converted
        /// devices to, so the returned set holds only what came from the message.
        /// </summary>
        public static DisplayDeviceSetDTO ToModel(this DisplayDeviceSetProto value)
        {
            if (value == null)
            {
                return null;
            }

            var model = new DisplayDeviceSetDTO();
            value.DisplayDevices.ProtoToModel(model, proto => proto.ToModel());
            return model;
        }

        /// <summary>
        /// The DTO property MediaArchitecture maps to MediaArchitectureType in the message, a
        /// renamed field to keep in mind when adding members. Version goes through Safe().
        /// </summary>
        public static MediaArchitectureSettingsProto ToProto(this MediaArchitectureSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaArchitectureSettingsProto proto = new MediaArchitectureSettingsProto
            {
                MediaArchitectureType = value.MediaArchitecture.ToProto(),
                Version = value.Version.Safe(),
                EnableClientLayoutOrdering = value.EnableClientLayoutOrdering
            };

            return proto;
        }

        /// <summary>
        /// Reverse of the above, reading MediaArchitectureType back into MediaArchitecture.
        /// </summary>
        public static MediaArchitectureSettingsDTO ToModel(this MediaArchitectureSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaArchitectureSettingsDTO model = new MediaArchitectureSettingsDTO
            {
                MediaArchitecture = value.MediaArchitectureType.ToModel(),
                Version = value.Version.Safe(),
                EnableClientLayoutOrdering = value.EnableClientLayoutOrdering
            };

            return model;
        }

        /// <summary>
        /// Name and Value are copied without Safe(), and ValueType is converted by its enum
        /// overload alongside them.
        /// </summary>
        public static MediaSessionAttributeProto ToProto(this MediaSessionAttributeDTO value)
        {
            if (value == null)
            {
                return null;
            }

            var proto = new MediaSessionAttributeProto
            {
                Name = value.Name,
                Value = value.Value,
                ValueType = value.ValueType.ToProto()
            };

            return proto;
        }

        /// <summary>
        /// Read side of the attribute. The same three fields come back, with Name and Value taken
        /// as they are.
        /// </summary>
        public static MediaSessionAttributeDTO ToModel(this MediaSessionAttributeProto value)
        {
            if (value == null)
            {
                return null;
            }

            var model = new MediaSessionAttributeDTO
            { 
                Name = value.Name,
                Value = value.Value,
                ValueType = value.ValueType.ToModel()
            };

            return model;
        }

        /// <summary>
        /// OverrideConfigXml goes through Safe() inside the initializer. The attribute collection
        /// is added afterwards, because the message's Attributes is a repeated field that is filled
        /// rather than assigned.
        /// </summary>
        public static MediaAttributesProto ToProto(this MediaAttributesDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaAttributesProto proto = new MediaAttributesProto 
            { 
                OverrideConfigXml = value.OverrideConfigXml.Safe(),
            };
            // The DTO's collection is MediaSessionAttributes while the message field is
            // Attributes. Each element is converted by the attribute ToProto above.
            value.MediaSessionAttributes.ModelToProto(proto.Attributes, o => o.ToProto());

            return proto;
        }

        /// <summary>
        /// Reverse of the above: the XML override is taken first, then the attributes are read into
        /// the DTO's collection.
        /// </summary>
        public static MediaAttributesDTO ToModel(this MediaAttributesProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaAttributesDTO model = new MediaAttributesDTO
            {
                OverrideConfigXml = value.OverrideConfigXml.Safe()
            };

            // The new MediaAttributesDTO is not relied on to create its collection. If
            // MediaSessionAttributes is still null, an empty MediaSessionAttributeCollection is
            // put in place so that ProtoToModel has a target to add into.
            model.MediaSessionAttributes = model.MediaSessionAttributes ??
                new MediaSessionAttributeCollection();
            value.Attributes.ProtoToModel(model.MediaSessionAttributes, o => o.ToModel());
            
            return model;
        }

        /// <summary>
        /// Carries only EnableHid.
        /// </summary>
        public static HidDeviceManagerSettingsProto ToProto(this HidDeviceManagerSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            HidDeviceManagerSettingsProto proto = new HidDeviceManagerSettingsProto
            {
                EnableHid = value.EnableHid,
            };

            return proto;
        }

        public static HidDeviceManagerSettingsDTO ToModel(this HidDeviceManagerSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            HidDeviceManagerSettingsDTO model = new HidDeviceManagerSettingsDTO
            {
                EnableHid = value.EnableHid,
            };

            return model;
        }

        /// <summary>
        /// Holds only the HidDeviceManagerSettings member, converted by its own overload, and adds
        /// no fields of its own.
        /// </summary>
        public static MediaDeviceManagerSettingsProto ToProto(this MediaDeviceManagerSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDeviceManagerSettingsProto proto = new MediaDeviceManagerSettingsProto
            {
                HidDeviceManagerSettings = value.HidDeviceManagerSettings.ToProto()
            };

            return proto;
        }

        public static MediaDeviceManagerSettingsDTO ToModel(this MediaDeviceManagerSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDeviceManagerSettingsDTO model = new MediaDeviceManagerSettingsDTO
            {
                HidDeviceManagerSettings = value.HidDeviceManagerSettings.ToModel()
            };

            return model;
        }

        /// <summary>
        /// Groups five independent sub-settings: video rendering, video capture, screen capture,
        /// frame cache and device manager. Each is converted separately, so any of them may be null
        /// without affecting the others.
        /// </summary>
        public static MediaClientInitializationSettingsProto ToProto(this MediaClientInitializationSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaClientInitializationSettingsProto proto = new MediaClientInitializationSettingsProto
            {
                VideoRenderSettings = value.VideoRenderSettings.ToProto(),
                VideoCaptureSettings = value.VideoCaptureSettings.ToProto(),
                ScreenCaptureSettings = value.ScreenCaptureSettings.ToProto(),
                VideoFrameCacheSettings = value.VideoFrameCacheSettings.ToProto(),
                MediaDeviceManagerSettings = value.MediaDeviceManagerSettings.ToProto()
            };

            return proto;
        }

        public static MediaClientInitializationSettingsDTO ToModel(this MediaClientInitializationSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaClientInitializationSettingsDTO model = new MediaClientInitializationSettingsDTO
            {
                VideoRenderSettings = value.VideoRenderSettings.ToModel(),
                VideoCaptureSettings = value.VideoCaptureSettings.ToModel(),
                ScreenCaptureSettings = value.ScreenCaptureSettings.ToModel(),
                VideoFrameCacheSettings = value.VideoFrameCacheSettings.ToModel(),
                MediaDeviceManagerSettings = value.MediaDeviceManagerSettings.ToModel()
            };

            return model;
        }

        /// <summary>
        /// Groups four sub-settings, platform, config file, log and crash handler, each through its
        /// own overload. This method adds no fields of its own.
        /// </summary>
        public static MediaClientSettingsProto ToProto(this MediaClientSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaClientSettingsProto proto = new MediaClientSettingsProto
            {
                MediaPlatformSettings = value.MediaPlatformSettings.ToProto(),
                MediaConfigFileSettings = value.MediaConfigFileSettings.ToProto(),
                MediaLogSettings = value.MediaLogSettings.ToProto(),
                CrashHandlerSettings = value.CrashHandlerSettings.ToProto()
            };

            return proto;
        }

        public static MediaClientSettingsDTO ToModel(this MediaClientSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaClientSettingsDTO model = new MediaClientSettingsDTO
            {
                MediaPlatformSettings = value.MediaPlatformSettings.ToModel(),
                MediaConfigFileSettings = value.MediaConfigFileSettings.ToModel(),
                MediaLogSettings = value.MediaLogSettings.ToModel(),
                CrashHandlerSettings = value.CrashHandlerSettings.ToModel()
            };

            return model;
        }

        /// <summary>
        /// The path and the file name are kept as two strings through Safe(), as in
        /// CrashReporterSettings. Nothing here combines them.
        /// </summary>
        public static MediaConfigFileSettingsProto ToProto(this MediaConfigFileSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaConfigFileSettingsProto proto = new MediaConfigFileSettingsProto
            {
                ConfigPath = value.ConfigPath.Safe(),
                ConfigFileName = value.ConfigFileName.Safe()
            };

            return proto;
        }

        public static MediaConfigFileSettingsDTO ToModel(this MediaConfigFileSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaConfigFileSettingsDTO model = new MediaConfigFileSettingsDTO
            {
                ConfigPath = value.ConfigPath.Safe(),
                ConfigFileName = value.ConfigFileName.Safe()
            };

            return model;
        }

        /// <summary>
        /// Seven boolean indicators copied one to one. A new indicator needs a line in both
        /// directions, because nothing here copies fields automatically.
        /// </summary>
        public static MediaDegradationSettingsProto ToProto(this MediaDegradationSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDegradationSettingsProto proto = new MediaDegradationSettingsProto
            {
                LocalEchoProbable = value.LocalEchoProbable,
                SpeakingWhileMuted = value.SpeakingWhileMuted,
                ChoppyRxClientAudio = value.ChoppyRxClientAudio,
                ChoppyTxClientAudio = value.ChoppyTxClientAudio,
                ExcessiveSystemCpuLoad = value.ExcessiveSystemCpuLoad,
                VideoInboundBandwidthIsInsufficient = value.VideoInboundBandwidthIsInsufficient,
                VideoOutboundBandwidthIsInsufficient = value.VideoOutboundBandwidthIsInsufficient,
            };

            return proto;
        }

        public static MediaDegradationSettingsDTO ToModel(this MediaDegradationSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDegradationSettingsDTO model = new MediaDegradationSettingsDTO
            {
                LocalEchoProbable = value.LocalEchoProbable,
                SpeakingWhileMuted = value.SpeakingWhileMuted,
                ChoppyRxClientAudio = value.ChoppyRxClientAudio,
                ChoppyTxClientAudio = value.ChoppyTxClientAudio,
                ExcessiveSystemCpuLoad = value.ExcessiveSystemCpuLoad,
                VideoInboundBandwidthIsInsufficient = value.VideoInboundBandwidthIsInsufficient,
                VideoOutboundBandwidthIsInsufficient = value.VideoOutboundBandwidthIsInsufficient,
            };

            return model;
        }

        /// <summary>
        /// Three DTO names differ from the message: AudioDeviceRole becomes AudioDeviceRoleType,
        /// ConnectionType becomes MediaDeviceConnectionType, and DeviceType becomes
        /// MediaDeviceType. Text fields go through Safe(), and the five Is flags are copied
        /// directly.
        /// </summary>
        public static MediaDeviceProto ToProto(this MediaDeviceDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDeviceProto proto = new MediaDeviceProto
            {
                AudioDeviceRoleType = value.AudioDeviceRole.ToProto(),
                MediaDeviceConnectionType = value.ConnectionType.ToProto(),
                DeviceDescription = value.DeviceDescription.Safe(),
                DeviceFriendlyName = value.DeviceFriendlyName.Safe(),
                DeviceId = value.DeviceId.Safe(),
                DeviceKey = value.DeviceKey.Safe(),
                DeviceName = value.DeviceName.Safe(),
                DeviceSource = value.DeviceSource.Safe(),
                MediaDeviceType = value.DeviceType.ToProto(),
                HardwareId = value.HardwareId.Safe(),
                IsBlacklisted = value.IsBlacklisted,
                IsBuiltIn = value.IsBuiltIn,
                IsDefault = value.IsDefault,
                IsJackAvailable = value.IsJackAvailable,
                IsSelected = value.IsSelected
            };
            // Paired devices are added after construction because the message's PairedMediaDevices
            // is a repeated field filled in place rather than set in the initializer.
            value.PairedDevices.ModelToProto(proto.PairedMediaDevices, key => key.ToProto());

            return proto;
        }

        /// <summary>
        /// Reverse of the above, with the same three renamed fields mapped back through their enum
        /// overloads.
        /// </summary>
        public static MediaDeviceDTO ToModel(this MediaDeviceProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDeviceDTO model = new MediaDeviceDTO()
            {
                AudioDeviceRole = value.AudioDeviceRoleType.ToModel(),
                ConnectionType = value.MediaDeviceConnectionType.ToModel(),
                DeviceDescription = value.DeviceDescription.Safe(),
                DeviceFriendlyName = value.DeviceFriendlyName.Safe(),
                DeviceId = value.DeviceId.Safe(),
                DeviceKey = value.DeviceKey.Safe(),
                DeviceName = value.DeviceName.Safe(),
                DeviceSource = value.DeviceSource.Safe(),
                DeviceType = value.MediaDeviceType.ToModel(),
                HardwareId = value.HardwareId.Safe(),
                IsBlacklisted = value.IsBlacklisted,
                IsBuiltIn = value.IsBuiltIn,
                IsDefault = value.IsDefault,
                IsJackAvailable = value.IsJackAvailable,
                IsSelected = value.IsSelected,
                PairedDevices = new HashSet<PairedMediaDeviceDTO>()
            };
            // PairedDevices is set to a new HashSet of PairedMediaDeviceDTO in the initializer so
            // that ProtoToModel has a target. The set keeps one copy of any elements its equality
            // treats as equal, so the DTO can end up with fewer paired devices than the message
            // listed.
            value.PairedMediaDevices.ProtoToModel(model.PairedDevices, proto => proto.ToModel());
            
            return model;
        }

        /// <summary>
        /// The three device lists, AudioIn, AudioOut and VideoIn, go to the three repeated fields
        /// of the same names, with each element converted by its own overload.
        /// </summary>
        public static MediaDeviceCollectionProto ToProto(this MediaDeviceCollectionDTO value)
        {
            if (value == null)
            {
                return null;
            }

            var proto = new MediaDeviceCollectionProto();

            value.AudioIn.ModelToProto(proto.AudioIn, key => key.ToProto());
            value.AudioOut.ModelToProto(proto.AudioOut, key => key.ToProto());
            value.VideoIn.ModelToProto(proto.VideoIn, key => key.ToProto());

            return proto;
        }

        public static MediaDeviceCollectionDTO ToModel(this MediaDeviceCollectionProto value)
        {
            if (value == null)
            {
                return null;
            }

            var model = new MediaDeviceCollectionDTO();

            // Each list gets an empty MediaDeviceSet when the new DTO has none, so the three
            // ProtoToModel calls below always have a collection to add to.
            model.AudioIn = model.AudioIn ?? new MediaDeviceSet();
            model.AudioOut = model.AudioOut ?? new MediaDeviceSet();
            model.VideoIn = model.VideoIn ?? new MediaDeviceSet();

            value.AudioIn.ProtoToModel(model.AudioIn, proto => proto.ToModel());
            value.AudioOut.ProtoToModel(model.AudioOut, proto => proto.ToModel());
            value.VideoIn.ProtoToModel(model.VideoIn, proto => proto.ToModel());

            return model;
        }

        /// <summary>
        /// There is no null check on this side. DeviceType maps to MediaDeviceType, and both text
        /// fields pass through Safe().
        /// </summary>
        public static MediaDeviceKeyProto ToProto(this MediaDeviceKeyDTO value)
        {
            MediaDeviceKeyProto proto = new MediaDeviceKeyProto
            {
                MediaDeviceType = value.DeviceType.ToProto(),
                DeviceId = value.DeviceId.Safe(),
                DeviceName = value.DeviceName.Safe()
            };

            return proto;
        }

        public static MediaDeviceKeyDTO ToModel(this MediaDeviceKeyProto value)
        {
            if (value == null)
            {
                // What a null message becomes depends on whether MediaDeviceKeyDTO is a class,
                // which gives null, or a struct, which gives its default value. In either case no
                // exception is thrown.
                return default(MediaDeviceKeyDTO);
            }

            // Constructor arguments are positional in the order type, id, name. The id and name
            // come from Safe() side by side, so swapping them would still compile.
            MediaDeviceKeyDTO model = new MediaDeviceKeyDTO
            (
                value.MediaDeviceType.ToModel(),
                value.DeviceId.Safe(),
                value.DeviceName.Safe()
            );

            return model;
        }

        /// <summary>
        /// The three selections, AudioIn, AudioOut and VideoIn, convert through their own
        /// overloads. This pair only groups them.
        /// </summary>
        public static MediaDeviceSelectionProto ToProto(this MediaDeviceSelectionDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDeviceSelectionProto proto = new MediaDeviceSelectionProto
            {
                AudioIn = value.AudioIn.ToProto(),
                AudioOut = value.AudioOut.ToProto(),
                VideoIn = value.VideoIn.ToProto()
            };

            return proto;
        }

        public static MediaDeviceSelectionDTO ToModel(this MediaDeviceSelectionProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDeviceSelectionDTO model = new MediaDeviceSelectionDTO()
            {
                AudioIn = value.AudioIn.ToModel(),
                AudioOut = value.AudioOut.ToModel(),
                VideoIn = value.VideoIn.ToModel()
            };

            return model;
        }

        /// <summary>
        /// Only the video debugging flag. Audio debugging is carried separately, in
        /// AudioSystemSettings.
        /// </summary>
        public static MediaDebugSettingsProto ToProto(this MediaDebugSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDebugSettingsProto proto = new MediaDebugSettingsProto
            {
                EnableVideoDebugging = value.EnableVideoDebugging
            };

            return proto;
        }

        public static MediaDebugSettingsDTO ToModel(this MediaDebugSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDebugSettingsDTO model = new MediaDebugSettingsDTO
            {
                EnableVideoDebugging = value.EnableVideoDebugging
            };

            return model;
        }

        /// <summary>
        /// Six flags copy straight across: two outgoing mute flags, two remote enable flags, the
        /// content stream flag and the auxiliary audio send flag. Each is a plain bool, so there is
        /// no separate state for unknown.
        /// </summary>
        public static MediaFlowStateProto ToProto(this MediaFlowStateDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaFlowStateProto proto = new MediaFlowStateProto
            {
                OutgoingAudioMuted = value.OutgoingAudioMuted,
                OutgoingVideoMuted = value.OutgoingVideoMuted,
                RemoteAudioEnabled = value.RemoteAudioEnabled,
                RemoteVideoEnabled = value.RemoteVideoEnabled,
                ContentStreamEnabled = value.ContentStreamEnabled,
                AuxiliaryAudioSendEnabled = value.AuxiliaryAudioSendEnabled
            };

            return proto;
        }

        public static MediaFlowStateDTO ToModel(this MediaFlowStateProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaFlowStateDTO model = new MediaFlowStateDTO
            {
                OutgoingAudioMuted = value.OutgoingAudioMuted,
                OutgoingVideoMuted = value.OutgoingVideoMuted,
                RemoteAudioEnabled = value.RemoteAudioEnabled,
                RemoteVideoEnabled = value.RemoteVideoEnabled,
                ContentStreamEnabled = value.ContentStreamEnabled,
                AuxiliaryAudioSendEnabled = value.AuxiliaryAudioSendEnabled
            };

            return model;
        }

        /// <summary>
        /// EnableLogging copies directly, while LogPath and LogPrefix go through Safe(). Nothing
        /// here builds a file name from the prefix.
        /// </summary>
        public static MediaLogSettingsProto ToProto(this MediaLogSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaLogSettingsProto proto = new MediaLogSettingsProto
            {
                EnableLogging = value.EnableLogging,
                LogPath = value.LogPath.Safe(),
                LogPrefix = value.LogPrefix.Safe()
            };

            return proto;
        }

        public static MediaLogSettingsDTO ToModel(this MediaLogSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaLogSettingsDTO model = new MediaLogSettingsDTO
            {
                EnableLogging = value.EnableLogging,
                LogPath = value.LogPath.Safe(),
                LogPrefix = value.LogPrefix.Safe()
            };

            return model;
        }

        /// <summary>
        /// MediaPlatformType maps through its enum overload, while UserAgent and AppVersion are
        /// text through Safe().
        /// </summary>
        public static MediaPlatformSettingsProto ToProto(this MediaPlatformSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaPlatformSettingsProto proto = new MediaPlatformSettingsProto
            {
                MediaPlatformType = value.MediaPlatformType.ToProto(),
                UserAgent = value.UserAgent.Safe(),
                AppVersion = value.AppVersion.Safe()
            };

            return proto;
        }

        public static MediaPlatformSettingsDTO ToModel(this MediaPlatformSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaPlatformSettingsDTO model = new MediaPlatformSettingsDTO
            {
                MediaPlatformType = value.MediaPlatformType.ToModel(),
                UserAgent = value.UserAgent.Safe(),
                AppVersion = value.AppVersion.Safe()
            };

            return model;
        }

        /// <summary>
        /// The transmit level, output level and signal-to-noise ratio copy directly, and
        /// AudioStreamStats is a nested value built by its own converter.
        /// </summary>
        public static MediaSessionAudioStatisticsProto ToProto(this MediaSessionAudioStatisticsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionAudioStatisticsProto proto = new MediaSessionAudioStatisticsProto
            {
                TransmitLevel = value.TransmitLevel,
                OutputLevel = value.OutputLevel,
                SignalToNoiseRatio = value.SignalToNoiseRatio,
                AudioStreamStats = value.AudioStreamStats.ToProto()
            };

            return proto;
        }

        public static MediaSessionAudioStatisticsDTO ToModel(this MediaSessionAudioStatisticsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionAudioStatisticsDTO model = new MediaSessionAudioStatisticsDTO
            {
                TransmitLevel = value.TransmitLevel,
                OutputLevel = value.OutputLevel,
                SignalToNoiseRatio = value.SignalToNoiseRatio,
                AudioStreamStats = value.AudioStreamStats.ToModel()
            };

            return model;
        }

        /// <summary>
        /// Three meeting identifiers, twelve nested settings and two feature lists. The DTO
        /// property DCPSettings maps to the message field DcpSettings, a change of case that is
        /// easy to miss.
        /// </summary>
        public static MediaSessionConnectSettingsProto ToProto(this MediaSessionConnectSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionConnectSettingsProto proto = new MediaSessionConnectSettingsProto
            {
                MeetingId = value.MeetingId.Safe(),
                MeetingGuid = value.MeetingGuid.Safe(),
                MeetingUri = value.MeetingUri.Safe(),
                TurnServerSettings = value.TurnServerSettings.ToProto(),
                MeetingParticipant = value.MeetingParticipant.ToProto(),
                MeetingCapabilities = value.MeetingCapabilities.ToProto(),
                MediaArchitectureSettings = value.MediaArchitectureSettings.ToProto(),
                MediaFlowState = value.MediaFlowState.ToProto(),
                MediaAttributes = value.MediaAttributes.ToProto(),
                MediaDegradationSettings = value.MediaDegradationSettings.ToProto(),
                MediaDebugSettings = value.MediaDebugSettings.ToProto(),
                DcpSettings = value.DCPSettings.ToProto(),
                AudioSystemSettings = value.AudioSystemSettings.ToProto(),
                VideoStreamLayoutSettings = value.VideoStreamLayoutSettings.ToProto(),
                VideoFrameCacheFilterSettings = value.VideoFrameCacheFilterSettings.ToProto(),
            };

            // Both feature lists are sequences of strings, and each element passes through Safe()
            // on its way into the repeated field.
            value.MeetingFeatures.ModelToProto(proto.MeetingFeatures, model => model.Safe());
            value.UserFeatures.ModelToProto(proto.UserFeatures, model => model.Safe());

            // The flag records whether the DTO had layout settings at all, so the receiver can
            // tell a missing layout from one holding default values. It is true only for a
            // non-null VideoStreamLayoutSettings, and in that case the layout is converted into
            // the message.
            proto.IsVideoStreamLayoutSettingsSet = value.VideoStreamLayoutSettings != null;
            if (proto.IsVideoStreamLayoutSettingsSet)
            {
                proto.VideoStreamLayoutSettings = value.VideoStreamLayoutSettings.ToProto();
            }

            return proto;
        }

        /// <summary>
        /// Mirrors the ToProto above: the identifiers and nested settings are read in the
        /// initializer, then the feature lists and the layout flag are handled.
        /// </summary>
        public static MediaSessionConnectSettingsDTO ToModel(this MediaSessionConnectSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionConnectSettingsDTO model = new MediaSessionConnectSettingsDTO
            {
                MeetingId = value.MeetingId.Safe(),
                MeetingGuid = value.MeetingGuid.Safe(),
                MeetingUri = value.MeetingUri.Safe(),
                TurnServerSettings = value.TurnServerSettings.ToModel(),
                MeetingParticipant = value.MeetingParticipant.ToModel(),
                MeetingCapabilities = value.MeetingCapabilities.ToModel(),
                MediaArchitectureSettings = value.MediaArchitectureSettings.ToModel(),
                MediaFlowState = value.MediaFlowState.ToModel(),
                MediaAttributes = value.MediaAttributes.ToModel(),
                MediaDegradationSettings = value.MediaDegradationSettings.ToModel(),
                MediaDebugSettings = value.MediaDebugSettings.ToModel(),
                DCPSettings = value.DcpSettings.ToModel(),
                AudioSystemSettings = value.AudioSystemSettings.ToModel(),
                VideoStreamLayoutSettings = value.VideoStreamLayoutSettings.ToModel(),
                VideoFrameCacheFilterSettings = value.VideoFrameCacheFilterSettings.ToModel(),
            };

            // Features are gathered into plain lists first and then wrapped by
            // FeatureCollection.FromEnumerableList, which produces the collection values the DTO
            // holds.
            List<string> meetingFeatures = new List<string>();
            List<string> userFeatures = new List<string>();

            value.MeetingFeatures.ProtoToModel(meetingFeatures, proto => proto.Safe());
            value.UserFeatures.ProtoToModel(userFeatures, proto => proto.Safe());

            model.MeetingFeatures = FeatureCollection.FromEnumerableList(meetingFeatures);
            model.UserFeatures = FeatureCollection.FromEnumerableList(userFeatures);

            // The layout is read from the message only when the sender's flag says it was set.
            if (value.IsVideoStreamLayoutSettingsSet)
            {
                model.VideoStreamLayoutSettings = value.VideoStreamLayoutSettings.ToModel();
            }

            return model;
        }

        /// <summary>
        /// Nests the session info and converts Direction and Reason through their enum overloads.
        /// ReasonMessage is free text through Safe().
        /// </summary>
        public static MediaSessionDisconnectInfoProto ToProto(this MediaSessionDisconnectInfoDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionDisconnectInfoProto proto = new MediaSessionDisconnectInfoProto
            {
                MediaSessionInfo = value.MediaSessionInfo.ToProto(),
                Direction = value.Direction.ToProto(),
                Reason = value.Reason.ToProto(),
                ReasonMessage = value.ReasonMessage.Safe()
            };

            return proto;
        }

        public static MediaSessionDisconnectInfoDTO ToModel(this MediaSessionDisconnectInfoProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionDisconnectInfoDTO model = new MediaSessionDisconnectInfoDTO
            {
                MediaSessionInfo = value.MediaSessionInfo.ToModel(),
                Direction = value.Direction.ToModel(),
                Reason = value.Reason.ToModel(),
                ReasonMessage = value.ReasonMessage.Safe()
            };

            return model;
        }

        /// <summary>
        /// ObjectId is copied directly, while the name and the three meeting identifiers pass
        /// through Safe().
        /// </summary>
        public static MediaSessionInfoProto ToProto(this MediaSessionInfoDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionInfoProto proto = new MediaSessionInfoProto
            {
                ObjectId = value.ObjectId,
                ObjectName = value.ObjectName.Safe(),
                MeetingId = value.MeetingId.Safe(),
                MeetingUri = value.MeetingUri.Safe(),
                MeetingGuid = value.MeetingGuid.Safe()
            };

            return proto;
        }

        public static MediaSessionInfoDTO ToModel(this MediaSessionInfoProto value)
        {
            if (value == null)
            {
                return null;
            }

            // The DTO is built through a five-argument constructor. The order ObjectId,
            // ObjectName, MeetingId, MeetingUri, MeetingGuid must match its parameters, and since
            // four of the arguments come from Safe() side by side, a swap among them would compile
            // if they share a type.
            MediaSessionInfoDTO model = new MediaSessionInfoDTO(
                value.ObjectId,
                value.ObjectName.Safe(),
                value.MeetingId.Safe(),
                value.MeetingUri.Safe(),
                value.MeetingGuid.Safe());

            return model;
        }

        /// <summary>
        /// Flattens the DTO's SystemStats and BandwidthStats sub-objects into top-level message
        /// fields, while AudioStats and VideoStats stay nested. A null SystemStats or
        /// BandwidthStats reads as 0 for each field it would have supplied, through the ?. and ??
        /// operators.
        /// </summary>
        public static MediaSessionStatisticsProto ToProto(this MediaSessionStatisticsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionStatisticsProto proto = new MediaSessionStatisticsProto
            {
                CpuLoad = value.SystemStats?.CpuLoad ?? 0,
                ProcessLoad = value.SystemStats?.ProcessLoad ?? 0,
                AudioStats = value.AudioStats.ToProto(),
                VideoStats = value.VideoStats.ToProto(),
                InboundBweBps = value.BandwidthStats?.InboundBweBps ?? 0,
                OutboundBweBps = value.BandwidthStats?.OutboundBweBps ?? 0,
                SendTmmbrBps = value.BandwidthStats?.SendTmmbrBps ?? 0,
                TotalInboundBps = value.BandwidthStats?.TotalInboundBps ?? 0,
                TotalOutboundBps = value.BandwidthStats?.TotalOutboundBps ?? 0,
                InboundInstantaneousLoss = value.BandwidthStats?.InboundInstantaneousLoss ?? 0,
                OutboundInstantaneousLoss = value.BandwidthStats?.OutboundInstantaneousLoss ?? 0
            };

            return proto;
        }

        public static MediaSessionStatisticsDTO ToModel(this MediaSessionStatisticsProto value)
        {
            if (value == null)
            {
                return null;
            }

            // Both sub-objects are always created, even from a message with every field at 0, so
            // after this the DTO never has a null SystemStats or BandwidthStats. A DTO sent with
            // SystemStats null therefore comes back with new SystemStatistics(0, 0).
            var systemStats = new SystemStatistics(value.CpuLoad, value.ProcessLoad);
            // The seven bandwidth values are passed positionally in the order the ToProto
            // initializer lists them: inbound and outbound estimates, the TMMBR value, total
            // inbound and outbound, then the two loss values.
            var bandwidthStats = new BandwidthStatistics(
                value.InboundBweBps, value.OutboundBweBps, value.SendTmmbrBps,
                value.TotalInboundBps, value.TotalOutboundBps,
                value.InboundInstantaneousLoss, value.OutboundInstantaneousLoss);

            MediaSessionStatisticsDTO model = new MediaSessionStatisticsDTO { 
                SystemStats = systemStats,
                AudioStats = value.AudioStats.ToModel(),
                VideoStats = value.VideoStats.ToModel(),
                BandwidthStats = bandwidthStats
            };

            return model;
        }

        /// <summary>
        /// Receive and transmit statistics are two separate repeated fields of per-stream
        /// statistics. Each element is converted by its own overload.
        /// </summary>
        public static MediaSessionVideoStatisticsProto ToProto(this MediaSessionVideoStatisticsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionVideoStatisticsProto proto = new MediaSessionVideoStatisticsProto();
            value.VideoReceiveStats.ModelToProto(proto.VideoReceiveStats, model => model.ToProto());
            value.VideoTransmitStats.ModelToProto(proto.VideoTransmitStats, model => model.ToProto());

            return proto;
        }

        public static MediaSessionVideoStatisticsDTO ToModel(this MediaSessionVideoStatisticsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionVideoStatisticsDTO model = new MediaSessionVideoStatisticsDTO();

            // Same null fallback as in MediaDeviceCollection: each set is created if the new DTO
            // left it null, so ProtoToModel always has a target.
            model.VideoReceiveStats = model.VideoReceiveStats ?? new VideoStreamStatsSet();
            model.VideoTransmitStats = model.VideoTransmitStats ?? new VideoStreamStatsSet();

            value.VideoReceiveStats.ProtoToModel(model.VideoReceiveStats, proto => proto.ToModel());
            value.VideoTransmitStats.ProtoToModel(model.VideoTransmitStats, proto => proto.ToModel());

            return model;
        }

        /// <summary>
        /// There is no null check on this side. StreamType maps to MediaStreamType, and StreamIndex
        /// copies directly.
        /// </summary>
        public static MediaStreamKeyProto ToProto(this MediaStreamKeyDTO value)
        {
            MediaStreamKeyProto proto = new MediaStreamKeyProto
            {
                MediaStreamType = value.StreamType.ToProto(),
                StreamIndex = value.StreamIndex
            };

            return proto;
        }

        public static MediaStreamKeyDTO ToModel(this MediaStreamKeyProto value)
        {
            if (value == null)
            {
                // A null message maps to MediaStreamKeyDTO.Invalid, the same sentinel style as
                // CSRCKey, rather than to null.
                return MediaStreamKeyDTO.Invalid;
            }

            MediaStreamKeyDTO model = new MediaStreamKeyDTO
            (
                value.MediaStreamType.ToModel(),
                value.StreamIndex
            );

            return model;
        }

        /// <summary>
        /// Several names differ between the two sides: CPUParams and CpuParameters, and
        /// MaxVOQualityIndex and MaxVoQualityIndex. IsSequinCapable copies directly.
        /// </summary>
        public static MediaConstraintsProto ToProto(this MediaConstraintsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaConstraintsProto proto = new MediaConstraintsProto
            {
                CpuParameters = value.CPUParams.ToProto(),
                IsSequinCapable = value.IsSequinCapable,
                MaxVoQualityIndex = value.MaxVOQualityIndex.ToProto(),
                VideoParameters = value.VideoParameters.ToProto()
            };

            return proto;
        }

        public static MediaConstraintsDTO ToModel(this MediaConstraintsProto value)
        {
            if (value == null)
            {
                return null;
            }

            MediaConstraintsDTO model = new MediaConstraintsDTO()
            {
                CPUParams = value.CpuParameters.ToModel(),
                IsSequinCapable = value.IsSequinCapable,
                MaxVOQualityIndex = value.MaxVoQualityIndex.ToModel(),
                VideoParameters = value.VideoParameters.ToModel()
            };

            return model;
        }

        /// <summary>
        /// Maps null to an empty string on the way out, and ToModel maps an empty string back to
        /// null. Null therefore round-trips to null, an empty string also comes back as null, and
        /// the DTO never ends up holding an empty override.
        /// </summary>
        public static MediaConfigSettingsProto ToProto(this MediaConfigSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MediaConfigSettingsProto proto = new MediaConfigSettingsProto
            {
                OverrideConfigXml = value.OverrideConfigXml ?? string.Empty
            };

            return proto;
        }

        public static MediaConfigSettingsDTO ToModel(this MediaConfigSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            // string.IsNullOrEmpty covers both a null and an empty message value, so either one
            // gives a null override in the DTO.
            MediaConfigSettingsDTO model = new MediaConfigSettingsDTO
            {
                OverrideConfigXml = string.IsNullOrEmpty(value.OverrideConfigXml) ? null : 
                value.OverrideConfigXml
            };

            return model;
        }

        /// <summary>
        /// Only the remote desktop control flag.
        /// </summary>
        public static MeetingCapabilitiesProto ToProto(this MeetingCapabilitiesDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MeetingCapabilitiesProto proto = new MeetingCapabilitiesProto
            {
                EnableRemoteDesktopControl = value.EnableRemoteDesktopControl
            };

            return proto;
        }

        public static MeetingCapabilitiesDTO ToModel(this MeetingCapabilitiesProto value)
        {
            if (value == null)
            {
                return null;
            }

            MeetingCapabilitiesDTO model = new MeetingCapabilitiesDTO
            {
                EnableRemoteDesktopControl = value.EnableRemoteDesktopControl
            };

            return model;
        }

        /// <summary>
        /// Id and DisplayName, both through Safe().
        /// </summary>
        public static MeetingParticipantProto ToProto(this MeetingParticipantDTO value)
        {
            if (value == null)
            {
                return null;
            }

            MeetingParticipantProto proto = new MeetingParticipantProto
            {
                Id = value.Id.Safe(),
                DisplayName = value.DisplayName.Safe()
            };

            return proto;
        }

        public static MeetingParticipantDTO ToModel(this MeetingParticipantProto value)
        {
            if (value == null)
            {
                return null;
            }

            MeetingParticipantDTO model = new MeetingParticipantDTO
            {
                Id = value.Id.Safe(),
                DisplayName = value.DisplayName.Safe()
            };

            return model;
        }

        /// <summary>
        /// DeviceType is renamed MediaDeviceType, and DeviceId and HardwareId pass through Safe().
        /// The elements of MediaDevice's PairedDevices set are converted by this pair.
        /// </summary>
        public static PairedMediaDeviceProto ToProto(this PairedMediaDeviceDTO value)
        {
            if (value == null)
            {
                return null;
            }

            PairedMediaDeviceProto proto = new PairedMediaDeviceProto
            {
                MediaDeviceType = value.DeviceType.ToProto(),
                DeviceId = value.DeviceId.Safe(),
                HardwareId = value.HardwareId.Safe()
            };

            return proto;
        }

        public static PairedMediaDeviceDTO ToModel(this PairedMediaDeviceProto value)
        {
            if (value == null)
            {
                return null;
            }

            PairedMediaDeviceDTO model = new PairedMediaDeviceDTO
            {
                DeviceType = value.MediaDeviceType.ToModel(),
                DeviceId = value.DeviceId.Safe(),
                HardwareId = value.HardwareId.Safe()
            };

            return model;
        }

        /// <summary>
        /// ImageFormat goes through Safe(). Width and height are copied with no check, so 0 by 0 is
        /// passed along like any other size.
        /// </summary>
        public static PhotoCaptureSettingsProto ToProto(this PhotoCaptureSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            PhotoCaptureSettingsProto proto = new PhotoCaptureSettingsProto
            {
                ImageFormat = value.ImageFormat.Safe(),
                Width = value.Width,
                Height = value.Height
            };

            return proto;
        }

        public static PhotoCaptureSettingsDTO ToModel(this PhotoCaptureSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            PhotoCaptureSettingsDTO model = new PhotoCaptureSettingsDTO
            {
                ImageFormat = value.ImageFormat.Safe(),
                Width = value.Width,
                Height = value.Height
            };

            return model;
        }

        /// <summary>
        /// Adds FullPath to the same format and size fields as PhotoCaptureSettings, with FullPath
        /// also through Safe().
        /// </summary>
        public static CapturedPhotoFileProto ToProto(this CapturedPhotoFileDTO value)
        {
            if (value == null)
            {
                return null;
            }

            CapturedPhotoFileProto proto = new CapturedPhotoFileProto
            {
                FullPath = value.FullPath.Safe(),
                ImageFormat = value.ImageFormat.Safe(),
                Width = value.Width,
                Height = value.Height
            };

            return proto;
        }

        public static CapturedPhotoFileDTO ToModel(this CapturedPhotoFileProto value)
        {
            if (value == null)
            {
                return null;
            }

            CapturedPhotoFileDTO model = new CapturedPhotoFileDTO
            {
                FullPath = value.FullPath.Safe(),
                ImageFormat = value.ImageFormat.Safe(),
                Width = value.Width,
                Height = value.Height
            };

            return model;
        }

        /// <summary>
        /// There is no null check on this side. The descriptor is three values, image id, chunk
        /// position and chunk size, copied directly.
        /// </summary>
        public static CapturedPhotoChunkDescriptorProto ToProto(this CapturedPhotoChunkDescriptorDTO value)
        {
            CapturedPhotoChunkDescriptorProto proto = new CapturedPhotoChunkDescriptorProto
            {
                ImageId = value.ImageId,
                ChunkPosition = value.ChunkPosition,
                ChunkSize = value.ChunkSize
            };

            return proto;
        }

        public static CapturedPhotoChunkDescriptorDTO ToModel(this CapturedPhotoChunkDescriptorProto value)
        {
            if (value == null)
            {
                // A null message gives a new descriptor holding the DTO's default values rather
                // than null, so callers can read its fields without a null test.
                return new CapturedPhotoChunkDescriptorDTO();
            }

            CapturedPhotoChunkDescriptorDTO model = new CapturedPhotoChunkDescriptorDTO
            {
                ImageId = value.ImageId,
                ChunkPosition = value.ChunkPosition,
                ChunkSize = value.ChunkSize
            };

            return model;
        }

        /// <summary>
        /// Key passes through Safe(), and Value is converted by its own overload.
        /// </summary>
        public static PropertyObjectProto ToProto(this PropertyObjectDTO value)
        {
            if (value == null)
            {
                return null;
            }

            PropertyObjectProto proto = new PropertyObjectProto
            {
                Key = value.Key.Safe(),
                Value = value.Value.ToProto()
            };

            return proto;
        }

        public static PropertyObjectDTO ToModel(this PropertyObjectProto value)
        {
            if (value == null)
            {
                return null;
            }

            PropertyObjectDTO model = new PropertyObjectDTO
            {
                Key = value.Key.Safe(),
                Value = value.Value.ToModel()
            };

            return model;
        }

        /// <summary>
        /// One visibility flag plus six text fields, all through Safe(). The title formats for
        /// desktop, application and window sharing are separate strings, and the stop text has a
        /// separate RDC variant.
        /// </summary>
        public static SharingBorderSettingsProto ToProto(this SharingBorderSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            SharingBorderSettingsProto proto = new SharingBorderSettingsProto
            {
                ShowSharingBorder = value.ShowSharingBorder,
                SharingBorderTitleText = value.SharingBorderTitleText.Safe(),
                SharingBorderStopText = value.SharingBorderStopText.Safe(),
                DesktopSharingTitleFormat = value.DesktopSharingTitleFormat.Safe(),
                AppSharingTitleFormat = value.AppSharingTitleFormat.Safe(),
                WinSharingTitleFormat = value.WinSharingTitleFormat.Safe(),
                SharingBorderStopRdcText = value.SharingBorderStopRdcText.Safe()
            };

            return proto;
        }

        public static SharingBorderSettingsDTO ToModel(this SharingBorderSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            SharingBorderSettingsDTO model = new SharingBorderSettingsDTO
            {
                ShowSharingBorder = value.ShowSharingBorder,
                SharingBorderTitleText = value.SharingBorderTitleText.Safe(),
                SharingBorderStopText = value.SharingBorderStopText.Safe(),
                DesktopSharingTitleFormat = value.DesktopSharingTitleFormat.Safe(),
                AppSharingTitleFormat = value.AppSharingTitleFormat.Safe(),
                WinSharingTitleFormat = value.WinSharingTitleFormat.Safe(),
                SharingBorderStopRdcText = value.SharingBorderStopRdcText.Safe()
            };

            return model;
        }

        /// <summary>
        /// Only CapturerAppPath, through Safe().
        /// </summary>
        public static ScreenCaptureSettingsProto ToProto(this ScreenCaptureSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            ScreenCaptureSettingsProto proto = new ScreenCaptureSettingsProto
            {
                CapturerAppPath = value.CapturerAppPath.Safe(),
            };

            return proto;
        }

        public static ScreenCaptureSettingsDTO ToModel(this ScreenCaptureSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            ScreenCaptureSettingsDTO model = new ScreenCaptureSettingsDTO
            {
                CapturerAppPath = value.CapturerAppPath.Safe(),
            };

            return model;
        }

        /// <summary>
        /// Sets one branch of the message's StreamKey oneof, chosen by Category. A category other
        /// than MediaStream or Participant leaves the oneof unset, and ToModel maps that unset case
        /// to StreamKeyDTO.Invalid. There is no null check on the argument.
        /// </summary>
        public static StreamKeyProto ToProto(this StreamKeyDTO value)
        {
            StreamKeyProto proto = new StreamKeyProto();
            if (value.Category == StreamCategory.MediaStream)
            {
                proto.MediaStreamKey = value.GetMediaStreamKey().ToProto();
            }
            else if (value.Category == StreamCategory.Participant)
            {
                proto.ParticipantStreamKey = value.GetParticipantKey().ToProto();
            }

            return proto;
        }

        /// <summary>
        /// There is no null guard here, so callers pass a message. The oneof case decides which
        /// StreamKeyDTO constructor is used.
        /// </summary>
        public static StreamKeyDTO ToModel(this StreamKeyProto value)
        {
            if (value.StreamKeyCase == StreamKeyProto.StreamKeyOneofCase.MediaStreamKey)
            {
                return new StreamKeyDTO(value.MediaStreamKey.ToModel());
            }
            else if (value.StreamKeyCase == StreamKeyProto.StreamKeyOneofCase.ParticipantStreamKey)
            {
                return new StreamKeyDTO(value.ParticipantStreamKey.ToModel());
            }
            // Reached when neither branch of the oneof is set, including a message built by
            // ToProto from a category it does not map.
            return StreamKeyDTO.Invalid;
        }

        /// <summary>
        /// Protocol, address, credentials and hostname go through Safe(). Port, Priority and
        /// Bandwidth copy as they are, with no range check.
        /// </summary>
        public static TurnServerProto ToProto(this TurnServerDTO value)
        {
            if (value == null)
            {
                return null;
            }

            TurnServerProto proto = new TurnServerProto
            {
                Protocol = value.Protocol.Safe(),
                Address = value.Address.Safe(),
                Port = value.Port,
                Username = value.Username.Safe(),
                Password = value.Password.Safe(),
                Hostname = value.Hostname.Safe(),
                Priority = value.Priority,
                Bandwidth = value.Bandwidth
            };

            return proto;
        }

        public static TurnServerDTO ToModel(this TurnServerProto value)
        {
            if (value == null)
            {
                return null;
            }

            TurnServerDTO model = new TurnServerDTO
            {
                Protocol = value.Protocol.Safe(),
                Address = value.Address.Safe(),
                Port = value.Port,
                Username = value.Username.Safe(),
                Password = value.Password.Safe(),
                Hostname = value.Hostname.Safe(),
                Priority = value.Priority,
                Bandwidth = value.Bandwidth
            };

            return model;
        }

        /// <summary>
        /// ForceTurn is set in the initializer, and the servers are added afterwards to the
        /// message's repeated TurnServers field.
        /// </summary>
        public static TurnServerSettingsProto ToProto(this TurnServerSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            TurnServerSettingsProto proto = new TurnServerSettingsProto
            {
                ForceTurn = value.ForceTurn
            };

            value.TurnServers.ModelToProto(proto.TurnServers, model => model.ToProto());
            return proto;
        }

        public static TurnServerSettingsDTO ToModel(this TurnServerSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            TurnServerSettingsDTO model = new TurnServerSettingsDTO
            {
                ForceTurn = value.ForceTurn
            };

            // The servers are added to the TurnServers collection that the new DTO already has.
            // Unlike MediaAttributes and MediaDeviceCollection, no empty collection is substituted
            // first.
            value.TurnServers.ProtoToModel(model.TurnServers, proto => proto.ToModel());
            return model;
        }

        /// <summary>
        /// A null Uri becomes an empty string. Otherwise the Uri's ToString form is sent, which may
        /// be normalised compared with the text it was parsed from.
        /// </summary>
        public static string FromUri(this Uri value)
        {
            return value is null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Null, empty or whitespace-only text gives null without any attempt to parse.
        /// </summary>
        public static Uri ToUri(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            Uri uri = null;
            // Any exception from the Uri constructor is caught and the result stays null. A
            // relative string such as abc cannot be parsed as an absolute Uri, so it yields null
            // instead of failing the whole conversion.
            try
            {
                uri = new Uri(value);
            }
            catch
            {
            }

            return uri;
        }

        /// <summary>
        /// VariantType is set before any payload, because the switch below tests the converted
        /// value on proto rather than the DTO's own type.
        /// </summary>
        public static VariantObjectProto ToProto(this VariantObjectDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VariantObjectProto proto = new VariantObjectProto
            {
                VariantType = value.VariantType.ToProto()
            };

            // Only the payload field that matches the variant type is filled. String and Json
            // both use StringValue, and Null carries no payload.
            switch (proto.VariantType)
            {
                case Protobuf.VariantObjectType.Boolean:
                    proto.BooleanValue = value.BooleanValue;
                break;
                case Protobuf.VariantObjectType.Integer:
                    proto.IntegerValue = value.IntegerValue;
                break;
                case Protobuf.VariantObjectType.String:
                case Protobuf.VariantObjectType.Json:
                    proto.StringValue = value.StringValue ?? string.Empty;
                break;
                case Protobuf.VariantObjectType.Null:
                break;
            }

            return proto;
        }

        public static VariantObjectDTO ToModel(this VariantObjectProto value)
        {
            if (value == null)
            {
                return null;
            }

            VariantObjectDTO model = new VariantObjectDTO
            {
                VariantType = value.VariantType.ToModel()
            };

            // Reads back only the payload that matches the type. A message typed Boolean that also
            // carries an IntegerValue gives a DTO whose IntegerValue stays at its default, and a
            // type outside the listed cases leaves every payload at its default. The ??
            // string.Empty keeps StringValue non-null for the text types.
            switch (value.VariantType)
            {
                case Protobuf.VariantObjectType.Boolean:
                    model.BooleanValue = value.BooleanValue;
                break;
                case Protobuf.VariantObjectType.Integer:
                    model.IntegerValue = value.IntegerValue;
                break;
                case Protobuf.VariantObjectType.String:
                case Protobuf.VariantObjectType.Json:
                    model.StringValue = value.StringValue ?? string.Empty;
                break;
                case Protobuf.VariantObjectType.Null:
                break;
            }

            return model;
        }

        /// <summary>
        /// The capture state, capture error, resolution and framework convert through their own
        /// overloads. DeviceId goes through Safe(), and FallbackState is copied directly.
        /// </summary>
        public static VideoCaptureInfoProto ToProto(this VideoCaptureInfoDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoCaptureInfoProto proto = new VideoCaptureInfoProto
            {
                DeviceId = value.DeviceId.Safe(),
                CaptureState = value.CaptureState.ToProto(),
                CaptureError = value.CaptureError.ToProto(),
                Resolution = value.Resolution.ToProto(),
                VideoCaptureFramework = value.VideoCaptureFramework.ToProto(),
                FallbackState = value.FallbackState
            };

            return proto;
        }

        public static VideoCaptureInfoDTO ToModel(this VideoCaptureInfoProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoCaptureInfoDTO model = new VideoCaptureInfoDTO
            {
                DeviceId = value.DeviceId.Safe(),
                CaptureState = value.CaptureState.ToModel(),
                CaptureError = value.CaptureError.ToModel(),
                Resolution = value.Resolution.ToModel(),
                VideoCaptureFramework = value.VideoCaptureFramework.ToModel(),
                FallbackState = value.FallbackState
            };

            return model;
        }

        /// <summary>
        /// Width, height and frame rate copy with no validation.
        /// </summary>
        public static VideoCaptureResolutionProto ToProto(this VideoCaptureResolutionDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoCaptureResolutionProto proto = new VideoCaptureResolutionProto
            {
                Width = value.Width,
                Height = value.Height,
                FrameRate = value.FrameRate
            };

            return proto;
        }

        public static VideoCaptureResolutionDTO ToModel(this VideoCaptureResolutionProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoCaptureResolutionDTO model = new VideoCaptureResolutionDTO
            {
                Width = value.Width,
                Height = value.Height,
                FrameRate = value.FrameRate
            };

            return model;
        }

        /// <summary>
        /// The framework, resolution and mirror mode convert through their own overloads, and
        /// IsHDCameraCaptureEnabled copies directly.
        /// </summary>
        public static VideoCaptureSettingsProto ToProto(this VideoCaptureSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoCaptureSettingsProto proto = new VideoCaptureSettingsProto
            {
                VideoCaptureFramework = value.VideoCaptureFramework.ToProto(),
                VideoCaptureResolution = value.VideoCaptureResolution.ToProto(),
                MirrorViewMode = value.MirrorViewMode.ToProto(),
                IsHDCameraCaptureEnabled = value.IsHDCameraCaptureEnabled
            };

            return proto;
        }

        public static VideoCaptureSettingsDTO ToModel(this VideoCaptureSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoCaptureSettingsDTO model = new VideoCaptureSettingsDTO
            {
                VideoCaptureFramework = value.VideoCaptureFramework.ToModel(),
                VideoCaptureResolution = value.VideoCaptureResolution.ToModel(),
                MirrorViewMode = value.MirrorViewMode.ToModel(),
                IsHDCameraCaptureEnabled = value.IsHDCameraCaptureEnabled
            };

            return model;
        }

        /// <summary>
        /// There is no null check on this side. File goes through FromUri, so a null Uri is sent as
        /// an empty string.
        /// </summary>
        public static VideoFileInfoProto ToProto(this VideoFileInfoDTO value)
        {
            VideoFileInfoProto proto = new VideoFileInfoProto
            {
                Width = value.Width,
                Height = value.Height,
                BitRate = value.BitRate,
                File = value.File.FromUri()
            };

            return proto;
        }

        public static VideoFileInfoDTO ToModel(this VideoFileInfoProto value)
        {
            if (value == null)
            {
                return new VideoFileInfoDTO();
            }

            // A null message has already given a new default VideoFileInfoDTO above. File passes
            // through ToUri, so the empty string sent for a null Uri comes back as null, and text
            // that does not parse as an absolute Uri also becomes null.
            VideoFileInfoDTO model = new VideoFileInfoDTO
            {
                Width = value.Width,
                Height = value.Height,
                BitRate = value.BitRate,
                File = value.File.ToUri()
            };

            return model;
        }

        /// <summary>
        /// Timestamp, size and Source copy directly, and ContributingSource converts through its
        /// overload. Contents is assigned without any conversion call in this method.
        /// </summary>
        public static VideoFrameDataProto ToProto(this VideoFrameDataDTO value)
        {
            if (value == null)
            {
                return null;
            } 

            VideoFrameDataProto proto = new VideoFrameDataProto
            {
                Timestamp = value.Timestamp,
                Width = value.Width,
                Height = value.Height,
                Source = value.Source,
                ContributingSource = value.ContributingSource.ToProto(),
                Contents = value.Contents
            };

            return proto;
        }

        public static VideoFrameDataDTO ToModel(this VideoFrameDataProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoFrameDataDTO model = new VideoFrameDataDTO()
            {
                Timestamp = value.Timestamp,
                Width = value.Width,
                Height = value.Height,
                Source = value.Source,
                ContributingSource = value.ContributingSource.ToModel(),
                Contents = value.Contents
            };

            return model;
        }

        /// <summary>
        /// Only width and height.
        /// </summary>
        public static VideoFrameFormatProto ToProto(this VideoFrameFormatDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoFrameFormatProto proto = new VideoFrameFormatProto
            {
                Width = value.Width,
                Height = value.Height
            };

            return proto;
        }

        public static VideoFrameFormatDTO ToModel(this VideoFrameFormatProto value)
        {
            if (value == null)
            {
                return null;
            }
 
            // The DTO takes width and height through its constructor rather than an object
            // initializer.
            return new VideoFrameFormatDTO(value.Width, value.Height);
        }

        /// <summary>
        /// There is no null check here, while ToModel turns a null message into a new default
        /// VideoFrameSizeDTO rather than null.
        /// </summary>
        public static VideoFrameSizeProto ToProto(this VideoFrameSizeDTO value)
        {
            VideoFrameSizeProto proto = new VideoFrameSizeProto()
            {
                Width = value.Width,
                Height = value.Height
            };

            return proto;
        }

        public static VideoFrameSizeDTO ToModel(this VideoFrameSizeProto value)
        {
            if (value == null)
            {
                return new VideoFrameSizeDTO();
            }

            VideoFrameSizeDTO model = new VideoFrameSizeDTO
            {
                Width = value.Width,
                Height = value.Height
            };

            return model;
        }

        /// <summary>
        /// There is no null check on this side. ViParams and VoParams convert through their own
        /// overloads, and OverrideContentFps copies directly.
        /// </summary>
        public static VideoParametersProto ToProto(this VideoParametersDTO value)
        {
            VideoParametersProto proto = new VideoParametersProto()
            {
                ViParams = value.VIParams.ToProto(),
                VoParams = value.VOParams.ToProto(),
                OverrideContentFps = value.OverrideContentFps
            };

            return proto;
        }

        /// <summary>
        /// Unlike the ToProto side, a null message here returns null.
        /// </summary>
        public static VideoParametersDTO ToModel(this VideoParametersProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoParametersDTO model = new VideoParametersDTO()
            {
                VIParams = value.ViParams.ToModel(),
                VOParams = value.VoParams.ToModel(),
                OverrideContentFps = value.OverrideContentFps
            };

            return model;
        }

        /// <summary>
        /// The repeated FilterTypes field is filled by a collection initializer, which adds each
        /// converted filter type to the message's existing collection rather than replacing it.
        /// </summary>
        public static VideoFrameCacheFilterSettingsProto ToProto(this VideoFrameCacheFilterSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            var proto = new VideoFrameCacheFilterSettingsProto
            {
                FilterTypes = { value.FilterTypes.Select(v => v.ToProto()) },
            };
            return proto;
        }

        public static VideoFrameCacheFilterSettingsDTO ToModel(this VideoFrameCacheFilterSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }
            var model = new VideoFrameCacheFilterSettingsDTO();
            // UnionWith merges into the FilterTypes set the new DTO already holds, so FilterTypes
            // must be non-null on a new DTO. Duplicates collapse: a message listing one type twice
            // plus a second type gives a set of two, and converting back sends two entries.
            model.FilterTypes.UnionWith(value.FilterTypes.Select(v => v.ToModel()));
            
            return model;
        }

        /// <summary>
        /// Nests the filter settings and copies MaxFrameCacheDuration unchanged, with no unit
        /// conversion in this method.
        /// </summary>
        public static VideoFrameCacheSettingsProto ToProto(this VideoFrameCacheSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoFrameCacheSettingsProto proto = new VideoFrameCacheSettingsProto()
            {
                FilterSettings = value.FilterSettings.ToProto(),
                MaxFrameCacheDuration = value.MaxFrameCacheDuration
            };

            return proto;
        }

        public static VideoFrameCacheSettingsDTO ToModel(this VideoFrameCacheSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoFrameCacheSettingsDTO model = new VideoFrameCacheSettingsDTO()
            {
                FilterSettings = value.FilterSettings.ToModel(),
                MaxFrameCacheDuration = value.MaxFrameCacheDuration
            };

            return model;
        }

        /// <summary>
        /// There is no null check on this side. Width, height and frame rate copy directly.
        /// </summary>
        public static VideoFrameParametersProto ToProto(this VideoFrameParametersDTO value)
        {
            VideoFrameParametersProto proto = new VideoFrameParametersProto()
            {
                Width = value.Width,
                Height = value.Height,
                FrameRate = value.FrameRate
            };

            return proto;
        }

        public static VideoFrameParametersDTO ToModel(this VideoFrameParametersProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoFrameParametersDTO model = (new VideoFrameParametersDTO()
            {
                Width = value.Width,
                Height = value.Height,
                FrameRate = value.FrameRate
            });

            return model;
        }

        /// <summary>
        /// Strength copies with no clamping to any range.
        /// </summary>
        public static VideoLightingEffectSettingsProto ToProto(this VideoLightingEffectSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoLightingEffectSettingsProto proto = new VideoLightingEffectSettingsProto()
            {
                Strength = value.Strength
            };

            return proto;
        }

        public static VideoLightingEffectSettingsDTO ToModel(this VideoLightingEffectSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoLightingEffectSettingsDTO model = new VideoLightingEffectSettingsDTO()
            {
                Strength = value.Strength
            };

            return model;
        }

        /// <summary>
        /// CreateMode and DeviceMode are named RenderCreateMode and RenderDeviceMode in the
        /// message.
        /// </summary>
        public static VideoRenderSettingsProto ToProto(this VideoRenderSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoRenderSettingsProto proto = new VideoRenderSettingsProto
            {
                RenderCreateMode = value.CreateMode.ToProto(),
                RenderDeviceMode = value.DeviceMode.ToProto()
            };

            return proto;
        }

        public static VideoRenderSettingsDTO ToModel(this VideoRenderSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoRenderSettingsDTO model = new VideoRenderSettingsDTO()
            {
                CreateMode = value.RenderCreateMode.ToModel(),
                DeviceMode = value.RenderDeviceMode.ToModel()
            };

            return model;
        }

        /// <summary>
        /// MaxQuality and MaxFps go to the message fields Quality and Fps, while the minimums keep
        /// their names.
        /// </summary>
        public static VideoStreamConstraintsProto ToProto(this VideoStreamConstraintsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoStreamConstraintsProto proto = new VideoStreamConstraintsProto()
            {
                Quality = value.MaxQuality.ToProto(),
                Fps = value.MaxFps.ToProto(),
                MinQuality = value.MinQuality.ToProto(),
                MinFps = value.MinFps.ToProto()
            };

            return proto;
        }

        public static VideoStreamConstraintsDTO ToModel(this VideoStreamConstraintsProto value)
        {
            if (value == null)
            {
                return null;
            }

            // Constructor arguments are positional in the order Quality, Fps, MinQuality, MinFps,
            // so a change to the constructor's parameter order has to be mirrored here.
            VideoStreamConstraintsDTO model = new VideoStreamConstraintsDTO
            (
                value.Quality.ToModel(),
                value.Fps.ToModel(),
                value.MinQuality.ToModel(),
                value.MinFps.ToModel()
            );

            return model;
        }

        /// <summary>
        /// Four values copied directly: stream id, pinned participant, speaker group and bandwidth
        /// priority.
        /// </summary>
        public static VideoStreamParametersProto ToProto(this VideoStreamParametersDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoStreamParametersProto proto = new VideoStreamParametersProto()
            {
                StreamId = value.StreamId,
                PinnedParticipant = value.PinnedParticipant,
                SpeakerGroup = value.SpeakerGroup,
                BandwidthPriority = value.BandwidthPriority
            };

            return proto;
        }

        public static VideoStreamParametersDTO ToModel(this VideoStreamParametersProto value)
        {
            if (value == null)
            {
                return null;
            }

            // StreamId is a constructor argument, and the other three values are set afterwards by
            // the initializer.
            VideoStreamParametersDTO model = new VideoStreamParametersDTO(value.StreamId)
            {
                PinnedParticipant = value.PinnedParticipant,
                SpeakerGroup = value.SpeakerGroup,
                BandwidthPriority = value.BandwidthPriority
            };

            return model;
        }

        /// <summary>
        /// Name and Tag copy directly, and the quality index converts through its overload. Streams
        /// and occupancy groups are then added to their repeated fields.
        /// </summary>
        public static VideoStreamLayoutSettingsProto ToProto(this VideoStreamLayoutSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoStreamLayoutSettingsProto proto = new VideoStreamLayoutSettingsProto()
            {
                Name = value.Name,
                Tag = value.Tag,
                VideoQualityIndex = value.VideoQualityIndex.ToProto()
            };

            value.Streams.ModelToProto(proto.Streams, model => model.ToProto());
            value.OccupancyGroups.ModelToProto(proto.OccupancyGroups, model => model.ToProto());
            return proto;
        }

        public static VideoStreamLayoutSettingsDTO ToModel(this VideoStreamLayoutSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            // Streams are converted into a temporary list first and then added one by one to a
            // VideoStreamParametersCollection, because the DTO receives finished collections
            // through its constructor.
            var streams = new List<VideoStreamParametersDTO>();
            value.Streams.ProtoToModel(streams, proto => proto.ToModel());

            var streamCollection = new VideoStreamParametersCollection();
            foreach (var stream in streams)
            {
                streamCollection.Add(stream);
            }

            // Occupancy groups use the same two-step build: convert into a list, then Add each
            // item to the collection in list order.
            var occupancyGroups = new List<VideoStreamOccupancyGroupDTO>();
            value.OccupancyGroups.ProtoToModel(occupancyGroups, proto => proto.ToModel());

            var occupancyGroupCollection = new VideoStreamOccupancyGroupCollection();
            foreach (var occupancyGroup in occupancyGroups)
            {
                occupancyGroupCollection.Add(occupancyGroup);
            }

            // Constructor order is name, tag, quality index, streams, then occupancy groups.
            VideoStreamLayoutSettingsDTO model = new VideoStreamLayoutSettingsDTO
            (
                value.Name,
                value.Tag,
                value.VideoQualityIndex.ToModel(),
                streamCollection,
                occupancyGroupCollection
            );

            return model;
        }

        /// <summary>
        /// Id, Name and OccupancyLimits go in the initializer, and speaker groups are added to the
        /// repeated field afterwards.
        /// </summary>
        public static VideoStreamOccupancyGroupProto ToProto(this VideoStreamOccupancyGroupDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoStreamOccupancyGroupProto proto = new VideoStreamOccupancyGroupProto
            {
                Id = value.Id,
                Name = value.Name,
                OccupancyLimits = value.OccupancyLimits.ToProto()
            };

            value.SpeakerGroups.ModelToProto(proto.SpeakerGroups, model => model.ToProto());
            return proto;
        }

        public static VideoStreamOccupancyGroupDTO ToModel(this VideoStreamOccupancyGroupProto value)
        {
            if (value == null)
            {
                return null;
            }

            // Speaker groups use the same list-then-collection build as the layout's streams, and
            // the finished collection goes to the constructor.
            var speakerGroups = new List<VideoStreamSpeakerGroupDTO>();
            value.SpeakerGroups.ProtoToModel(speakerGroups, proto => proto.ToModel());

            var speakerGroupCollection = new VideoStreamSpeakerGroupCollection();
            foreach (var speakerGroup in speakerGroups)
            {
                speakerGroupCollection.Add(speakerGroup);
            }

            VideoStreamOccupancyGroupDTO model = new VideoStreamOccupancyGroupDTO
            (
                value.Id,
                value.Name,
                value.OccupancyLimits.ToModel(),
                speakerGroupCollection
            );

            return model;
        }

        /// <summary>
        /// Minimum and Maximum copy as they are. Nothing here checks that Minimum is not above
        /// Maximum, so a range of 5 to 2 is carried unchanged.
        /// </summary>
        public static VideoStreamRangeProto ToProto(this VideoStreamRangeDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoStreamRangeProto proto = new VideoStreamRangeProto
            {
                Minimum = value.Minimum,
                Maximum = value.Maximum
            };

            return proto;
        }

        public static VideoStreamRangeDTO ToModel(this VideoStreamRangeProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoStreamRangeDTO model = new VideoStreamRangeDTO
            (
                value.Minimum,
                value.Maximum
            );

            return model;
        }

        /// <summary>
        /// Constraints and MembershipRange convert through their own overloads, and Id and Name
        /// copy directly.
        /// </summary>
        public static VideoStreamSpeakerGroupProto ToProto(this VideoStreamSpeakerGroupDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoStreamSpeakerGroupProto proto = new VideoStreamSpeakerGroupProto
            {
                Id = value.Id,
                Name = value.Name,
                Constraints = value.Constraints.ToProto(),
                MembershipRange = value.MembershipRange.ToProto()
            };

            return proto;
        }

        public static VideoStreamSpeakerGroupDTO ToModel(this VideoStreamSpeakerGroupProto value)
        {
            if (value == null)
            {
                return null;
            }

            // Constructor order is id, name, constraints, membership range.
            VideoStreamSpeakerGroupDTO model = new VideoStreamSpeakerGroupDTO
            (
                value.Id,
                value.Name,
                value.Constraints.ToModel(),
                value.MembershipRange.ToModel()
            );

            return model;
        }

        /// <summary>
        /// MediaStreamKey and MediaStreamDirection are named StreamKey and StreamDirection in the
        /// message. The eleven values after the blank line copy directly, except Codec, which
        /// passes through Safe().
        /// </summary>
        public static VideoStreamStatsProto ToProto(this VideoStreamStatsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            VideoStreamStatsProto proto = new VideoStreamStatsProto()
            {
                StreamKey = value.MediaStreamKey.ToProto(),
                StreamDirection = value.MediaStreamDirection.ToProto(),

                Width = value.Width,
                Height = value.Height,
                TotalBitRate = value.TotalBitRate,
                InstantaneousLoss = value.InstantaneousLoss,
                CumulativeLost = value.CumulativeLost,
                DelayMs = value.DelayMs,
                FrameRate = value.FrameRate,
                RtxRecoveredPackets = value.RtxRecoveredPackets,
                FecRecoveredPackets = value.FecRecoveredPackets,
                RetransmitBitRate = value.RetransmitBitRate,
                Codec = value.Codec.Safe()
            };

            return proto;
        }

        public static VideoStreamStatsDTO ToModel(this VideoStreamStatsProto value)
        {
            if (value == null)
            {
                return null;
            }

            VideoStreamStatsDTO model = new VideoStreamStatsDTO()
            {
                MediaStreamKey = value.StreamKey.ToModel(),
                MediaStreamDirection = value.StreamDirection.ToModel(),

                Width = value.Width,
                Height = value.Height,
                TotalBitRate = value.TotalBitRate,
                InstantaneousLoss = value.InstantaneousLoss,
                CumulativeLost = value.CumulativeLost,
                DelayMs = value.DelayMs,
                FrameRate = value.FrameRate,
                RtxRecoveredPackets = value.RtxRecoveredPackets,
                FecRecoveredPackets = value.FecRecoveredPackets,
                RetransmitBitRate = value.RetransmitBitRate,
                Codec = value.Codec
            };

            return model;
        }

        /// <summary>
        /// WindowHandle copies unchanged, WindowTitle passes through Safe(), and
        /// ExcludeTitleBarFromCapture is a plain flag.
        /// </summary>
        public static WindowSharingSettingsProto ToProto(this WindowSharingSettingsDTO value)
        {
            if (value == null)
            {
                return null;
            }

            WindowSharingSettingsProto proto = new WindowSharingSettingsProto
            {
                WindowHandle = value.WindowHandle,
                WindowTitle = value.WindowTitle.Safe(),
                ExcludeTitleBarFromCapture = value.ExcludeTitleBarFromCapture
            };

            return proto;
        }

        public static WindowSharingSettingsDTO ToModel(this WindowSharingSettingsProto value)
        {
            if (value == null)
            {
                return null;
            }

            WindowSharingSettingsDTO model = new WindowSharingSettingsDTO
            {
                WindowHandle = value.WindowHandle,
                WindowTitle = value.WindowTitle.Safe(),
                ExcludeTitleBarFromCapture = value.ExcludeTitleBarFromCapture
            };

            return model;
        }

        /// <summary>
		/// Convert CPUParametersDTO to CPUParametersProto
		/// </summary>
		/// <param name="value"></param>
		/// <returns>CPUParametersProto</returns>
        public static CpuParameters ToProto(this CPUParameters value)
        {
            // There is no null check on this side. Eight fields copy across, with MachineModel and
            // Vendor through Safe().
            CpuParameters proto = new CpuParameters()
            {
                Family = value.Family,
                Frequency = value.Frequency,
                MachineModel = value.MachineModel.Safe(),
                Model = value.Model,
                PhysicalCpus = value.PhysicalCpus,
                Stepping = value.Stepping,
                VCores = value.VCores,
                Vendor = value.Vendor.Safe()
            };

            return proto;
        }

        /// <summary>
		/// Convert CPUParametersProto to CPUParametersDTO
		/// </summary>
		/// <param name="value"></param>
		/// <returns>CPUParametersDTO</returns>
        public static CPUParameters ToModel(this CpuParameters value)
        {
            // A null message gives null, unlike the ToProto side, which has no guard.
            if (value == null)
            {
                return null;
            }
            CPUParameters model = new CPUParameters
            {
                Family = value.Family,
                Frequency = value.Frequency,
                MachineModel = value.MachineModel.Safe(),
                Model = value.Model,
                PhysicalCpus = value.PhysicalCpus,
                Stepping = value.Stepping,
                VCores = value.VCores,
                Vendor = value.Vendor.Safe()
            };

            return model;
        }
    }
}
