/*
 * Declares a managed handle type and a set of data structures that mirror a native media client's
 * interface across P/Invoke. MediaClientHandle owns a native handle and releases it through
 * MediaClientNativeMethods.BJN_DestroyHandle; the structs only carry data. For most structs,
 * sequential layout, field order, field widths and the I1, Bool, LPWStr, LPStr, ByValTStr and
 * ByValArray markings together fix the byte layout, so reordering fields or changing a marking
 * moves every later offset. Settings structs embed one another by value, so a top-level struct
 * such as MediaSessionConnectSettings marshals as one contiguous block that includes every nested
 * struct and fixed-size array.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security.Permissions;


namespace SeldaNix.MediaFacade.Interop
{
    static partial class MediaClientInteropTypes
    {
        /// <summary>
        /// Wraps a native client handle so the runtime releases it once, through ReleaseHandle,
        /// when the handle is disposed or finalized. Passing true as ownsHandle to the base
        /// constructor is what makes the release happen. Starting from IntPtr.Zero marks a new
        /// instance as invalid until the marshaller stores a real handle in it.
        /// </summary>
        public sealed class MediaClientHandle : SafeHandle
        {
            /// <summary>
            /// The constructor is private and takes no arguments. The interop marshaller can still
            /// create the instance itself when a native call hands back this type, but other code
            /// cannot wrap an arbitrary pointer in it.
            /// </summary>
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
            [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
            private MediaClientHandle()
                : base(IntPtr.Zero, true)
            {
            }

            /// <summary>
            /// Zero is the only invalid value. If a native call returns zero, IsInvalid is true and
            /// the runtime never calls ReleaseHandle for that instance.
            /// </summary>
            public override bool IsInvalid
            {
                get { return this.handle == IntPtr.Zero; }
            }

            protected override bool ReleaseHandle()
            {
                // The runtime calls this only for a valid, owned handle. SafeHandle reference
                // counting delays it until no in-flight call is still using the handle.
                MediaClientNativeMethods.BJN_DestroyHandle(this.handle);
                // Returns true without checking any result from the destroy call. The runtime
                // would treat a false return as a failed release.
                return true;
            }
        }

        /// <summary>
        /// Every value field has its own slot, unlike the explicit-layout Union further down.
        /// BooleanValue, IntegerValue and StringValue can all hold data at once; the layout itself
        /// does not say which one is meant. Offsets are VarType at 0, the one-byte bool at 4,
        /// padding, IntegerValue at 8, and the string pointer at 12 in a 32-bit process or 16 in a
        /// 64-bit one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VariantObject
        {
            public int VarType;

            [MarshalAs(UnmanagedType.I1)]
            public bool BooleanValue;

            public int IntegerValue;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string StringValue;
        }

        /// <summary>
        /// The VariantObject is embedded inline after the key pointer, not referenced through a
        /// pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PropertyObject
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Key;

            [MarshalAs(UnmanagedType.Struct)]
            public VariantObject Value;
        }

        /// <summary>
        /// Two 32-bit ints with no padding, 8 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoFrameSize
        {
            public int Width;
            public int Height;
        }

        /// <summary>
        /// The four blocks are embedded by value in this order. Changing the size of any nested
        /// struct shifts the offsets of the blocks that follow it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaClientInitializationSettings
        {
            [MarshalAs(UnmanagedType.Struct)]
            public VideoRenderSettings VideoRenderSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public VideoCaptureSettings VideoCaptureSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public ScreenCaptureSettings ScreenCaptureSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public VideoFrameCacheSettings VideoFrameCacheSettings;
        }

        /// <summary>
        /// Each LPWStr field marshals as a pointer to a null-terminated UTF-16 buffer. A null
        /// string becomes a null pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoRenderSettings
        {
            public int DeliverFrameMode;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string CreateMode;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DeviceMode;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoCaptureSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string VideoCaptureFramework;
            [MarshalAs(UnmanagedType.Struct)]
            public VideoCaptureResolution VideoCaptureResolution;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string MirrorViewMode;
            /// <summary>
            /// Bool marshals as a four-byte integer, unlike the one-byte I1 used for most other
            /// flags here. Switching between them changes this struct's size and every offset after
            /// it.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool IsHDCameraCaptureEnabled;
        }

        /// <summary>
        /// There is no StructLayout attribute, but C# structs default to sequential layout. With
        /// three ints and no strings, the default ANSI character set has no effect, so the struct
        /// is 12 bytes.
        /// </summary>
        public struct VideoCaptureResolution
        {
            public int Width;
            public int Height;
            public int FrameRate;
        }


        /// <summary>
        /// A string pointer followed by a one-byte flag. Padding after the flag rounds the struct
        /// up to pointer alignment.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ScreenCaptureSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)] public string CapturerAppPath;
            [MarshalAs(UnmanagedType.I1)] public bool AvoidWindowFiltering;
        }

        /// <summary>
        /// An int followed by the embedded filter block, whose only field is a string pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoFrameCacheSettings
        {
            public int MaxCacheDurationInSeconds;
            [MarshalAs(UnmanagedType.Struct)]
            public VideoFrameCacheFilterSettings FilterSettings;
        }

        /// <summary>
        /// This struct is also embedded in MediaSessionConnectSettings, so a layout change here
        /// moves fields in both places.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoFrameCacheFilterSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string FilterTypes;
        }

        /// <summary>
        /// The five settings blocks are embedded inline in this order. Each nested struct's size
        /// decides where the next one starts.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaClientSettings
        {
            [MarshalAs(UnmanagedType.Struct)]
            public MediaPlatformSettings MediaPlatformSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public MediaConfigFileSettings MediaConfigFileSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public MediaLogSettings MediaLogSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public CrashHandlerSettings CrashHandlerSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public DolbyNoiseReductionSettings DolbyNoiseReductionSettings;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaPlatformSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string MediaPlatformType;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string UserAgent;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string AppVersion;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaConfigFileSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string ConfigPath;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string ConfigFileName;
        }

        /// <summary>
        /// A single string pointer. MediaAttributes declares its own field with the same name
        /// rather than embedding this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaConfigSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string OverrideConfigXml;
        }

        /// <summary>
        /// A one-byte flag followed by two string pointers. The flag is padded out to pointer
        /// alignment.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaLogSettings
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableLogging;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string LogPath;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string LogPrefix;
        }

        /// <summary>
        /// Holds a top-level flag plus two nested blocks, and each nested block carries its own
        /// enable flag.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CrashHandlerSettings
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableExceptionHandling;
            [MarshalAs(UnmanagedType.Struct)]
            public CrashDumpSettings CrashDumpSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public CrashReporterSettings CrashReporterSettings;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CrashDumpSettings
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableCrashDumpGeneration;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string CrashDumpType;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string CrashDumpOutputPath;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CrashReporterSettings
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableCrashReporting;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string CrashReporterAppPath;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string CrashReporterAppFileName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string CrashReporterConfiguration;
        }

        /// <summary>
        /// Two string pointers for the noise-reduction model and binary paths. The matching enable
        /// flag is in AudioSystemSettings, not here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DolbyNoiseReductionSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DolbyNoiseReductionModelPath;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DolbyNoiseReductionBinaryPath;
        }

        /// <summary>
        /// Mixes pointer-backed strings with large inline blocks. VideoStreamLayoutSettings adds
        /// 232,828 bytes and DCPSettings adds 6,148, so the marshalled struct exceeds 238,976
        /// bytes, and each pass across the boundary copies all of it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaSessionConnectSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string MeetingId;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string MeetingGuid;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string MeetingUri;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string SipIpAddress;
            [MarshalAs(UnmanagedType.Struct)]
            public TurnServerSettings TurnServerSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public MeetingParticipant MeetingParticipant;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string MeetingFeatures;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string UserFeatures;
            [MarshalAs(UnmanagedType.Struct)]
            public MeetingCapabilities MeetingCapabilities;
            [MarshalAs(UnmanagedType.Struct)]
            public MediaArchitectureSettings MediaArchitectureSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public MediaFlowState MediaFlowState;
            [MarshalAs(UnmanagedType.Struct)]
            public MediaAttributes MediaAttributes;
            [MarshalAs(UnmanagedType.Struct)]
            public MediaDegradationSettings MediaDegradationSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public MediaDebugOptions MediaDebugSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public DCPSettings DCPSettings;
            /// <summary>
            /// A raw int rather than an enum type, so the marshaller passes any value through
            /// unchecked.
            /// </summary>
            public int VideoStreamLayoutAuthority;
            [MarshalAs(UnmanagedType.Struct)]
            public VideoStreamLayoutSettings VideoStreamLayoutSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public VideoFrameCacheFilterSettings VideoFrameCacheFilterSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public AudioSystemSettings AudioSystemSettings;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TurnServerSettings
        {
            /// <summary>
            /// Fixes the marshalled array at nine TurnServer entries, whatever the managed array
            /// holds.
            /// </summary>
            public const int MaxTurnServerArraySize = 9;

            [MarshalAs(UnmanagedType.I1)]
            public bool ForceTurn;
            /// <summary>
            /// The array always marshals as nine slots, so only this count can say how many are
            /// filled. For example, two servers means a count of 2 and seven default entries, whose
            /// string fields marshal as null pointers.
            /// </summary>
            public UInt32 TurnServerCount;
            /// <summary>
            /// A managed array shorter than nine elements makes marshalling throw, so callers fill
            /// the unused slots with default entries.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxTurnServerArraySize, ArraySubType = UnmanagedType.Struct)]
            public TurnServer[] TurnServers;
        }

        /// <summary>
        /// Five string pointers and three 32-bit unsigned values. Because the strings are pointers,
        /// the nine entries stay small even though the array is embedded inline.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TurnServer
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Protocol;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Address;
            public UInt32 Port;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Username;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Password;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Hostname;
            public UInt32 Priority;
            public UInt32 Bandwidth;
        }

        /// <summary>
        /// Two string pointers, each marshalled as null-terminated UTF-16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MeetingParticipant
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Id;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DisplayName;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MeetingCapabilities
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableRemoteDesktopControl;
        }

        /// <summary>
        /// Two string pointers followed by two one-byte flags, which sit next to each other before
        /// the trailing padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaArchitectureSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string MediaArchitecture;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Version;
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableClientLayoutOrdering;
            [MarshalAs(UnmanagedType.I1)]
            public bool IsXLMEnabled;
        }

        /// <summary>
        /// Six one-byte flags with no padding between them, because each has an alignment of one.
        /// The struct is 6 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaFlowState
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool OutgoingAudioMuted;
            [MarshalAs(UnmanagedType.I1)]
            public bool OutgoingVideoMuted;
            [MarshalAs(UnmanagedType.I1)]
            public bool RemoteAudioEnabled;
            [MarshalAs(UnmanagedType.I1)]
            public bool RemoteVideoEnabled;
            [MarshalAs(UnmanagedType.I1)]
            public bool ContentStreamEnabled;
            [MarshalAs(UnmanagedType.I1)]
            public bool AuxiliaryAudioSendEnabled;
        }

        /// <summary>
        /// Two string pointers. The JSON text passes through as a plain string, and nothing here
        /// parses or validates it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaAttributes
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string OverrideConfigXml;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string MediaSessionAttributesJSON;
        }

        /// <summary>
        /// Seven one-byte flags laid out back to back, 7 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaDegradationSettings
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool LocalEchoProbable;
            [MarshalAs(UnmanagedType.I1)]
            public bool SpeakingWhileMuted;
            [MarshalAs(UnmanagedType.I1)]
            public bool ChoppyRxClientAudio;
            [MarshalAs(UnmanagedType.I1)]
            public bool ChoppyTxClientAudio;
            [MarshalAs(UnmanagedType.I1)]
            public bool ExcessiveSystemCpuLoad;
            [MarshalAs(UnmanagedType.I1)]
            public bool VideoInboundBandwidthIsInsufficient;
            [MarshalAs(UnmanagedType.I1)]
            public bool VideoOutboundBandwidthIsInsufficient;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaDebugOptions
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableVideoDebugging;
        }

        /// <summary>
        /// ByValTStr with the Unicode character set reserves 1024 UTF-16 characters (2048 bytes)
        /// inline for each string. Longer values are cut to 1023 characters so the terminator fits.
        /// The size is 3 × 2048 + 4 = 6,148 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DCPSettings
        {
            public const int MaxStrLength = 1024;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string SerialNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string IpAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string CallGuid;
            public UInt32 SipPort;
        }

        /// <summary>
        /// Size traced from the nested types: Name and Tag take 4,096 bytes, the two int fields end
        /// at 4,104, the 30 streams add 480 to reach 4,584, the group count brings it to 4,588, and
        /// the ten occupancy groups add 228,240. The total is 232,828 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoStreamLayoutSettings
        {
            public const int MaxStrLength = 1024;
            public const int MaxStreamsCount = 30;
            public const int MaxOccupancyCount = 10;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string Tag;
            public int VideoQualityIndex;
            /// <summary>
            /// Streams always marshals as 30 slots, so StreamsCount is the only field that can mark
            /// how many are in use. The managed array must still hold at least 30 elements.
            /// </summary>
            public UInt32 StreamsCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxStreamsCount, ArraySubType = UnmanagedType.Struct)]
            public VideoStreamParameters[] Streams;
            public UInt32 OccupancyGroupsCount;
            /// <summary>
            /// Each of the ten groups carries its own ten speaker groups inline. Every group's
            /// SpeakerGroups array also needs ten elements, not just this outer array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxOccupancyCount, ArraySubType = UnmanagedType.Struct)]
            public VideoStreamOccupancyGroup[] OccupancyGroups;
        }

        /// <summary>
        /// Four 32-bit unsigned values, 16 bytes. Thirty of them make up the 480-byte Streams
        /// block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoStreamParameters
        {
            public UInt32 StreamId;
            public UInt32 PinnedParticipant;
            public UInt32 SpeakerGroup;
            public UInt32 BandwidthPriority;
        }

        /// <summary>
        /// 22,824 bytes: Id 4, Name 2,048, OccupancyLimits 8, SpeakerGroupsCount 4, then ten
        /// 2,076-byte speaker groups totalling 20,760.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoStreamOccupancyGroup
        {
            public const int MaxStrLength = 1024;
            public const int MaxSpeakerGroupsCount = 10;

            public UInt32 Id;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string Name;
            [MarshalAs(UnmanagedType.Struct)]
            public VideoStreamRange OccupancyLimits;
            public UInt32 SpeakerGroupsCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSpeakerGroupsCount, ArraySubType = UnmanagedType.Struct)]
            public VideoStreamSpeakerGroup[] SpeakerGroups;
        }

        /// <summary>
        /// 2,076 bytes: Id at 0, Name from 4 to 2,052, the 16-byte Constraints ending at 2,068, and
        /// the 8-byte MembershipRange ending at 2,076.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoStreamSpeakerGroup
        {
            public const int MaxStrLength = 1024;

            public UInt32 Id;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string Name;
            [MarshalAs(UnmanagedType.Struct)]
            public VideoStreamConstraints Constraints;
            [MarshalAs(UnmanagedType.Struct)]
            public VideoStreamRange MembershipRange;
        }

        /// <summary>
        /// Four 32-bit unsigned values. Nothing in this struct keeps the minimums at or below the
        /// maximums.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoStreamConstraints
        {
            public UInt32 MaxQuality;
            public UInt32 MaxFps;
            public UInt32 MinQuality;
            public UInt32 MinFps;
        }

        /// <summary>
        /// Two 32-bit unsigned values, 8 bytes. Serves both as an occupancy limit and as a
        /// speaker-group membership range.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoStreamRange
        {
            public UInt32 Minimum;
            public UInt32 Maximum;
        }

        /// <summary>
        /// Two one-byte flags at offsets 0 and 1, padding to offset 4 for AudioCaptureMode, then
        /// the last flag at offset 8. The struct pads out to 12 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct AudioSystemSettings
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableAudioDebugging;
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableAudioStateDumping;
            public int AudioCaptureMode;
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableDolbyNoiseReductionFeature;
        }

        /// <summary>
        /// An int, four floats and an int take 24 bytes; the one-byte flag at offset 24 is padded
        /// out to 28.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct OverlayCompositionSettings
        {
            public int Type;
            public float Xoffset;
            public float Yoffset;
            public float Width;
            public float Height;
            public int ZOrder;
            [MarshalAs(UnmanagedType.I1)]
            public bool RemoveBackground;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoCompositionSettings
        {
            /// <summary>
            /// Fixes the overlay array at three slots. OverlayCompositionSettingsCount says how
            /// many are used, and the managed array still needs three elements.
            /// </summary>
            public const int MaxArraySize = 3;

            public int BaseCompositionLayerType;
            public uint OverlayCompositionSettingsCount;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxArraySize, ArraySubType = UnmanagedType.Struct)]
            public OverlayCompositionSettings[] OverlayCompositionSettings;
        }

        /// <summary>
        /// Eight strings are embedded inline at 2,048 bytes each, 16,384 bytes in all. Context is
        /// the only string passed as a pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ContentShareSettings
        {
            public const int MaxStrLength = 1024;

            public int ContentShareType;
            [MarshalAs(UnmanagedType.I1)]
            public bool ShowSharingBorder;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string SharingBorderTitleText;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string SharingBorderStopText;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string MonitorDeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string ApplicationName;
            public int AppId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string WindowTitle;
            /// <summary>
            /// UInt64 is 8 bytes in both 32-bit and 64-bit processes, so a pointer-sized window
            /// handle must be widened to fit this field.
            /// </summary>
            public UInt64 WindowHandle;
            [MarshalAs(UnmanagedType.I1)]
            public bool ExcludeTitleBarFromCapture;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string SharingBorderStopRdcText;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string DeviceId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableAudioSharing;
            [MarshalAs(UnmanagedType.Struct)]
            public AudioContentShareSettings AudioShareSettings;
            [MarshalAs(UnmanagedType.Struct)]
            public ContentShareGeometry SharingGeometry;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Context;
        }

        /// <summary>
        /// Four 32-bit ints in left, top, right, bottom order, 16 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct GeometryRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Wraps a single GeometryRect inline, so it has the same 16-byte layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ContentShareGeometry
        {
            [MarshalAs(UnmanagedType.Struct)]
            public GeometryRect Bounds;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct AudioContentShareSettings
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool EnableLocalAudioPlayback;
        }

        /// <summary>
        /// Height comes before Width here, the reverse of VideoFrameSize. Code that fills these
        /// fields by position must not assume the two structs match.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PhotoCaptureSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Type;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string SubType;
            public UInt32 Height;
            public UInt32 Width;
        }

        /// <summary>
        /// Three independent string pointers. Nothing here ties FullPath to DirectoryName and
        /// FileName.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SaveFileSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string FullPath;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DirectoryName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string FileName;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CollaborationTokenAcquisitionSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)] public string Context;
        }

        /// <summary>
        /// Six strings are embedded inline at 2,048 bytes each, 12,288 bytes in all. A string
        /// longer than 1023 characters is cut to fit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MediaDeviceSelection
        {
            public const int MaxStrLength = 1024;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string SpeakerId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string SpeakerName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string MicrophoneId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string MicrophoneName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string CameraId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string CameraName;
        }

        /// <summary>
        /// A string pointer followed by a one-byte Loop flag.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct AudioFilePlaybackSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string FilePath;
            [MarshalAs(UnmanagedType.I1)]
            public bool Loop;
        }

        /// <summary>
        /// A single string pointer marshalled as null-terminated UTF-16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoBackgroundEffectSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)] 
            public string ImagePath;
        }

        /// <summary>
        /// A single int. This file sets no range for Strength.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoBlurEffectSettings
        {
            public int Strength;
        }

        /// <summary>
        /// A string pointer, an int, and a one-byte flag, in that order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoEffectsSettings
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string LibraryPath;
            public int Library;
            [MarshalAs(UnmanagedType.I1)]
            public bool AutoEnabled;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VideoLightingEffectSettings
        {
            public int Strength;
        }

        /// <summary>
        /// Without a StructLayout attribute this struct is sequential with the ANSI character set,
        /// so ByValTStr counts single bytes. Guid takes 1,024 bytes and each URL 4,096, for 1,024 +
        /// 4 + 4 + 4,096 + 4,096 = 9,224 bytes.
        /// </summary>
        public struct RdcGrantSettings
        {
            public const int MaxStrLength = 1024;
            public const int MaxUrlStrLength = 4096;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string Guid;
            public int Status;
            public int ClipboardStatus;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxUrlStrLength)]
            public string DownloadUrl;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxUrlStrLength)]
            public string UploadUrl;
        }

        /// <summary>
        /// Also ANSI by default. The 1,024-byte Guid plus the one-byte flag gives 1,025 bytes, with
        /// no padding because every field has an alignment of one.
        /// </summary>
        public struct RdcRequestSettings
        {
            public const int MaxStrLength = 1024;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxStrLength)]
            public string Guid;
            [MarshalAs(UnmanagedType.I1)]
            public bool ClipboardAccess;
        }

        /// <summary>
        /// Type sits at offset 0 and the 8-byte Union at offset 4, so the struct is 12 bytes. Type
        /// is the only field that can say which union member holds the event.
        /// </summary>
        public struct ClientRdcEventInterop
        {
            public int Type;
            public Union Union;
        }

        /// <summary>
        /// Every member starts at offset 0, so the union is as large as its largest member,
        /// MouseScroll at 8 bytes. Writing one member overwrites the others: after setting
        /// MouseMove.PosX to 10, Keyboard.KeyCode also reads 10.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
        public struct Union
        {
            [FieldOffset(0)]
            public MouseMove MouseMove;
            [FieldOffset(0)]
            public MouseKeyOrDrag MouseKeyOrDrag;
            [FieldOffset(0)]
            public MouseScroll MouseScroll;
            [FieldOffset(0)]
            public Keyboard Keyboard;
            [FieldOffset(0)]
            public Clipboard Clipboard;
        }

        /// <summary>
        /// Two unsigned 16-bit positions, 4 bytes.
        /// </summary>
        public struct MouseMove
        {
            public ushort PosX;
            public ushort PosY;
        }

        /// <summary>
        /// PosX sits at offset 2 here, not 0 as in MouseMove and MouseScroll. Reading
        /// MouseMove.PosX after writing this member returns the button number instead.
        /// </summary>
        public struct MouseKeyOrDrag
        {
            public ushort MousePressButtonNumber;
            public ushort PosX;
            public ushort PosY;
        }

        /// <summary>
        /// Signed 16-bit deltas follow the positions, making this the largest union member at 8
        /// bytes.
        /// </summary>
        public struct MouseScroll
        {
            public ushort PosX;
            public ushort PosY;
            public short DeltaX;
            public short DeltaY;
        }

        /// <summary>
        /// A single 16-bit value at offset 0 of the union.
        /// </summary>
        public struct Keyboard
        {
            public ushort KeyCode;
        }

        /// <summary>
        /// A single 16-bit value, which overlaps Keyboard.KeyCode and the PosX of MouseMove and
        /// MouseScroll.
        /// </summary>
        public struct Clipboard
        {
            public ushort UploadStatus;
        }


        public struct AudioConferenceSettings
        {
            /// <summary>
            /// Fixes the Settings array at sixteen slots. AudioConferenceSettingCount says how many
            /// are used, and the managed array must still hold sixteen elements.
            /// </summary>
            public const int MaxAudioConferenceSettingArraySize = 16;

            public UInt32 AudioConferenceSettingCount;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxAudioConferenceSettingArraySize, ArraySubType = UnmanagedType.Struct)]
            public AudioConferenceSetting[] Settings;
        }


        /// <summary>
        /// LPStr marshals ConferenceGuid as a single-byte ANSI string, unlike the UTF-16 LPWStr
        /// strings used elsewhere in this file.
        /// </summary>
        public struct AudioConferenceSetting
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string ConferenceGuid;
            public Int32 Direction;
            public Int32 Gain;
        }

        /// <summary>
        /// RequestId is an ANSI string pointer, and the sixteen-slot settings block follows inline.
        /// </summary>
        public struct AudioConferenceRequest
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string RequestId;

            [MarshalAs(UnmanagedType.Struct)]
            public AudioConferenceSettings Settings;
        }


        /// <summary>
        /// The filter block is embedded inline, and UserData is an ANSI string pointer.
        /// </summary>
        public struct MediaSessionStatsRequest
        {
            [MarshalAs(UnmanagedType.Struct)]
            public MediaSessionStatsFilter Filter;
            [MarshalAs(UnmanagedType.LPStr)]
            public string UserData;
        }


        /// <summary>
        /// Both filters marshal as ANSI string pointers, and a null filter becomes a null pointer.
        /// </summary>
        public struct MediaSessionStatsFilter
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string Filter;
            [MarshalAs(UnmanagedType.LPStr)]
            public string VideoStreamFilter;
        }

        /// <summary>
        /// U1 and I4 fix the widths at one and four bytes. Offsets are the four flags at 0 to 3,
        /// SpeakerVolumeLevel at 4, SpeakerSessionVolumeMuted at 8, padding,
        /// SpeakerSessionVolumeLevel at 12, MicrophoneMuted at 16, padding, and
        /// MicrophoneVolumeLevel at 20, for 24 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct AudioDeviceStats
        {
            [MarshalAs(UnmanagedType.U1)]
            public bool SpeakerMasterVolumeSet;
            [MarshalAs(UnmanagedType.U1)]
            public bool SpeakerSessionVolumeSet;
            [MarshalAs(UnmanagedType.U1)]
            public bool MicrophoneMasterVolumeSet;

            [MarshalAs(UnmanagedType.U1)]
            public bool SpeakerMuted;
            [MarshalAs(UnmanagedType.I4)]
            public int  SpeakerVolumeLevel;
            [MarshalAs(UnmanagedType.U1)]
            public bool SpeakerSessionVolumeMuted;
            [MarshalAs(UnmanagedType.I4)]
            public int  SpeakerSessionVolumeLevel;

            [MarshalAs(UnmanagedType.U1)]
            public bool MicrophoneMuted;
            [MarshalAs(UnmanagedType.I4)]
            public int  MicrophoneVolumeLevel;
        }
    }
}
