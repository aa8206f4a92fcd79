 /*
  * Event source keyed to one stream, holding settable callbacks for arrived frames, frame size
  * changes and coded stream errors.
  */
 using SeldaNix.MediaClient.DTOs;
using System;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaStreamEventSource : IEventSource
    {
        MediaStreamKey StreamKey { get; }

        Action<VideoFrame> FrameArrivedCallback { get; set; }

        Action<VideoFrame> FrameSizeChangedCallback { get; set; }

        Action<int, string> StreamErrorCallback { get; set; }
    }
}
