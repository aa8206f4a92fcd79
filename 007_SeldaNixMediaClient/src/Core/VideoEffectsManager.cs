/*
 * Wraps the media facade's video effects calls and adds a lifecycle with an initialized flag. The
 * constructor subscribes to the facade's event source, and each VideoEffectsEvent it receives is
 * raised again from this manager's own VideoEffectsEvent. InitializeAsync checks the settings and
 * the library directory, then sets IsInitialized only when the facade reports success. The
 * deinitialize, enable, disable, effect-type, blur, background and person-framing calls all
 * require that flag. Most operations log a false facade result and return false, and log and
 * rethrow exceptions; GetEffectTypeAsync instead logs the exception and returns None. Dispose
 * unsubscribes and clears IsInitialized.
 */
using System;
using System.Threading.Tasks;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.MediaFacade.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;
using IMediaEventSource = SeldaNix.MediaFacade.Interfaces.IMediaEventSource;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The internal video effects manager implementation.
    /// </summary>
    /// <seealso cref="SeldaNix.MediaClient.Interfaces.IVideoEffectsManager" />
    internal sealed class VideoEffectsManager : MediaFacadeHost, IVideoEffectsManager
    {
        #region Fields

        /// <summary>
        /// Lock object used only by AssertInitialized and AssertMediaEventSource, each of which
        /// holds it while it reads the state it checks.
        /// </summary>
        private readonly object objectLocker = new object();
        /// <summary>
        /// Built in the constructor from the logger facade; the one-argument constructor passes
        /// null as that facade.
        /// </summary>
        private readonly ILogger logger;

        #endregion

        #region Properties

        /// <summary>
        /// Looked up through MediaFacade on every access, so it always reflects the facade held by
        /// the base class. It is null when MediaFacade is null.
        /// </summary>
        private IMediaEventSource MediaEventSource => MediaFacade?.MediaEventSource;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoEffectsManager" /> class.
        /// </summary>
        /// <param name="mediaFacade">The <see cref="IMediaFacade" />.</param>
        public VideoEffectsManager(IMediaFacade mediaFacade)
        : this(mediaFacade, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoEffectsManager"/> class.
        /// </summary>
        /// <param name="mediaFacade">The <see cref="IMediaFacade"/>.</param>
        /// <param name="loggerFacade">The <see cref="ILoggerFacade" />.</param>
        public VideoEffectsManager(IMediaFacade mediaFacade, ILoggerFacade loggerFacade)
        : base(mediaFacade)
        {
            // The logger is created before subscribing, so the Trace call that follows has a
            // logger to write to.
            logger = new LazyLogger<VideoEffectsManager>(loggerFacade);
            // Subscribing here means events are forwarded from construction onward. Construction
            // throws if AssertDisposed or AssertMediaEventSource fails, for example when the event
            // source is already closed.
            SubscribeToMediaEvents();
            logger.Trace("Created");
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when video effects event is received.
        /// </summary>
        public event EventHandler<VideoEffectsEventArgs> VideoEffectsEvent;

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
                // When already disposed, this class's own cleanup is skipped, but the base Dispose
                // is still called.
                base.Dispose(disposing);
                return;
            }

            // Cleanup errors are caught below and only logged, so the finally block and base
            // disposal always run.
            try
            {
                logger.Trace("Disposing");

                // Set disposing
                IsDisposing = true;

                // The media event handler is detached only when disposing is true, which is the
                // managed-resource path.
                if (disposing)
                {
                    UnsubscribeFromMediaEvents();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so Dispose does not throw because of a
                // failed unsubscribe.
                logger.Error($"An exception occurred while disposing component - {ex}");
            }
            finally
            {
                logger.Trace("Disposed");

                // Cleared on every path, including after a failed unsubscribe, so IsInitialized
                // reads false once disposal has run.
                IsInitialized = false;

                // Calling the base inside finally guarantees that base cleanup happens even when
                // the steps above throw.
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets whether this instance is initialized.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is initialized; otherwise, <c>false</c>.
        /// </value>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Initializes the video effects asynchronously.
        /// </summary>
        /// <param name="settings">The video effects settings.</param>
        /// <returns>
        /// True, if successful; otherwise, false.
        /// </returns>
        public async Task<bool> InitializeAsync(VideoEffectsSettings settings)
        {
            // The disposal and facade checks run before argument validation, so a disposed manager
            // throws regardless of the settings passed.
            AssertDisposed();
            AssertMediaFacade();

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "The video effects settings argument is required!");
            }

            // A path made only of whitespace, such as "   ", is rejected here, as are null and
            // empty paths.
            if (String.IsNullOrWhiteSpace(settings.LibraryPath))
            {
                throw new ArgumentException("The video effects settings does not specify a library path!", nameof(settings));
            }

            // The directory must exist before the facade is called; otherwise the method throws
            // ArgumentException and no facade call is made.
            if (!FileUtilities.CheckDirectoryExists(settings.LibraryPath))
            {
                throw new ArgumentException("The video effects settings library path does not exist!", nameof(settings));
            }

            try
            {
                logger.Info("Initializing the video effects module...");

                var success = await MediaFacade.InitializeVideoEffectsAsync(settings).ConfigureAwait(false);

                // On a false result IsInitialized keeps its previous value and the caller gets
                // false rather than an exception.
                if (!success)
                {
                    logger.Error("Failed to initialize the video effects module");
                    return false;
                }

                // Set only after the facade confirms success, which unlocks every method guarded
                // by AssertInitialized.
                IsInitialized = true;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to initialize the video effects module - {ex}");
                // Rethrowing with a bare throw keeps the original stack trace; IsInitialized stays
                // unset on this path.
                throw;
            }

            return true;
        }

        /// <summary>
        /// Deinitializes the video effects asynchronously.
        /// </summary>
        /// <returns>
        /// True, if successful; otherwise, false.
        /// </returns>
        public async Task<bool> DeinitializeAsync()
        {
            AssertDisposed();
            // DeinitializeAsync throws through AssertInitialized unless an earlier InitializeAsync
            // succeeded.
            AssertInitialized();
            AssertMediaFacade();

            try
            {
                logger.Info("Deinitializing the video effects module...");

                var success = await MediaFacade.DeinitializeVideoEffectsAsync().ConfigureAwait(false);

                if (!success)
                {
                    logger.Error("Failed to deinitialize the video effects module");
                    return false;
                }

                // Cleared only when the facade succeeds. A false result leaves the manager
                // initialized, so a later DeinitializeAsync can be attempted again.
                IsInitialized = false;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to deinitialize the video effects module - {ex}");
                throw;
            }

            return true;
        }

        /// <summary>
        /// Enables the video effects asynchronously.
        /// </summary>
        /// <returns>
        /// True, if successful; otherwise, false.
        /// </returns>
        public async Task<bool> EnableAsync()
        {
            AssertDisposed();
            AssertInitialized();
            AssertMediaFacade();

            try
            {
                logger.Info("Enabling the video effects module...");

                // No local enabled or disabled state is kept; the facade result is the only record
                // of the outcome, and IsInitialized is unchanged.
                var success = await MediaFacade.EnableVideoEffectsAsync().ConfigureAwait(false);

                if (!success)
                {
                    logger.Error("Failed to enable the video effects module");
                    return false;
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to enable the video effects module - {ex}");
                throw;
            }

            return true;
        }

        /// <summary>
        /// Disables the video effects asynchronously.
        /// </summary>
        /// <returns>
        /// True, if successful; otherwise, false.
        /// </returns>
        public async Task<bool> DisableAsync()
        {
            AssertDisposed();
            AssertInitialized();
            AssertMediaFacade();

            try
            {
                logger.Info("Disabling the video effects module...");

                // Like EnableAsync, this leaves IsInitialized set, so effects can be enabled again
                // without reinitializing.
                var success = await MediaFacade.DisableVideoEffectsAsync().ConfigureAwait(false);

                if (!success)
                {
                    logger.Error("Failed to disable the video effects module");
                    return false;
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to disable the video effects module - {ex}");
                throw;
            }

            return true;
        }

        /// <summary>
        /// Gets the video effect type.
        /// </summary>
        /// <returns>
        /// Video effect type if successful; otherwise, none.
        /// </returns>
        public async Task<VideoEffectType> GetEffectTypeAsync()
        {
            AssertDisposed();
            AssertInitialized();
            AssertMediaFacade();

            try
            {
                // The facade's value is returned directly, and a successful call may also yield
                // None.
                return await MediaFacade.GetVideoEffectTypeAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // The exception is swallowed, unlike in the other operations, so callers cannot
                // tell a failure from an actual None result.
                logger.Error($"Failed to get video effect type - {ex}");
            }

            return VideoEffectType.None;
        }

        /// <summary>
        /// Sets the video blur effect.
        /// </summary>
        /// <param name="settings">The video blur effect settings.</param>
        /// <returns>
        /// True, if successful; otherwise, false.
        /// </returns>
        public async Task<bool> SetBlurEffectAsync(VideoBlurEffectSettings settings)
        {
            AssertDisposed();
            AssertInitialized();
            AssertMediaFacade();

            // The null check follows the state assertions, so an uninitialized manager throws
            // before the argument is looked at.
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "The video blur effects settings argument is required!");
            }

            try
            {
                // The strength is logged before the facade call, so a failure that follows can be
                // matched to the value that was requested.
                logger.Info($"Setting video blur effect[{settings.Strength}]...");

                var success = await MediaFacade.SetBlurVideoEffectAsync(settings).ConfigureAwait(false);

                if (!success)
                {
                    logger.Error("Failed to set video blur effect");
                    return false;
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set the video blur effect - {ex}");
                throw;
            }

            return true;
        }

        /// <summary>
        /// Sets the video background effect.
        /// </summary>
        /// <param name="settings">The video background effect settings.</param>
        /// <returns>
        /// True, if successful; otherwise, false.
        /// </returns>
        public async Task<bool> SetBackgroundEffectAsync(VideoBackgroundEffectSettings settings)
        {
            AssertDisposed();
            AssertInitialized();
            AssertMediaFacade();

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "The video background effects settings argument is required!");
            }

            try
            {
                // The image path is logged as given; this method does not check that the file
                // exists, unlike the library path in InitializeAsync.
                logger.Info($"Setting video background effect[{settings.ImagePath}]...");

                var success = await MediaFacade.SetBackgroundVideoEffectAsync(settings).ConfigureAwait(false);

                if (!success)
                {
                    logger.Error("Failed to set video background effect");
                    return false;
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set the video background effect - {ex}");
                throw;
            }

            return true;
        }

        /// <summary>
        /// Enables person framing asynchronously.
        /// </summary>
        /// <param name="enable">Whether to enable the person framing.</param>
        /// <returns>
        /// True, if successful; otherwise, false.
        /// </returns>
        public async Task<bool> EnablePersonFramingAsync(bool enable)
        {
            AssertDisposed();
            AssertInitialized();
            AssertMediaFacade();

            try
            {
                // A single call handles both directions: true asks the facade to enable person
                // framing, and false asks it to disable it.
                logger.Info($"Enabling person framing[{enable}]...");

                var success = await MediaFacade.EnablePersonFramingAsync(enable).ConfigureAwait(false);

                if (!success)
                {
                    logger.Error("Failed to enable person framing");
                    return false;
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to enable person framing - {ex}");
                throw;
            }

            return true;
        }

        /// <summary>
        /// Sets the video lighting effect.
        /// </summary>
        /// <param name="settings">The video lighting effect settings.</param>
        /// <returns>
        /// True, if successful; otherwise, false.
        /// </returns>
        public async Task<bool> SetLightingEffectAsync(VideoLightingEffectSettings settings)
        {
            AssertDisposed();
            AssertMediaFacade();

            // The settings are passed to the facade unchanged; only null is rejected here.
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "The video lighting effects settings argument is required!");
            }

            try
            {
                logger.Info($"Setting video lighting effect[{settings.Strength}]...");

                var success = await MediaFacade.SetLightingVideoEffectAsync(settings).ConfigureAwait(false);

                if (!success)
                {
                    logger.Error("Failed to set video lighting effect");
                    return false;
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set the video lighting effect - {ex}");
                throw;
            }

            return true;
        }

        #endregion

        #region Media events

        private void SubscribeToMediaEvents()
        {
            AssertDisposed();
            AssertMediaEventSource();

            // Removing the handler first means a repeated subscribe cannot attach it twice; for a
            // standard event, removing a handler that was never added has no effect.
            UnsubscribeFromMediaEvents();

            // From this point every VideoEffectsEvent raised by the source reaches
            // OnVideoEffectsEvent.
            MediaEventSource.VideoEffectsEvent += OnVideoEffectsEvent;
        }

        private void UnsubscribeFromMediaEvents()
        {
            // Does nothing once IsDisposed is set, so MediaEventSource is not touched after
            // disposal.
            if (IsDisposed)
            {
                return;
            }

            MediaEventSource.VideoEffectsEvent -= OnVideoEffectsEvent;
        }

        private void OnVideoEffectsEvent(object sender, VideoEffectsEventArgs e)
        {
            // Events that arrive after disposal are dropped rather than forwarded to subscribers.
            if (IsDisposed)
            {
                return;
            }

            // The same args instance received from the event source is passed on; nothing is
            // copied or wrapped.
            FireVideoEffectsEvent(e);
        }

        #endregion

        #region Assert

        private void AssertInitialized()
        {
            lock (objectLocker)
            {
                // Throws whenever IsInitialized is false, including before the first
                // InitializeAsync and after a successful DeinitializeAsync or Dispose.
                if (!IsInitialized)
                {
                    throw new ObjectDisposedException("The media content share manager manager is not initialized");
                }
            }
        }

        private void AssertMediaEventSource()
        {
            lock (objectLocker)
            {
                // Only IsClosed is checked here; SubscribeToMediaEvents calls this before
                // attaching its handler.
                if (MediaEventSource.IsClosed)
                {
                    throw new InvalidOperationException("Media event source is disposed");
                }
            }
        }

        #endregion

        #region Event firing

        private void FireVideoEffectsEvent(VideoEffectsEventArgs args)
        {
            // The sender is this manager rather than the media event source. The callback logs any
            // exception that Dispatch reports to it, tagged with the event name.
            EventDispatcher.Dispatch(this, VideoEffectsEvent, args, true, ex =>
                logger.Error($"An exception occurred while executing an event handler for [{nameof(VideoEffectsEvent)}] - {ex}"));
        }

        #endregion
    }
}
