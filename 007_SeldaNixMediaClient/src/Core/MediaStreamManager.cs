/*
 * Keeps the client's streams in a concurrent map by media stream key, filled and emptied by the
 * facade's attach and detach events subscribed in the constructor. On attach it creates a stream
 * through the factory, subscribes to its update, source update and error events, starts it,
 * replaces any stream already under the key, then records and dispatches the attach; on detach it
 * removes, releases, records and dispatches. Update and source update events are recorded in the
 * stream event log and forwarded, while errors are only forwarded. Lookups read the map
 * synchronously; reset and property calls go straight to the facade.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Utilities;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The media client's stream manager: for each stream the media facade attaches it creates and starts a
    /// <see cref="MediaStream"/> (through the media stream factory), hands the stream's events on, and closes
    /// it when the facade detaches it.
    /// </summary>
    internal sealed class MediaStreamManager : MediaFacadeHost, IMediaStreamManager
    {
        /// <summary>
        /// Holds at most one stream per key; a repeated attach replaces the entry.
        /// </summary>
        private readonly ConcurrentDictionary<MediaStreamKey, IMediaStream> streams = new ConcurrentDictionary<MediaStreamKey, IMediaStream>();
        private readonly IMediaStreamFactory mediaStreamFactory;
        private readonly ILogger logger;

        public event EventHandler<MediaStreamAttachEventArgs> StreamAttachEvent;
        public event EventHandler<MediaStreamUpdateEventArgs> StreamUpdateEvent;
        public event EventHandler<MediaStreamSourceUpdateEventArgs> StreamSourceUpdateEvent;
        public event EventHandler<MediaStreamErrorEventArgs> StreamErrorEvent;
        public event EventHandler<MediaStreamDetachEventArgs> StreamDetachEvent;

        public MediaStreamManager(IMediaFacade mediaFacade, IMediaStreamFactory mediaStreamFactory, ILoggerFacade loggerFacade) : base(mediaFacade)
        {
            this.mediaStreamFactory = mediaStreamFactory ?? throw new ArgumentNullException(nameof(mediaStreamFactory), "Media stream factory argument is required!");
            logger = new LazyLogger<MediaStreamManager>(loggerFacade);
            // Because of these subscriptions, attaches arrive as soon as the manager exists;
            // Dispose removes both handlers.
            mediaFacade.MediaStreamManagerEventSource.StreamAttachEvent += OnStreamAttached;
            mediaFacade.MediaStreamManagerEventSource.StreamDetachEvent += OnStreamDetached;
            IsInitialized = true;
        }

        public bool IsInitialized { get; private set; }

        public bool HasStream(MediaStreamKey mediaStreamKey) => streams.ContainsKey(mediaStreamKey);

        /// <summary>
        /// Uses the same scan as FindStream: an invalid key gives false without scanning, otherwise
        /// the first stream with that contributing source counts; map order is not defined, so with
        /// duplicates any match may come back.
        /// </summary>
        public bool HasStream(CSRCKey participantKey) => FindStream(participantKey) != null;

        public IMediaStream FindStream(MediaStreamKey mediaStreamKey) => streams.TryGetValue(mediaStreamKey, out var mediaStream) ? mediaStream : null;

        /// <summary>
        /// The async lookups complete synchronously through Task.FromResult.
        /// </summary>
        public Task<IMediaStream> FindStreamAsync(MediaStreamKey mediaStreamKey) => Task.FromResult(FindStream(mediaStreamKey));

        /// <summary>
        /// Finds the stream whose frames come from the given participant (contributing source).
        /// </summary>
        public IMediaStream FindStream(CSRCKey participantKey) =>
            participantKey.IsValid() ? streams.Values.FirstOrDefault(s => s.ContributingSource == participantKey) : null;

        public Task<IMediaStream> FindStreamAsync(CSRCKey participantKey) => Task.FromResult(FindStream(participantKey));

        /// <summary>
        /// ConcurrentDictionary.Values returns a snapshot, so the collection does not change with
        /// later attaches or detaches.
        /// </summary>
        public MediaStreamCollection FindStreams() => new MediaStreamCollection(streams.Values);

        public Task<MediaStreamCollection> FindStreamsAsync() => Task.FromResult(FindStreams());

        public MediaStreamCollection FindStreams(MediaStreamType mediaStreamType) => new MediaStreamCollection(streams.Values.Where(s => s.MediaStreamType == mediaStreamType));

        public Task<MediaStreamCollection> FindStreamsAsync(MediaStreamType mediaStreamType) => Task.FromResult(FindStreams(mediaStreamType));

        public Task ResetStreamAsync(MediaStreamKey mediaStreamKey)
        {
            AssertMediaFacade();
            return MediaFacade.ResetStreamAsync(mediaStreamKey);
        }

        public Task ResetAllStreamsAsync()
        {
            AssertMediaFacade();
            return MediaFacade.ResetAllStreamsAsync();
        }

        public Task<bool> SetPropertyAsync(PropertyObject propertyObject)
        {
            AssertMediaFacade();
            return MediaFacade.SetPropertyAsync(propertyObject);
        }

        /// <summary>
        /// An unknown key throws MediaStreamNotFoundException; a known MediaStream that is already
        /// disposed gives null.
        /// </summary>
        public IMediaFrameSource CreateMediaFrameSource(MediaStreamKey mediaStreamKey) =>
            (FindStream(mediaStreamKey) ?? throw new MediaStreamNotFoundException(mediaStreamKey, "Media stream not found!")).CreateMediaFrameSource();

        /// <summary>
        /// The not-found exception is thrown by the call itself, not through the returned task.
        /// </summary>
        public Task<IMediaFrameSource> CreateMediaFrameSourceAsync(MediaStreamKey mediaStreamKey) =>
            (FindStream(mediaStreamKey) ?? throw new MediaStreamNotFoundException(mediaStreamKey, "Media stream not found!")).CreateMediaFrameSourceAsync();

        protected override void Dispose(bool disposing)
        {
            // The keys are copied to a list first and each is removed with TryRemove, so each
            // stream is released once while the map is emptied.
            if (disposing && !CheckDisposed() && MediaFacade != null)
            {
                MediaFacade.MediaStreamManagerEventSource.StreamAttachEvent -= OnStreamAttached;
                MediaFacade.MediaStreamManagerEventSource.StreamDetachEvent -= OnStreamDetached;
                foreach (var key in streams.Keys.ToList())
                {
                    if (streams.TryRemove(key, out var mediaStream))
                    {
                        Release(mediaStream);
                    }
                }

                IsInitialized = false;
            }

            base.Dispose(disposing);
        }

        private void OnStreamAttached(object sender, SeldaNix.MediaFacade.Events.MediaStreamAttachEventArgs e)
        {
            // Null arguments, missing settings and a disposed manager drop the attach silently.
            if (e?.MediaStreamSettings == null || CheckDisposed())
            {
                return;
            }

            var key = e.MediaStreamSettings.MediaStreamKey;
            try
            {
                var mediaStream = mediaStreamFactory.Create(e.MediaStreamSettings);
                // Handlers are attached before Start so events raised while starting reach the
                // manager; if the factory or Start throws, the error is logged in the catch and
                // nothing is stored.
                mediaStream.UpdatedEvent += OnStreamUpdated;
                mediaStream.SourceUpdatedEvent += OnStreamSourceUpdated;
                mediaStream.MediaErrorEvent += OnStreamError;
                mediaStream.Start();
                // The new stream is started before the old one under the same key is released, so
                // the replacement is already running when the entry is overwritten.
                if (streams.TryGetValue(key, out var previous))
                {
                    logger.Warn($"Media stream [{key}] attached again - the previous one is replaced");
                    Release(previous);
                }

                streams[key] = mediaStream;
                // Attach and detach numbers come from the same generator; the record is made
                // before the dispatch, and handler errors go to the given error handler, which
                // logs them.
                var args = new MediaStreamAttachEventArgs(new MediaStreamInfo(mediaStream.StreamInfo),
                    StreamEventSequenceGenerator.AttachDetachSequenceNumberGenerator.GetNext());
                MediaStreamEventLogger.Record(args);
                EventDispatcher.Dispatch(this, StreamAttachEvent, args, errorHandler: ex => EventDispatcherLoggerHelper.LogError(logger, nameof(StreamAttachEvent), ex));
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to attach media stream [{key}] - {ex}");
            }
        }

        private void OnStreamDetached(object sender, SeldaNix.MediaFacade.Events.MediaStreamDetachEventArgs e)
        {
            // A key not in the map (never attached, already detached, or whose attach failed) is
            // ignored, so no detach event goes out for it.
            if (e == null || CheckDisposed() || !streams.TryRemove(e.MediaStreamKey, out var mediaStream))
            {
                return;
            }

            // The info is built before Release closes the stream, so the event describes the
            // stream as it was while attached.
            var info = new MediaStreamInfo(mediaStream.StreamInfo);
            Release(mediaStream);
            var args = new MediaStreamDetachEventArgs
            {
                StreamKey = info.StreamKey,
                MediaStreamKey = e.MediaStreamKey,
                StreamInfo = info,
                SequenceNumber = StreamEventSequenceGenerator.AttachDetachSequenceNumberGenerator.GetNext(),
                LastFrame = e.LastFrame,
            };
            MediaStreamEventLogger.Record(args);
            EventDispatcher.Dispatch(this, StreamDetachEvent, args, errorHandler: ex => EventDispatcherLoggerHelper.LogError(logger, nameof(StreamDetachEvent), ex));
        }

        private void Release(IMediaStream mediaStream)
        {
            // Handlers are removed before Dispose so that events raised while the stream closes do
            // not reach the manager.
            mediaStream.UpdatedEvent -= OnStreamUpdated;
            mediaStream.SourceUpdatedEvent -= OnStreamSourceUpdated;
            mediaStream.MediaErrorEvent -= OnStreamError;
            (mediaStream as IDisposable)?.Dispose();
        }

        private void OnStreamUpdated(object sender, MediaStreamUpdateEventArgs e)
        {
            // Recorded first, then forwarded with the manager as sender.
            MediaStreamEventLogger.Record(e);
            StreamUpdateEvent?.Invoke(this, e);
        }

        private void OnStreamSourceUpdated(object sender, MediaStreamSourceUpdateEventArgs e)
        {
            MediaStreamEventLogger.Record(e);
            StreamSourceUpdateEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Errors are forwarded but not recorded in the stream event log.
        /// </summary>
        private void OnStreamError(object sender, MediaStreamErrorEventArgs e) => StreamErrorEvent?.Invoke(this, e);
    }
}
