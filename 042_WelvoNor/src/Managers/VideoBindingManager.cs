/*
 * Each public Bind overload wraps its key in VideoBindingSettings and a failure callback. The
 * private Bind then creates a mediator, records it for the view and tries it at once. TryBind
 * reports a thrown exception with code 99, and a stream still missing when retries are off or used
 * up with code 2. Otherwise it schedules another try on a delay continuation. Because the
 * dictionary holds only the latest mediator per view, a later Bind or an Unbind stops the earlier
 * mediator's pending retries.
 */
namespace WelvoNor.Managers
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using SeldaNix.Logging;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;
    using SeldaNix.MediaClient.WPF.Controls;
    using WelvoNor.DTOs;
    using WelvoNor.Interfaces;
    using WelvoNor.Properties;

    /// <summary>
    /// Keeps the binding of each video view to its stream. A bind that finds no stream yet is
    /// retried, when the EnableVideoBindingRetry setting allows, every
    /// VideoBindingRetry_IntervalInMilliseconds up to VideoBindingRetry_MaxRetries times; a bind
    /// that fails for good is reported to the event emitter.
    /// </summary>
    public class VideoBindingManager
    {
        /// <summary>
        /// Maps each view to its current mediator; it is read and written under bindingsLock
        /// because retry continuations may run on other threads.
        /// </summary>
        private readonly Dictionary<VideoControl, VideoBindingMediator> bindings = new Dictionary<VideoControl, VideoBindingMediator>();
        private readonly object bindingsLock = new object();
        private readonly ILogger logger = new LazyLogger<VideoBindingManager>();

        public VideoBindingManager(IMediaClientLocator mediaClientLocator)
        {
            // A null locator fails here, at construction, instead of at the first bind; the
            // factory shares this manager's logger.
            MediaClientLocator = mediaClientLocator ?? throw new ArgumentNullException(nameof(mediaClientLocator), "Media client locator argument is required!");
            MediatorFactory = new VideoBindingMediatorFactory(MediaClientLocator, logger);
        }

        private IMediaClientLocator MediaClientLocator { get; }

        private VideoBindingMediatorFactory MediatorFactory { get; }

        /// <summary>
        /// The failure lambdas read this when a failure happens, not when Bind is called, so a
        /// later SetEventEmitter also reaches pending retries whose call passed no emitter.
        /// </summary>
        private IVideoBindingEventEmitter EventEmitter { get; set; }

        /// <summary>
        /// Sets the emitter that failures are reported to when a bind call names none.
        /// </summary>
        public void SetEventEmitter(IVideoBindingEventEmitter eventEmitter)
        {
            EventEmitter = eventEmitter;
        }

        public void Bind(VideoControl view, MediaStreamKey mediaStreamKey, IVideoBindingEventEmitter eventEmitter)
        {
            // The key is stored as text and parsed back by the mediator, but a failure reports the
            // original key object.
            Bind(view, new VideoBindingSettings { ArgumentType = VideoBindingArgumentType.Stream, Stream = mediaStreamKey.ToString() },
                eventEmitter, (v, e, code) => (eventEmitter ?? EventEmitter)?.OnFailure(v, mediaStreamKey, e, code));
        }

        public void Bind(VideoControl view, CSRCKey participantKey, IVideoBindingEventEmitter eventEmitter)
        {
            // Only the key's numeric Value is kept; the mediator rebuilds a CSRCKey from it.
            Bind(view, new VideoBindingSettings { ArgumentType = VideoBindingArgumentType.ParticipantStream, ParticipantStream = participantKey.Value },
                eventEmitter, (v, e, code) => (eventEmitter ?? EventEmitter)?.OnFailure(v, participantKey, e, code));
        }

        public void Bind(VideoControl view, StreamKey streamKey, IVideoBindingEventEmitter eventEmitter)
        {
            Bind(view, new VideoBindingSettings { ArgumentType = VideoBindingArgumentType.BindStream, BindStream = streamKey.ToString() },
                eventEmitter, (v, e, code) => (eventEmitter ?? EventEmitter)?.OnFailure(v, streamKey, e, code));
        }

        /// <summary>
        /// Failures from this overload report the settings object itself rather than a key.
        /// </summary>
        public void Bind(VideoControl view, VideoBindingSettings videoBindingSettings, IVideoBindingEventEmitter eventEmitter)
        {
            Bind(view, videoBindingSettings, eventEmitter,
                (v, e, code) => (eventEmitter ?? EventEmitter)?.OnFailure(v, videoBindingSettings, e, code));
        }

        /// <summary>
        /// Removes the view's binding and returns the frame source it had (null when none).
        /// </summary>
        public IMediaFrameSource Unbind(VideoControl view)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View argument is required!");
            }

            lock (bindingsLock)
            {
                // Removing the entry first means a pending retry finds no mediator and stops;
                // unbinding a view that was never bound just detaches it.
                bindings.Remove(view);
            }

            return view.Detach();
        }

        private void Bind(VideoControl view, VideoBindingSettings settings, IVideoBindingEventEmitter eventEmitter, Action<VideoControl, Exception, int> onFailure)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View argument is required!");
            }

            // Assigning by index replaces any earlier mediator for the view, which makes that
            // mediator's scheduled retries stop.
            var mediator = MediatorFactory.Create(view, settings);
            lock (bindingsLock)
            {
                bindings[view] = mediator;
            }

            // The first attempt runs synchronously on the caller's thread.
            TryBind(mediator, onFailure);
        }

        private void TryBind(VideoBindingMediator mediator, Action<VideoControl, Exception, int> onFailure)
        {
            VideoBindingResult result;
            try
            {
                result = mediator.Bind();
            }
            catch (Exception ex)
            {
                // Any exception, such as an invalid key or no media client, ends the binding
                // without a retry.
                logger.Error($"Failed to bind video control [{mediator.View.TrackingID}] - {ex.Message}");
                onFailure(mediator.View, ex, 99);
                return;
            }

            if (result != VideoBindingResult.Retry)
            {
                return;
            }

            var settings = Settings.Default;
            // Attempts includes the first try. With MaxRetries 3, tries 1 to 3 schedule a retry,
            // and the fourth Retry result fails because 4 > 3. With retry disabled, the first
            // Retry fails at once.
            if (!settings.EnableVideoBindingRetry || mediator.Attempts > settings.VideoBindingRetry_MaxRetries)
            {
                onFailure(mediator.View, new InvalidOperationException("The stream to bind was not found"), 2);
                return;
            }

            // Settings are read again on each pass, so changing the interval or the limit affects
            // bindings already in progress.
            Task.Delay(TimeSpan.FromMilliseconds(settings.VideoBindingRetry_IntervalInMilliseconds)).ContinueWith(_ =>
            {
                // A view unbound or bound to something else meanwhile is left alone.
                lock (bindingsLock)
                {
                    if (!bindings.TryGetValue(mediator.View, out var current) || current != mediator)
                    {
                        return;
                    }
                }

                // Each retry starts from a new continuation, so repeated tries do not deepen the
                // call stack.
                TryBind(mediator, onFailure);
            });
        }
    }
}
