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
        public CapturedPhotoFile()
        {
        }

        public CapturedPhotoFile(CapturedPhotoFile original)
        {
            if (original == null)
            {
                return;
            }

        }

        public CapturedPhotoFile DeepCopy() => new CapturedPhotoFile(this);
    }

    /// <summary>
    /// CollaborationTokenAcquisitionResult.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CollaborationTokenAcquisitionResult
    {
        public CollaborationTokenAcquisitionResult()
        {
        }

        public CollaborationTokenAcquisitionResult(CollaborationTokenAcquisitionResult original)
        {
            if (original == null)
            {
                return;
            }

        }

        public CollaborationTokenAcquisitionResult DeepCopy() => new CollaborationTokenAcquisitionResult(this);
    }

    /// <summary>
    /// ContentShareInfo.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ContentShareInfo
    {
        public ContentShareInfo()
        {
        }

        public ContentShareInfo(ContentShareInfo original)
        {
            if (original == null)
            {
                return;
            }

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
        public MediaClientInfo()
        {
        }

        public MediaClientInfo(MediaClientInfo original)
        {
            if (original == null)
            {
                return;
            }

        }

        public MediaClientInfo DeepCopy() => new MediaClientInfo(this);
    }

    /// <summary>
    /// MediaSessionDisconnectInfo.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionDisconnectInfo
    {
        public MediaSessionDisconnectInfo()
        {
        }

        public MediaSessionDisconnectInfo(MediaSessionDisconnectInfo original)
        {
            if (original == null)
            {
                return;
            }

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
        public VideoCaptureInfo()
        {
        }

        public VideoCaptureInfo(VideoCaptureInfo original)
        {
            if (original == null)
            {
                return;
            }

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
        public MediaSessionStatsFilter()
        {
        }

        public MediaSessionStatsFilter(MediaSessionStatsFilter original)
        {
            if (original == null)
            {
                return;
            }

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
        public MediaSessionStatsRequest()
        {
        }

        public MediaSessionStatsRequest(MediaSessionStatsRequest original)
        {
            if (original == null)
            {
                return;
            }

        }

        public MediaSessionStatsRequest DeepCopy() => new MediaSessionStatsRequest(this);
    }

    /// <summary>
    /// MediaSessionAttributeCollection.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionAttributeCollection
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

        }

        public MediaSessionAttributeCollection DeepCopy() => new MediaSessionAttributeCollection(this);
    }

    /// <summary>
    /// MediaDegradationSet.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaDegradationSet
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

        }

        public MediaDegradationSet DeepCopy() => new MediaDegradationSet(this);
    }

    /// <summary>
    /// GeometryRect.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class GeometryRect
    {
        public GeometryRect()
        {
        }

        public GeometryRect(GeometryRect original)
        {
            if (original == null)
            {
                return;
            }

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

            ErrorCount = original.ErrorCount;
        }

        public MediaFrameError DeepCopy() => new MediaFrameError(this);
    }
}
