using System;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaFacade.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// Video frame cache manager is used to manage various video frame cache related operations which includes updating frame cache settings and getting video frames for a stream
    /// </summary>
    /// <seealso cref="SeldaNix.MediaClient.Interfaces.IVideoFrameCacheManager" />
    public class VideoFrameCacheManager : MediaFacadeHost, IVideoFrameCacheManager, IDisposable
    {
        #region Fields

        /// <summary>
        /// Only logging is held; every cache operation passes through to the media facade.
        /// </summary>
        private readonly ILogger logger;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoFrameCacheManager" /> class.
        /// </summary>
        /// <param name="mediaFacade">The <see cref="IMediaFacade" />.</param>
        internal VideoFrameCacheManager(IMediaFacade mediaFacade)
        : this(mediaFacade, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoFrameCacheManager"/> class.
        /// </summary>
        /// <param name="mediaFacade">The <see cref="IMediaFacade"/>.</param>
        /// <param name="loggerFacade">The <see cref="ILoggerFacade" />.</param>
        internal VideoFrameCacheManager(IMediaFacade mediaFacade, ILoggerFacade loggerFacade)
        : base(mediaFacade)
        {
            logger = new LazyLogger<VideoFrameCacheManager>(loggerFacade);
            logger.Trace("Created");
        }

        #endregion

        #region Disposal

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Check if disposed already
            if (CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                logger.Trace("Disposing");

                // Set disposing
                IsDisposing = true;                
            }
            catch (Exception ex)
            {
                logger.Error($"An exception occurred while disposing component - {ex}");
            }
            finally
            {
                logger.Trace("Disposed");

                base.Dispose(disposing);
            }
        }

        #endregion

        /// <summary>
        /// Updates the settings used to configure the video frame cache.
        /// </summary>
        /// <param name="videoFrameCacheSettings">The settings used to configure the video frame cache.</param>
        /// <returns></returns>
        public async Task UpdateVideoFrameCacheSettingsAsync(VideoFrameCacheSettings videoFrameCacheSettings)
        {
            AssertDisposed();
            AssertMediaFacade();            

            try
            {
                // A null argument is replaced with default settings, so passing null resets the
                // cache configuration rather than failing.
                await MediaFacade.UpdateVideoFrameCacheSettingsAsync(videoFrameCacheSettings ?? new VideoFrameCacheSettings()).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; callers cannot tell whether the settings were
                // applied.
                logger.Error($"Failed to update video frame cache settings - {ex}");
            }
        }

        /// <summary>
        /// Gets the last video frame.
        /// </summary>
        /// <param name="streamKey">The stream key.</param>
        /// <returns>Last valid video frame if successful; otherwise, null.</returns>
        public VideoFrameData GetLastFrame(StreamKey streamKey)
        {
            AssertDisposed();
            AssertMediaFacade();

            try
            {
                // An invalid key skips the facade and falls through to the null return.
                if (streamKey.IsValid())
                {
                    // Categories other than MediaStream and Participant fall out of the switch and
                    // also return null.
                    switch (streamKey.Category)
                    {
                        case StreamCategory.MediaStream:
                            {
                                return MediaFacade.GetLastFrameForMediaStream(streamKey.GetMediaStreamKey());
                            }
                        case StreamCategory.Participant:
                            {
                                return MediaFacade.GetLastFrameForParticipant(streamKey.GetParticipantKey());
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, not the stack trace.
                logger.Error($"Failed to get last frame for stream [{streamKey}] - {ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Gets the last frame stream asynchronous.
        /// </summary>
        /// <param name="streamKey">The stream key.</param>
        /// <returns>Last valid video data if successful; otherwise, null.</returns>
        public async Task<VideoFrameData> GetLastFrameStreamAsync(StreamKey streamKey)
        {
            AssertDisposed();
            AssertMediaFacade();

            try
            {
                if (streamKey.IsValid())
                {
                    switch (streamKey.Category)
                    {
                        case StreamCategory.MediaStream:
                            {
                                // There is no ConfigureAwait(false) here, unlike the other awaits,
                                // so the continuation resumes on the caller's context.
                                return await MediaFacade.GetLastFrameForMediaStreamAsync(streamKey.GetMediaStreamKey());
                            }
                        case StreamCategory.Participant:
                            {
                                return await MediaFacade.GetLastFrameForParticipantAsync(streamKey.GetParticipantKey());
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get last frame for stream [{streamKey}] - {ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Gets the last frame for given media stream.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key.</param>
        /// <returns>Last valid video data if successful; otherwise, null.</returns>
        public VideoFrameData GetLastFrameForMediaStream(MediaStreamKey mediaStreamKey)
        {
            AssertDisposed();
            AssertMediaFacade();

            try
            {
                // A key that fails IsValid yields null without calling the facade.
                if (mediaStreamKey.IsValid())
                {
                    return MediaFacade.GetLastFrameForMediaStream(mediaStreamKey);
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get last frame for media stream [{mediaStreamKey}] - {ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Gets the last frame for given media stream asynchronously.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key.</param>
        /// <returns>Last valid video frame data if successful; otherwise, null.</returns>
        public async Task<VideoFrameData> GetLastFrameForMediaStreamAsync(MediaStreamKey mediaStreamKey)
        {
            AssertDisposed();
            AssertMediaFacade();

            try
            {
                // This async variant does not check IsValid before calling the facade; an invalid
                // key is left to the facade to handle.
                return await MediaFacade.GetLastFrameForMediaStreamAsync(mediaStreamKey).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get last frame for media stream [{mediaStreamKey}] - {ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Gets the last frame for given participant.
        /// </summary>
        /// <param name="participantKey">The participant key.</param>
        /// <returns>Last valid video frame data if successful; otherwise, null.</returns>
        public VideoFrameData GetLastFrameForParticipant(CSRCKey participantKey)
        {
            AssertDisposed();
            AssertMediaFacade();

            try
            {
                // An invalid participant key yields null without calling the facade.
                if (participantKey.IsValid())
                {
                    return MediaFacade.GetLastFrameForParticipant(participantKey);
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get last frame for participant [{participantKey}] - {ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Gets the last frame for given participant asynchronously.
        /// </summary>
        /// <param name="participantKey">The participant key.</param>
        /// <returns>Last valid video frame data if successful; otherwise, null.</returns>
        public async Task<VideoFrameData> GetLastFrameForParticipantAsync(CSRCKey participantKey)
        {
            AssertDisposed();
            AssertMediaFacade();

            try
            {
                // As with the media stream variant, the key is not validated before calling the
                // facade.
                return await MediaFacade.GetLastFrameForParticipantAsync(participantKey).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get last frame for participant [{participantKey}] - {ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Clears the video frame cache.
        /// </summary>
        /// <returns></returns>
        public async Task ClearVideoFrameCacheAsync()
        {
            AssertDisposed();
            AssertMediaFacade();

            try
            {
                // Exceptions are logged and swallowed, so a failed clear looks like success to the
                // caller.
                await MediaFacade.ClearVideoFrameCacheAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to clear video frame cache - " + ex.Message);
            }
        }
    }
}
