using System;
using System.Threading.Tasks;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// Makes the frame sources that the views draw from: a <see cref="PlaceholderMediaFrameSource"/> for a
    /// stream key, fed, for a stream, with each frame the stream announces (and its format and contributing
    /// source) while the source is started, until the source is closed.
    /// </summary>
    public sealed class MediaFrameSourceFactory : IMediaFrameSourceFactory
    {
        #region Members

        private readonly ILoggerFacade loggerFacade;

        #endregion

        #region Constructors

        public MediaFrameSourceFactory() : this(null)
        {
        }

        public MediaFrameSourceFactory(ILoggerFacade loggerFacade)
        {
            this.loggerFacade = loggerFacade;
        }

        #endregion

        #region IMediaFrameSourceFactory

        public IMediaFrameSource Create(StreamKey streamKey) => new PlaceholderMediaFrameSource(streamKey, loggerFacade);

        public IMediaFrameSource Create(IMediaStream mediaStream)
        {
            if (mediaStream == null)
            {
                throw new ArgumentNullException(nameof(mediaStream), "Media stream argument is required!");
            }

            var mediaFrameSource = new PlaceholderMediaFrameSource(mediaStream.StreamKey, loggerFacade);
            mediaFrameSource.SourceInfo.Update(mediaStream.StreamInfo);
            EventHandler onFrameArrived = null;
            onFrameArrived = (sender, args) =>
            {
                if (mediaFrameSource.IsClosed || mediaFrameSource.IsDisposed)
                {
                    mediaStream.FrameArrived -= onFrameArrived;
                    return;
                }

                if (mediaFrameSource.IsStarted)
                {
                    mediaFrameSource.SourceInfo.Update(mediaStream.StreamInfo);
                    mediaFrameSource.SendVideoFrame(mediaStream.TryAcquireLatestFrame()?.VideoFrame);
                }
            };
            mediaStream.FrameArrived += onFrameArrived;
            return mediaFrameSource;
        }

        public Task<IMediaFrameSource> CreateAsync(IMediaStream mediaStream) => Task.Run(() => Create(mediaStream));

        #endregion
    }
}
