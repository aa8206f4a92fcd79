using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Delivers video frames from one stream; FrameArrived signals that a newer frame can be
    /// acquired.
    /// </summary>
    public interface IMediaFrameSource : IDisposableObject, IObjectBase, IDisposable
    {
        event EventHandler FrameArrived;

        event EventHandler Updated;

        bool IsStarted { get; }

        bool IsClosing { get; }

        bool IsClosed { get; }

        DTOs.MediaFrameSourceInfo SourceInfo { get; }

        DTOs.MediaFrameStatistics FrameStatistics { get; }

        object Tag { get; set; }

        void Start();

        void Stop();

        void Close();

        void Reset();

        Task ResetAsync();

        /// <summary>
        /// Hands back a reference to the most recent frame, if one is ready.
        /// </summary>
        DTOs.VideoFrameReference TryAcquireLatestFrame();

        void OnMediaError(DTOs.MediaFrameError mediaFrameError);

        /// <summary>
        /// Whether the last frame is still handed out once the source is stopped or closed.
        /// </summary>
        bool? ShouldRetainLastFrame { get; set; }

        /// <summary>
        /// Starts the source; a given initial frame is delivered first.
        /// </summary>
        void Start(DTOs.VideoFrame initialFrame);
    }
}
