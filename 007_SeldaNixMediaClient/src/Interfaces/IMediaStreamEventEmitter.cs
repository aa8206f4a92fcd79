/*
 * Three raise methods that fire frame-arrived, frame-size-changed and stream-error notifications
 * with their payloads.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaStreamEventEmitter
    {
        void RaiseFrameArrivedCallback(VideoFrame videoFrame);

        void RaiseFrameSizeChangedCallback(VideoFrame videoFrame);

        void RaiseStreamErrorCallback(int errorCode, string errorMessage);
    }
}
