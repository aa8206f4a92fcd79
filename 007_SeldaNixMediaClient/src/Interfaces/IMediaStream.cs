 /*
  * Contract for one media stream identified by its stream key: it exposes type, state, streaming
  * mode, info and frame statistics, can be started, stopped, closed or reset, and hands out frames
  * either directly or through frame sources it creates.
  */
 using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaStream : IObjectBase
    {
        event EventHandler<MediaStreamStateChangedEventArgs> StateChangedEvent;

        event EventHandler<MediaStreamUpdateEventArgs> UpdatedEvent;

        event EventHandler<MediaStreamErrorEventArgs> MediaErrorEvent;

        event EventHandler FrameArrived;

        bool IsStarted { get; }

        bool IsClosing { get; }

        bool IsClosed { get; }

        MediaStreamKey StreamKey { get; }

        MediaStreamType StreamType { get; }

        MediaStreamState StreamState { get; }

        MediaStreamingMode StreamingMode { get; }

        MediaStreamInfo StreamInfo { get; }

        MediaFrameStatistics FrameStatistics { get; }

        void Start();

        void Stop();

        void Close();

        /// <summary>
        /// Reset is offered only asynchronously, unlike Start, Stop and Close.
        /// </summary>
        Task ResetStreamAsync();

        IMediaFrameSource CreateMediaFrameSource();

        Task<IMediaFrameSource> CreateMediaFrameSourceAsync();

        VideoFrameReference TryAcquireLatestFrame();
    }
}
