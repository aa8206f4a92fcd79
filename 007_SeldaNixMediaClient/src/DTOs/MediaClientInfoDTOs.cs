/*
 * Plain data classes marked Serializable and written to JSON with camel-case property names. Every
 * class follows one copy pattern. A parameterless constructor serves deserialization. A copy
 * constructor returns at once on a null original, which leaves the property initializers'
 * defaults. DeepCopy passes this to that copy constructor. Nested DTOs are cloned through their
 * own DeepCopy, while strings, enums and numbers are assigned directly, as are a few
 * reference-typed members. MediaSessionStatsFilter and MediaSessionStatsRequest also have
 * constructors that build a statistics query.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// CapturedPhotoFile.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CapturedPhotoFile
    {
        /// <summary>
        /// Defaults to an empty string, but the four-argument constructor stores whatever it is
        /// given, including null.
        /// </summary>
        public string FullPath { get; set; } = string.Empty;

        public string ImageFormat { get; set; } = string.Empty;

        public uint Height { get; set; }

        public uint Width { get; set; }

        /// <summary>
        /// Note the argument order: height comes before width.
        /// </summary>
        public CapturedPhotoFile(string fullPath, string imageFormat, uint height, uint width)
        {
            FullPath = fullPath;
            ImageFormat = imageFormat;
            Height = height;
            Width = width;
        }

        public CapturedPhotoFile()
        {
        }

        public CapturedPhotoFile(CapturedPhotoFile original)
        {
            if (original == null)
            {
                // Returning here keeps the initializer defaults, so copying null gives empty
                // FullPath and ImageFormat with zero Height and Width.
                return;
            }

            FullPath = original.FullPath;
            ImageFormat = original.ImageFormat;
            Height = original.Height;
            Width = original.Width;

        }

        /// <summary>
        /// Every member is a string or a uint, so the copy shares nothing that could be changed
        /// through the original.
        /// </summary>
        public CapturedPhotoFile DeepCopy() => new CapturedPhotoFile(this);
    }

    /// <summary>
    /// CollaborationTokenAcquisitionResult.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CollaborationTokenAcquisitionResult
    {
        public CollaborationTokenStatus TokenStatus { get; set; }

        public string Context { get; set; } = string.Empty;

        /// <summary>
        /// The context is stored as given, so passing null replaces the empty-string default.
        /// </summary>
        public CollaborationTokenAcquisitionResult(CollaborationTokenStatus tokenStatus, string context)
        {
            TokenStatus = tokenStatus;
            Context = context;
        }

        public CollaborationTokenAcquisitionResult()
        {
        }

        public CollaborationTokenAcquisitionResult(CollaborationTokenAcquisitionResult original)
        {
            if (original == null)
            {
                // A null original yields the enum's default status and an empty context.
                return;
            }

            TokenStatus = original.TokenStatus;
            Context = original.Context;

        }

        public CollaborationTokenAcquisitionResult DeepCopy() => new CollaborationTokenAcquisitionResult(this);
    }

    /// <summary>
    /// ContentShareInfo.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed partial class ContentShareInfo
    {
        public ContentShareType ShareType { get; set; }

        public string MonitorDeviceName { get; set; } = string.Empty;

        public string Context { get; set; } = string.Empty;

        public bool AudioSharingEnabled { get; set; }

        public AudioContentShareSettings AudioShareSettings { get; set; }

        public ApplicationSharingSettings AppSharing { get; set; }

        public WindowSharingSettings WinSharing { get; set; }

        public DeviceSharingSettings DeviceSharing { get; set; }

        public SharingBorderSettings SharingBorderSettings { get; set; }

        /// <summary>
        /// Typed as object, so copies made here refer to this same object.
        /// </summary>
        public object UserData { get; set; }

        public ContentShareInfo()
        {
        }

        public ContentShareInfo(ContentShareInfo original)
        {
            if (original == null)
            {
                // A null original leaves ShareType at its default, both strings empty, and all
                // nested settings null.
                return;
            }

            ShareType = original.ShareType;
            // Copied as is, so a null name stays null here. ToContentShareInfo and
            // ToContentShareSettings replace null with an empty string.
            MonitorDeviceName = original.MonitorDeviceName;
            Context = original.Context;
            AudioSharingEnabled = original.AudioSharingEnabled;
            // Each nested settings object is cloned through its own DeepCopy. A null member stays
            // null, so the copy can be changed without touching the original.
            AudioShareSettings = original.AudioShareSettings?.DeepCopy();
            AppSharing = original.AppSharing?.DeepCopy();
            WinSharing = original.WinSharing?.DeepCopy();
            DeviceSharing = original.DeviceSharing?.DeepCopy();
            // These two are assigned directly, not through DeepCopy, so the copy holds the same
            // UserData object as the original.
            SharingBorderSettings = original.SharingBorderSettings;
            UserData = original.UserData;

        }

        public ContentShareInfo DeepCopy() => new ContentShareInfo(this);
    }

    /// <summary>
    /// DesktopDeviceData.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class DesktopDeviceData
    {
        public DesktopDeviceData()
        {
        }

        /// <summary>
        /// Declares no properties, so after the null check there is nothing to copy.
        /// </summary>
        public DesktopDeviceData(DesktopDeviceData original)
        {
            if (original == null)
            {
                return;
            }

        }

        public DesktopDeviceData DeepCopy() => new DesktopDeviceData(this);
    }

    /// <summary>
    /// FiberMediaEvent.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class FiberMediaEvent
    {
        public FiberMediaEvent()
        {
        }

        public FiberMediaEvent(FiberMediaEvent original)
        {
            if (original == null)
            {
                return;
            }

        }

        public FiberMediaEvent DeepCopy() => new FiberMediaEvent(this);
    }

    /// <summary>
    /// MediaClientDebuggingCollection.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaClientDebuggingCollection
    {
        public MediaClientDebuggingCollection()
        {
        }

        public MediaClientDebuggingCollection(MediaClientDebuggingCollection original)
        {
            if (original == null)
            {
                return;
            }

        }

        public MediaClientDebuggingCollection DeepCopy() => new MediaClientDebuggingCollection(this);
    }

    /// <summary>
    /// MediaClientInfo.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaClientInfo
    {
        /// <summary>
        /// The settings of the media facade the client loaded.
        /// </summary>
        public MediaFacadeSettings MediaFacadeSettings { get; set; }

        public MediaClientInfo()
        {
        }

        public MediaClientInfo(MediaClientInfo original)
        {
            if (original == null)
            {
                return;
            }

            // Assigned directly, not through DeepCopy, so a copy holds the same
            // MediaFacadeSettings value as the original.
            MediaFacadeSettings = original.MediaFacadeSettings;
        }

        public MediaClientInfo DeepCopy() => new MediaClientInfo(this);
    }

    /// <summary>
    /// MediaSessionDisconnectInfo.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed partial class MediaSessionDisconnectInfo
    {
        /// <summary>
        /// Reason and Direction are enums, so the copy constructor copies them by value.
        /// </summary>
        public MediaDisconnectReason Reason { get; set; }

        public MediaDisconnectDirection Direction { get; set; }

        public MediaSessionDisconnectInfo()
        {
        }

        public MediaSessionDisconnectInfo(MediaSessionDisconnectInfo original)
        {
            if (original == null)
            {
                // A null original leaves both enums at their default values.
                return;
            }

            Reason = original.Reason;
            Direction = original.Direction;

        }

        public MediaSessionDisconnectInfo DeepCopy() => new MediaSessionDisconnectInfo(this);
    }

    /// <summary>
    /// VideoCaptureInfo.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoCaptureInfo
    {
        public VideoCaptureState CaptureState { get; set; }

        public VideoCaptureError CaptureError { get; set; }

        /// <summary>
        /// Like FullPath above, this defaults to empty but takes whatever the copy constructor or a
        /// setter assigns.
        /// </summary>
        public string DeviceId { get; set; } = string.Empty;

        public VideoCaptureResolution Resolution { get; set; }

        public VideoCaptureFrameworkType VideoCaptureFramework { get; set; }

        public bool FallbackState { get; set; }

        public VideoCaptureInfo()
        {
        }

        public VideoCaptureInfo(VideoCaptureInfo original)
        {
            if (original == null)
            {
                return;
            }

            // State, error, framework and the fallback flag are values. Only Resolution needs its
            // own DeepCopy.
            CaptureState = original.CaptureState;
            CaptureError = original.CaptureError;
            DeviceId = original.DeviceId;
            // The resolution is cloned when present, so the copy's resolution can change
            // independently. A null resolution stays null.
            Resolution = original.Resolution?.DeepCopy();
            VideoCaptureFramework = original.VideoCaptureFramework;
            FallbackState = original.FallbackState;

        }

        public VideoCaptureInfo DeepCopy() => new VideoCaptureInfo(this);
    }

    /// <summary>
    /// MediaSessionStatsFilter.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionStatsFilter
    {
        public string Filter { get; set; } = string.Empty;

        public string VideoStreamFilter { get; set; } = string.Empty;

        public MediaSessionStatsFilter()
        {
        }

        public MediaSessionStatsFilter(MediaSessionStatsFilter original)
        {
            if (original == null)
            {
                return;
            }

            // Both members are strings, so a plain assignment copies them fully.
            Filter = original.Filter;
            VideoStreamFilter = original.VideoStreamFilter;

        }

        /// <summary>
        /// A filter that asks for the given statistics types (all of them when the set is empty).
        /// </summary>
        public MediaSessionStatsFilter(MediaSessionStatsTypesFilterCollection statsTypes)
        {
            // The set's ToString text becomes the filter string, and a null set gives an empty
            // string. VideoStreamFilter keeps its empty default.
            Filter = statsTypes?.ToString() ?? string.Empty;
        }

        public MediaSessionStatsFilter DeepCopy() => new MediaSessionStatsFilter(this);
    }

    /// <summary>
    /// MediaSessionStatsRequest.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionStatsRequest
    {
        public MediaSessionStatsFilter Filter { get; set; }

        public string UserData { get; set; } = string.Empty;

        public MediaSessionStatsRequest()
        {
        }

        public MediaSessionStatsRequest(MediaSessionStatsRequest original)
        {
            if (original == null)
            {
                return;
            }

            // The nested filter is cloned, so editing the copy's filter leaves the original
            // request unchanged.
            Filter = original.Filter?.DeepCopy();
            UserData = original.UserData;

        }

        /// <summary>
        /// A request with the given filter; the user data comes back with the statistics it asked for.
        /// </summary>
        public MediaSessionStatsRequest(MediaSessionStatsFilter filter, string userData = "")
        {
            // Stored as given, not copied: later changes the caller makes to this filter object
            // show through the request. Null is accepted.
            Filter = filter;
            // An explicit null argument replaces the empty-string default.
            UserData = userData;
        }

        public MediaSessionStatsRequest DeepCopy() => new MediaSessionStatsRequest(this);
    }

    /// <summary>
    /// MediaSessionAttributeCollection.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed partial class MediaSessionAttributeCollection
    {
        public MediaSessionAttributeCollection()
        {
        }

        public MediaSessionAttributeCollection(MediaSessionAttributeCollection original)
        {
            if (original == null)
            {
                return;
            }

            // The new collection is filled with the original's entries through AddRange.
            AddRange(original);

        }

        public MediaSessionAttributeCollection DeepCopy() => new MediaSessionAttributeCollection(this);
    }

    /// <summary>
    /// MediaDegradationSet.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaDegradationSet : System.Collections.Generic.HashSet<string>
    {
        public MediaDegradationSet()
        {
        }

        public MediaDegradationSet(MediaDegradationSet original)
        {
            if (original == null)
            {
                return;
            }

            // The strings are copied into a set built with the default comparer, whatever comparer
            // the original used.
            UnionWith(original);

        }

        /// <summary>
        /// Strings cannot be changed, so this shallow union already gives an independent set.
        /// </summary>
        public MediaDegradationSet DeepCopy() => new MediaDegradationSet(this);
    }

    /// <summary>
    /// GeometryRect.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class GeometryRect
    {
        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        /// <summary>
        /// The four edges are stored as given, and nothing checks that Right is at least Left or
        /// Bottom at least Top.
        /// </summary>
        public GeometryRect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public GeometryRect()
        {
        }

        public GeometryRect(GeometryRect original)
        {
            if (original == null)
            {
                // A null original gives the all-zero rectangle.
                return;
            }

            Left = original.Left;
            Top = original.Top;
            Right = original.Right;
            Bottom = original.Bottom;

        }

        public GeometryRect DeepCopy() => new GeometryRect(this);
    }

    /// <summary>
    /// MediaFrameError.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaFrameError
    {
        public uint ErrorCount { get; set; }

        public MediaFrameError()
        {
        }

        public MediaFrameError(MediaFrameError original)
        {
            if (original == null)
            {
                return;
            }

            // The only member is a count, so copying it by value makes the copy fully independent.
            ErrorCount = original.ErrorCount;
        }

        public MediaFrameError DeepCopy() => new MediaFrameError(this);
    }
}
