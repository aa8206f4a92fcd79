/*
 * Declares the callback signatures for passing stream, device, frame, statistics and error notices
 * across the interop boundary, with no behaviour of its own.
 */
using System;
using SeldaNix.MediaFacade.Core;
using SeldaNix.MediaClient.Hardware;

namespace SeldaNix.MediaFacade.Interop
{
    internal delegate void MediaStreamAttachedCallback(Int32 streamType, Int32 streamIndex);
    internal delegate void MediaStreamDetachedCallback(Int32 streamType, Int32 streamIndex, string videoFrameData);
    internal delegate void MediaDeviceEventCallback(string changeData);
    internal delegate void MediaEventCallback(string eventType, string eventData);
    /// <summary>
    /// Frame data arrives as a raw IntPtr rather than a managed array, so a handler reads it using
    /// the width, height and bufferSize passed alongside.
    /// </summary>
    internal delegate void FrameArrivedCallback(Int32 videoType, Int32 bufferSize, IntPtr surfaceOrbuffer, Int32 width, Int32 height, UInt32 csrc);
    internal delegate void FrameSizeChangedCallback(Int32 videoType, IntPtr surface, Int32 width, Int32 height);
    internal delegate void DisplayDeviceEventCallback(bool layoutChanged, bool endSharing);
    internal delegate void MediaSessionStatsReceivedCallback(string statistics, bool error);
    internal delegate void StreamErrorCallback(Int32 errorCode, string errorMessage);
    /// <summary>
    /// Only these two delegates are public, while the others stay internal to this assembly.
    /// </summary>
    public delegate void RdcEventCallback(Int32 messageType, string data);
    public delegate void MediaDegradationEventCallback(string message);
}
