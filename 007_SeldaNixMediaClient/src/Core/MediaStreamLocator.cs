namespace SeldaNix.MediaClient.Core
{
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Provides lookup capabilities for both <see cref="MediaStream"/> and <see cref="ParticipantStream"/> streams.
    /// </summary>
    public class MediaStreamLocator : IMediaStreamLocator
    {
        /// <summary>
        /// A weak reference prevents the API from being held in memory by this class.
        /// Yet provide behaviors by keeping the reference alive while it does exist.
        /// </summary>
        private readonly WeakReference<IMediaStreamManager> weakMediaStreamManager;

        /// <summary>
        /// Gets the media stream manager.
        /// </summary>
        private IMediaStreamManager MediaStreamManager
        {
            // A null result means the manager was collected; callers reach it only through
            // GetMediaStreamManagerOrAssert, which turns that into an exception.
            get
            {
                if (weakMediaStreamManager != null && weakMediaStreamManager.TryGetTarget(out IMediaStreamManager target))
                {
                    return target;
                }

                return null;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamLocator"/> class.
        /// </summary>
        /// <param name="mediaStreamManager">The media stream manager.</param>
        public MediaStreamLocator(IMediaStreamManager mediaStreamManager)
        {
            if (mediaStreamManager == null)
            {
                throw new ArgumentNullException(nameof(mediaStreamManager), "Media stream manager argument is required!");
            }

            // Only a weak reference is stored, so this locator does not keep the manager alive
            // once its owner releases it.
            weakMediaStreamManager = new WeakReference<IMediaStreamManager>(mediaStreamManager);
        }

        /// <inheritdoc />
        public bool HasStream(MediaStreamKey mediaStreamKey)
        {
            // Every lookup resolves the manager afresh, so a collected manager fails on the next
            // call rather than at construction.
            return GetMediaStreamManagerOrAssert().HasStream(mediaStreamKey);
        }

        /// <inheritdoc />
        public bool HasStream(CSRCKey participantKey)
        {
            return GetMediaStreamManagerOrAssert().HasStream(participantKey);
        }

        /// <inheritdoc />
        public IMediaStream FindStream(MediaStreamKey mediaStreamKey)
        {
            return GetMediaStreamManagerOrAssert().FindStream(mediaStreamKey);
        }

        /// <inheritdoc />
        public async Task<IMediaStream> FindStreamAsync(MediaStreamKey mediaStreamKey)
        {
            // ConfigureAwait(false) keeps the continuation off the caller's synchronization
            // context, so blocking on the returned task from a UI thread does not deadlock here.
            return await GetMediaStreamManagerOrAssert().FindStreamAsync(mediaStreamKey).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public IMediaStream FindStream(CSRCKey participantKey)
        {
            return GetMediaStreamManagerOrAssert().FindStream(participantKey);
        }

        /// <inheritdoc />
        public async Task<IMediaStream> FindStreamAsync(CSRCKey participantKey)
        {
            return await GetMediaStreamManagerOrAssert().FindStreamAsync(participantKey).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public MediaStreamCollection FindStreams()
        {
            return GetMediaStreamManagerOrAssert().FindStreams();
        }

        /// <inheritdoc />
        public async Task<MediaStreamCollection> FindStreamsAsync()
        {
            return await GetMediaStreamManagerOrAssert().FindStreamsAsync().ConfigureAwait(false);
        }

        /// <inheritdoc />
        public MediaStreamCollection FindStreams(MediaStreamType mediaStreamType)
        {
            return GetMediaStreamManagerOrAssert().FindStreams(mediaStreamType);
        }

        /// <inheritdoc />
        public async Task<MediaStreamCollection> FindStreamsAsync(MediaStreamType mediaStreamType)
        {
            return await GetMediaStreamManagerOrAssert().FindStreamsAsync(mediaStreamType).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the media stream manager or assert.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Media stream manager was not found!</exception>
        private IMediaStreamManager GetMediaStreamManagerOrAssert()
        {
            IMediaStreamManager mediaStreamManager = this.MediaStreamManager;

            // A collected manager throws InvalidOperationException instead of returning an empty
            // result, so callers cannot mistake a dead manager for "no streams".
            if (mediaStreamManager == null)
            {
                throw new InvalidOperationException("Media stream manager was not found!");
            }

            return mediaStreamManager;
        }
    }
}
