/*
 * Event argument classes raised by the media client, each a sealed EventArgs serialized by
 * Newtonsoft.Json with camelCase names and each with a copy constructor taking an instance of its
 * own type. Given null, a copy constructor returns at once, so the new object keeps whatever state
 * its field initializers give. Nested MousePoint, MediaStreamInfo, VideoFrameData, MediaClientInfo
 * and connect settings objects are rebuilt through their copy constructors or DeepCopy, while
 * Result and the remaining members are assigned directly. The three collaboration mouse classes
 * carry the pointer position together with the view size, frame size and scroll offsets. Several
 * classes have no members and only signal that something happened.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Event arguments: AudioConferenceEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioConferenceEventArgs : EventArgs
    {
        /// <summary>
        /// Data is stored as given, with no parsing; the copy constructor assigns the same string,
        /// which is immutable, so sharing it has no effect on either object.
        /// </summary>
        public string Data { get; set; }

        public AudioConferenceEventArgs()
        {
        }

        public AudioConferenceEventArgs(AudioConferenceEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            Data = original.Data;
        }
    }

    /// <summary>
    /// Event arguments: CollaborationMouseButtonEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CollaborationMouseButtonEventArgs : EventArgs
    {
        public MouseButtonState ButtonState { get; set; }

        public MouseButton ChangedButton { get; set; }

        public int ClickCount { get; set; }

        public MousePoint Position { get; set; }

        public MouseButtonState LeftButton { get; set; }

        public MouseButtonState MiddleButton { get; set; }

        public MouseButtonState RightButton { get; set; }

        public MouseButtonState XButton1 { get; set; }

        public MouseButtonState XButton2 { get; set; }

        /// <summary>
        /// Size of the view, size of the video frame shown in it and the view's scroll offsets:
        /// with them the host maps <see cref="Position"/> onto the shared content.
        /// </summary>
        public double ControlWidth { get; set; }

        public double ControlHeight { get; set; }

        public double FrameWidth { get; set; }

        public double FrameHeight { get; set; }

        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        public CollaborationMouseButtonEventArgs()
        {
        }

        /// <summary>
        /// Assigns every property in declaration order with no checks: a null position, zero view
        /// or frame sizes and negative offsets are kept as given. The MousePoint is stored by
        /// reference, so later changes to it show here.
        /// </summary>
        public CollaborationMouseButtonEventArgs(MouseButtonState buttonState, MouseButton changedButton, int clickCount, MousePoint position, MouseButtonState leftButton, MouseButtonState middleButton, MouseButtonState rightButton, MouseButtonState xButton1, MouseButtonState xButton2, double controlWidth, double controlHeight, double frameWidth, double frameHeight, double offsetX, double offsetY)
        {
            ButtonState = buttonState;
            ChangedButton = changedButton;
            ClickCount = clickCount;
            Position = position;
            LeftButton = leftButton;
            MiddleButton = middleButton;
            RightButton = rightButton;
            XButton1 = xButton1;
            XButton2 = xButton2;
            ControlWidth = controlWidth;
            ControlHeight = controlHeight;
            FrameWidth = frameWidth;
            FrameHeight = frameHeight;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        public CollaborationMouseButtonEventArgs(CollaborationMouseButtonEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            ButtonState = original.ButtonState;
            ChangedButton = original.ChangedButton;
            ClickCount = original.ClickCount;
            // Position is rebuilt as a new MousePoint from X and Y, so moving the point on the
            // copy leaves the original untouched; a null position stays null.
            Position = original.Position == null ? null : new MousePoint(original.Position.X, original.Position.Y);
            LeftButton = original.LeftButton;
            MiddleButton = original.MiddleButton;
            RightButton = original.RightButton;
            XButton1 = original.XButton1;
            XButton2 = original.XButton2;
            // The view, frame and offset values are copied unchanged, so a copy maps Position onto
            // the content the same way the original does.
            ControlWidth = original.ControlWidth;
            ControlHeight = original.ControlHeight;
            FrameWidth = original.FrameWidth;
            FrameHeight = original.FrameHeight;
            OffsetX = original.OffsetX;
            OffsetY = original.OffsetY;
        }
    }

    /// <summary>
    /// Event arguments: CollaborationMouseEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CollaborationMouseEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the same pointer, button and view data as the button event, without ChangedButton,
        /// ButtonState or ClickCount.
        /// </summary>
        public MousePoint Position { get; set; }

        public MouseButtonState LeftButton { get; set; }

        public MouseButtonState MiddleButton { get; set; }

        public MouseButtonState RightButton { get; set; }

        public MouseButtonState XButton1 { get; set; }

        public MouseButtonState XButton2 { get; set; }

        /// <summary>
        /// Size of the view, size of the video frame shown in it and the view's scroll offsets:
        /// with them the host maps <see cref="Position"/> onto the shared content.
        /// </summary>
        public double ControlWidth { get; set; }

        public double ControlHeight { get; set; }

        public double FrameWidth { get; set; }

        public double FrameHeight { get; set; }

        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        public CollaborationMouseEventArgs()
        {
        }

        /// <summary>
        /// Like the button event's constructor, this one stores the position by reference and
        /// checks nothing.
        /// </summary>
        public CollaborationMouseEventArgs(MousePoint position, MouseButtonState leftButton, MouseButtonState middleButton, MouseButtonState rightButton, MouseButtonState xButton1, MouseButtonState xButton2, double controlWidth, double controlHeight, double frameWidth, double frameHeight, double offsetX, double offsetY)
        {
            Position = position;
            LeftButton = leftButton;
            MiddleButton = middleButton;
            RightButton = rightButton;
            XButton1 = xButton1;
            XButton2 = xButton2;
            ControlWidth = controlWidth;
            ControlHeight = controlHeight;
            FrameWidth = frameWidth;
            FrameHeight = frameHeight;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        public CollaborationMouseEventArgs(CollaborationMouseEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            // Cloned as in the button event, so the copy owns its own point.
            Position = original.Position == null ? null : new MousePoint(original.Position.X, original.Position.Y);
            LeftButton = original.LeftButton;
            MiddleButton = original.MiddleButton;
            RightButton = original.RightButton;
            XButton1 = original.XButton1;
            XButton2 = original.XButton2;
            ControlWidth = original.ControlWidth;
            ControlHeight = original.ControlHeight;
            FrameWidth = original.FrameWidth;
            FrameHeight = original.FrameHeight;
            OffsetX = original.OffsetX;
            OffsetY = original.OffsetY;
        }
    }

    /// <summary>
    /// Event arguments: CollaborationMouseWheelEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CollaborationMouseWheelEventArgs : EventArgs
    {
        /// <summary>
        /// Delta is an int taken as given: this class neither scales it nor changes its sign, and
        /// positive and negative values both pass through.
        /// </summary>
        public int Delta { get; set; }

        public MousePoint Position { get; set; }

        public MouseButtonState LeftButton { get; set; }

        public MouseButtonState MiddleButton { get; set; }

        public MouseButtonState RightButton { get; set; }

        public MouseButtonState XButton1 { get; set; }

        public MouseButtonState XButton2 { get; set; }

        /// <summary>
        /// Size of the view, size of the video frame shown in it and the view's scroll offsets:
        /// with them the host maps <see cref="Position"/> onto the shared content.
        /// </summary>
        public double ControlWidth { get; set; }

        public double ControlHeight { get; set; }

        public double FrameWidth { get; set; }

        public double FrameHeight { get; set; }

        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        public CollaborationMouseWheelEventArgs()
        {
        }

        /// <summary>
        /// Delta comes first, followed by the same twelve pointer and view values as
        /// CollaborationMouseEventArgs, in the same order.
        /// </summary>
        public CollaborationMouseWheelEventArgs(int delta, MousePoint position, MouseButtonState leftButton, MouseButtonState middleButton, MouseButtonState rightButton, MouseButtonState xButton1, MouseButtonState xButton2, double controlWidth, double controlHeight, double frameWidth, double frameHeight, double offsetX, double offsetY)
        {
            Delta = delta;
            Position = position;
            LeftButton = leftButton;
            MiddleButton = middleButton;
            RightButton = rightButton;
            XButton1 = xButton1;
            XButton2 = xButton2;
            ControlWidth = controlWidth;
            ControlHeight = controlHeight;
            FrameWidth = frameWidth;
            FrameHeight = frameHeight;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        public CollaborationMouseWheelEventArgs(CollaborationMouseWheelEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            Delta = original.Delta;
            // The same MousePoint clone as in the other mouse events, with Delta copied beside it.
            Position = original.Position == null ? null : new MousePoint(original.Position.X, original.Position.Y);
            LeftButton = original.LeftButton;
            MiddleButton = original.MiddleButton;
            RightButton = original.RightButton;
            XButton1 = original.XButton1;
            XButton2 = original.XButton2;
            ControlWidth = original.ControlWidth;
            ControlHeight = original.ControlHeight;
            FrameWidth = original.FrameWidth;
            FrameHeight = original.FrameHeight;
            OffsetX = original.OffsetX;
            OffsetY = original.OffsetY;
        }
    }

    /// <summary>
    /// Event arguments: CollaborationTokenEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CollaborationTokenEventArgs : EventArgs
    {
        /// <summary>
        /// Token status, acquisition mode and a context string, all settable and copied as they
        /// are.
        /// </summary>
        public CollaborationTokenStatus TokenStatus { get; set; }

        public CollaborationTokenAcquisitionMode AcquisitionMode { get; set; }

        public string Context { get; set; }

        public CollaborationTokenEventArgs()
        {
        }

        public CollaborationTokenEventArgs(CollaborationTokenEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            TokenStatus = original.TokenStatus;
            AcquisitionMode = original.AcquisitionMode;
            // Context may be null; the copy then holds null too.
            Context = original.Context;
        }
    }

    /// <summary>
    /// Event arguments: CollaborationTokenRevokeCompletedEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CollaborationTokenRevokeCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Has no data. The type of the args is the whole message, so after the null check there is
        /// nothing to copy.
        /// </summary>
        public CollaborationTokenRevokeCompletedEventArgs()
        {
        }

        public CollaborationTokenRevokeCompletedEventArgs(CollaborationTokenRevokeCompletedEventArgs original)
        {
            if (original == null)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Event arguments: ContentShareTokenEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ContentShareTokenEventArgs : EventArgs
    {
        /// <summary>
        /// Has no members, like the revoke event; raising it is the signal itself.
        /// </summary>
        public ContentShareTokenEventArgs()
        {
        }

        public ContentShareTokenEventArgs(ContentShareTokenEventArgs original)
        {
            if (original == null)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Event arguments: DesktopChangeEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class DesktopChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Empty: the null check is the copy constructor's only statement.
        /// </summary>
        public DesktopChangeEventArgs()
        {
        }

        public DesktopChangeEventArgs(DesktopChangeEventArgs original)
        {
            if (original == null)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Event arguments: DeviceChangeEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class DeviceChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Another class with no members, so a new instance and a copy are indistinguishable.
        /// </summary>
        public DeviceChangeEventArgs()
        {
        }

        public DeviceChangeEventArgs(DeviceChangeEventArgs original)
        {
            if (original == null)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Event arguments: HardwareAudioMuteEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class HardwareAudioMuteEventArgs : EventArgs
    {
        /// <summary>
        /// Get-only, so only the constructors set it; the parameterless constructor leaves it
        /// false.
        /// </summary>
        public bool IsMuted { get; }

        public HardwareAudioMuteEventArgs()
        {
        }

        public HardwareAudioMuteEventArgs(bool isMuted)
        {
            IsMuted = isMuted;
        }

        /// <summary>
        /// Besides the bool constructor, copying from an original is the only way to get a true
        /// IsMuted.
        /// </summary>
        public HardwareAudioMuteEventArgs(HardwareAudioMuteEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            IsMuted = original.IsMuted;
        }
    }

    /// <summary>
    /// Event arguments: HardwareAudioOffHookEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class HardwareAudioOffHookEventArgs : EventArgs
    {
        /// <summary>
        /// Get-only like IsMuted above: false unless the bool constructor or a copy sets it.
        /// </summary>
        public bool IsOffHook { get; }

        public HardwareAudioOffHookEventArgs()
        {
        }

        public HardwareAudioOffHookEventArgs(bool isOffHook)
        {
            IsOffHook = isOffHook;
        }

        public HardwareAudioOffHookEventArgs(HardwareAudioOffHookEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            IsOffHook = original.IsOffHook;
        }
    }

    /// <summary>
    /// Event arguments: HidDeviceManagerStateChangedEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class HidDeviceManagerStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both flags are get-only and set together by the two-flag constructor or by a copy; the
        /// parameterless constructor leaves both false.
        /// </summary>
        public bool IsActivated { get; }

        public bool IsMuted { get; }

        public HidDeviceManagerStateChangedEventArgs()
        {
        }

        public HidDeviceManagerStateChangedEventArgs(bool isActivated, bool isMuted)
        {
            IsActivated = isActivated;
            IsMuted = isMuted;
        }

        public HidDeviceManagerStateChangedEventArgs(HidDeviceManagerStateChangedEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            IsActivated = original.IsActivated;
            IsMuted = original.IsMuted;
        }
    }

    /// <summary>
    /// Event arguments: MediaCaptureEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaCaptureEventArgs : EventArgs
    {
        /// <summary>
        /// No members to copy.
        /// </summary>
        public MediaCaptureEventArgs()
        {
        }

        public MediaCaptureEventArgs(MediaCaptureEventArgs original)
        {
            if (original == null)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Event arguments: MediaClientInitializedEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaClientInitializedEventArgs : EventArgs
    {
        /// <summary>
        /// The copy constructor assigns capabilities as they are, unlike MediaClientInfo, which
        /// goes through its own DeepCopy.
        /// </summary>
        public MediaClientCapabilities MediaClientCapabilities { get; set; }

        /// <summary>
        /// What the initialized media client reports about itself, such as the facade it loaded.
        /// </summary>
        public MediaClientInfo MediaClientInfo { get; set; }

        /// <summary>
        /// Sets only Result; capabilities and info stay null until they are assigned.
        /// </summary>
        public MediaClientInitializedEventArgs(IResult result)
        {
            Result = result;
        }

        public MediaClientInitializedEventArgs()
        {
        }

        public MediaClientInitializedEventArgs(MediaClientInitializedEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            MediaClientCapabilities = original.MediaClientCapabilities;
            MediaClientInfo = original.MediaClientInfo?.DeepCopy();

            // Result is assigned, not rebuilt, so both events refer to the same result object.
            Result = original.Result;
        }

        /// <summary>
        /// The result of the operation that raised the event.
        /// </summary>
        public IResult Result { get; set; }
    }

    /// <summary>
    /// Event arguments: MediaSessionConnectedEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed partial class MediaSessionConnectedEventArgs : EventArgs
    {
        public MediaSessionConnectedEventArgs()
        {
            // A default-built event (the engine's plain "connected" message) reports success.
            Result = DTOs.Result.SuccessfulResult;
        }

        /// <summary>
        /// This constructor does not call the parameterless one, so a null original leaves Result
        /// null instead of the successful result a default-built event gets.
        /// </summary>
        public MediaSessionConnectedEventArgs(MediaSessionConnectedEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            Result = original.Result;
            // Settings go through their DeepCopy while Result is shared; a null Settings stays
            // null.
            Settings = original.Settings?.DeepCopy();
        }

        /// <summary>
        /// The result of the operation that raised the event.
        /// </summary>
        public IResult Result { get; set; }

        /// <summary>
        /// The settings the session was connected with.
        /// </summary>
        public MediaSessionConnectSettings Settings { get; set; }
    }

    /// <summary>
    /// Event arguments: MediaSessionStatisticsEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionStatisticsEventArgs : EventArgs
    {
        public MediaSessionStatisticsEventArgs()
        {
        }

        public MediaSessionStatisticsEventArgs(MediaSessionStatisticsEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            // HasError, Statistics and SequenceNumber are assigned as they are; no copy method is
            // called for Statistics.
            HasError = original.HasError;
            Statistics = original.Statistics;
            SequenceNumber = original.SequenceNumber;
        }

        /// <summary>
        /// Error form: HasError is taken from the argument and Statistics keeps its default.
        /// </summary>
        public MediaSessionStatisticsEventArgs(bool hasError, uint sequenceNumber)
        {
            HasError = hasError;
            SequenceNumber = sequenceNumber;
        }

        /// <summary>
        /// Statistics form: HasError stays false.
        /// </summary>
        public MediaSessionStatisticsEventArgs(MediaSessionStatistics statistics, uint sequenceNumber)
        {
            Statistics = statistics;
            SequenceNumber = sequenceNumber;
        }

        public bool HasError { get; set; }

        public MediaSessionStatistics Statistics { get; set; }

        public uint SequenceNumber { get; set; }
    }

    /// <summary>
    /// Event arguments: MediaStreamDetachEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaStreamDetachEventArgs : EventArgs
    {
        /// <summary>
        /// StreamKey and MediaStreamKey are separate settable properties; nothing in this class
        /// keeps them in step with each other or with StreamInfo.
        /// </summary>
        public StreamKey StreamKey { get; set; }

        public MediaStreamKey MediaStreamKey { get; set; }

        public IMediaStreamInfo StreamInfo { get; set; }

        public uint SequenceNumber { get; set; }

        /// <summary>
        /// The last frame the stream showed; null when none was kept.
        /// </summary>
        public VideoFrameData LastFrame { get; set; }

        public MediaStreamDetachEventArgs()
        {
        }

        public MediaStreamDetachEventArgs(MediaStreamDetachEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            // StreamInfo is rebuilt as a new MediaStreamInfo from the interface, so the copy
            // always holds that concrete type, whatever implementation the original held.
            StreamInfo = original.StreamInfo != null ? new MediaStreamInfo(original.StreamInfo) : null;
            StreamKey = original.StreamKey;
            MediaStreamKey = original.MediaStreamKey;
            SequenceNumber = original.SequenceNumber;
            // LastFrame is rebuilt with VideoFrameData's copy constructor; null stays null.
            LastFrame = original.LastFrame != null ? new VideoFrameData(original.LastFrame) : null;
        }
    }

    /// <summary>
    /// Event arguments: MediaStreamErrorEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaStreamErrorEventArgs : EventArgs
    {
        public IMediaStreamInfo StreamInfo { get; set; }

        /// <summary>
        /// ErrorCode and ErrorMessage are stored as given; nothing here derives one from the other.
        /// </summary>
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public MediaStreamErrorEventArgs()
        {
        }

        public MediaStreamErrorEventArgs(MediaStreamErrorEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            // StreamInfo is rebuilt here the same way as in the detach event.
            StreamInfo = original.StreamInfo != null ? new MediaStreamInfo(original.StreamInfo) : null;
            ErrorCode = original.ErrorCode;
            ErrorMessage = original.ErrorMessage;
        }
    }

    /// <summary>
    /// Event arguments: MediaStreamStateChangedEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaStreamStateChangedEventArgs : EventArgs
    {
        public IMediaStreamInfo StreamInfo { get; set; }

        public MediaStreamState OldState { get; set; }

        public MediaStreamState NewState { get; set; }

        public MediaStreamStateChangedEventArgs()
        {
        }

        /// <summary>
        /// The given stream info is not kept: a new MediaStreamInfo is built from it, and null
        /// gives null. The old and new states are not compared, so equal values are accepted.
        /// </summary>
        public MediaStreamStateChangedEventArgs(IMediaStreamInfo streamInfo, MediaStreamState oldState, MediaStreamState newState)
        {
            StreamInfo = streamInfo != null ? new MediaStreamInfo(streamInfo) : null;
            OldState = oldState;
            NewState = newState;
        }

        public MediaStreamStateChangedEventArgs(MediaStreamStateChangedEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            StreamInfo = original.StreamInfo != null ? new MediaStreamInfo(original.StreamInfo) : null;
            OldState = original.OldState;
            NewState = original.NewState;
        }
    }

    /// <summary>
    /// Event arguments: MediaStreamUpdateEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaStreamUpdateEventArgs : EventArgs
    {
        public StreamKey StreamKey { get; set; }

        public MediaStreamKey MediaStreamKey { get; set; }

        public IMediaStreamInfo StreamInfo { get; set; }

        public uint SequenceNumber { get; set; }

        public MediaStreamUpdateEventArgs()
        {
        }

        /// <summary>
        /// Both keys are read from the incoming streamInfo. When it is null, StreamKey becomes
        /// default(StreamKey), the same value as StreamKey.Invalid, MediaStreamKey becomes
        /// MediaStreamKey.Invalid, and SequenceNumber stays 0.
        /// </summary>
        public MediaStreamUpdateEventArgs(IMediaStreamInfo streamInfo)
        {
            StreamInfo = streamInfo != null ? new MediaStreamInfo(streamInfo) : null;
            StreamKey = streamInfo?.StreamKey ?? default(StreamKey);
            MediaStreamKey = streamInfo?.MediaStreamKey ?? MediaStreamKey.Invalid;
        }

        public MediaStreamUpdateEventArgs(MediaStreamUpdateEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            StreamInfo = original.StreamInfo != null ? new MediaStreamInfo(original.StreamInfo) : null;
            StreamKey = original.StreamKey;
            MediaStreamKey = original.MediaStreamKey;
            // The keys and sequence number are copied beside the rebuilt stream info; the copy
            // does not derive keys again from it.
            SequenceNumber = original.SequenceNumber;
        }
    }

    /// <summary>
    /// Event arguments: PhotoCaptureToFileCompletedEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class PhotoCaptureToFileCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Here Result is a plain bool, not an IResult as in the other classes, and ErrorMessage
        /// sits beside it.
        /// </summary>
        public bool Result { get; set; }

        public string ErrorMessage { get; set; }

        public string FullPath { get; set; }

        public string ImageFormat { get; set; }

        /// <summary>
        /// Height and Width are unsigned, so a negative size cannot be stored.
        /// </summary>
        public uint Height { get; set; }

        public uint Width { get; set; }

        public PhotoCaptureToFileCompletedEventArgs()
        {
        }

        public PhotoCaptureToFileCompletedEventArgs(PhotoCaptureToFileCompletedEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            Result = original.Result;
            ErrorMessage = original.ErrorMessage;
            FullPath = original.FullPath;
            ImageFormat = original.ImageFormat;
            Height = original.Height;
            Width = original.Width;
        }
    }

    /// <summary>
    /// Event arguments: VideoCompositeEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoCompositeEventArgs : EventArgs
    {
        /// <summary>
        /// No members.
        /// </summary>
        public VideoCompositeEventArgs()
        {
        }

        public VideoCompositeEventArgs(VideoCompositeEventArgs original)
        {
            if (original == null)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Event arguments: VideoShareSessionPlaybackEventArgs.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoShareSessionPlaybackEventArgs : EventArgs
    {
        /// <summary>
        /// Likewise empty.
        /// </summary>
        public VideoShareSessionPlaybackEventArgs()
        {
        }

        public VideoShareSessionPlaybackEventArgs(VideoShareSessionPlaybackEventArgs original)
        {
            if (original == null)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Event arguments: AnalyticsDataEventArgs (the engine's analytics data, passed on as raw text).
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AnalyticsDataEventArgs : EventArgs
    {
        public AnalyticsDataEventArgs()
        {
        }

        /// <summary>
        /// Data is declared after the constructors; the copy assigns the same string.
        /// </summary>
        public AnalyticsDataEventArgs(AnalyticsDataEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            Data = original.Data;
        }

        public string Data { get; set; }
    }
}
