/*
 * Creates VideoWindow instances for a media stream, optionally under a parent window. Each one
 * receives the logger given at construction, which is null when the parameterless constructor is
 * used.
 */
using System;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Services
{
    public class VideoWindowFactory : IVideoWindowFactory
    {
        #region Constructors

        public VideoWindowFactory() : this(null)
        {
        }

        public VideoWindowFactory(ILoggerFacade loggerFacade)
        {
            LoggerFacade = loggerFacade;
        }

        #endregion

        #region IVideoWindowFactory Implementation 

        public IVideoWindow CreateWindow(IMediaStream mediaStream)
        {
            // Delegates with a null parent window.
            return CreateWindow(mediaStream, null);
        }

        public IVideoWindow CreateWindow(IMediaStream mediaStream, HWNDWrapper parentWindow)
        {
            // Only the stream is required; the parent window may be null.
            if (mediaStream == null)
            {
                throw new ArgumentNullException("mediaStream", "Media stream argument is required");
            }

            return new VideoWindow(mediaStream, parentWindow, LoggerFacade);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Set once by the constructor and may be null.
        /// </summary>
        private ILoggerFacade LoggerFacade { get; }

        #endregion

    }
}
