/*
 * Holds at most one media client at a time and brokers calls to it. CreateMediaClientAsync builds
 * the client through a create command, stores it, and subscribes to its initialized and
 * deinitializing events, which it re-raises as argument-less service events. Destroying or
 * disposing raises a destroying event, unsubscribes, disposes the client and then raises
 * destroyed. Initialize, deinitialize and the generic InvokeCommand methods each build a command
 * around the stored client, await it and log the elapsed milliseconds. All methods except create
 * and initialize need the client in the Initialized state, so creation and initialization must
 * come first.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Commands;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Services
{
    public class MediaClientService : Disposable, IMediaClientService
    {
        #region Members

        private readonly ILogger logger;

        /// <summary>
        /// Media client abstraction object.
        /// </summary>
        private IMediaClient mediaClient;

        #endregion

        /// <summary>
        /// Logger facade.
        /// </summary>
        private ILoggerFacade LoggerFacade { get; set; }

        /// <summary>
        /// True whenever a client reference is held, even if that client is already disposed; the
        /// MediaClient getter throws in that case instead.
        /// </summary>
        public bool IsMediaClientAvailable => mediaClient != null;

        public MediaClientService(ILoggerFacade loggerFacade)
        {
            LoggerFacade = loggerFacade;

            // The facade is also kept in LoggerFacade because CreateMediaClientAsync hands it to
            // the create command.
            logger = new LazyLogger<MediaClientService>(LoggerFacade);

            logger.Info($"Created");
        }

        protected override void Dispose(bool disposing)
        {
            // When CheckDisposed reports true, only the base implementation runs, so teardown and
            // the destroyed event are not repeated.
            if (CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                IsDisposing = true;

                logger?.Trace("Disposing");

                // Raises the destroying event, unsubscribes and disposes the client when one is
                // held.
                DestroyMediaClientInternal();
            }
            catch (Exception exception)
            {
                logger?.Error($"An exception occurred while disposing component - {exception}");
            }
            finally
            {
                // The finally block runs even when teardown throws, so base disposal and the
                // destroyed event are not skipped; subscribers see destroyed after the base
                // dispose.
                base.Dispose(disposing);

                RaiseMediaClientDestroyedEvent();

                logger?.Trace("Disposed");
            }
        }

        #region IMediaClientService members
        /// <summary>
        /// Created fires after a successful create; Initialized fires only for a successful client
        /// initialization; Destroying fires before the client is disposed and Destroyed after
        /// teardown. All of them pass EventArgs.Empty.
        /// </summary>
        public event EventHandler MediaClientCreatedEvent;
        public event EventHandler MediaClientInitializedEvent;
        public event EventHandler MediaClientDeinitializingEvent;
        public event EventHandler MediaClientDestroyingEvent;
        public event EventHandler MediaClientDestroyedEvent;

        /// <summary>
        /// Gets the media client instance.
        /// </summary>
        public IMediaClient MediaClient
        {
            get
            {
                // Throws MediaClientException when no client is held or the held client is
                // disposed, so this getter never returns null.
                AssertMediaClient();
                return mediaClient;
            }
        }

        /// <summary>
        /// Creates a media client instance using the specified settings.
        /// </summary>
        public async Task<IResult> CreateMediaClientAsync(MediaClientSettings mediaClientSettings)
        {
            if (mediaClientSettings == null)
            {
                throw new ArgumentNullException(nameof(mediaClientSettings), "Media client settings argument is required!");
            }

            // A second create is rejected until DestroyMediaClient or disposal clears the
            // reference; this holds even when the held client is already disposed.
            if (mediaClient != null)
            {
                logger.Error("Media client is already created!");

                throw new InvalidOperationException("Media client is already created!");
            }

            // No ConfigureAwait here, so the rest of the method, including the created event,
            // resumes on the caller's captured context if there is one.
            var createMediaClientResult = await new MediaClientCreateCommand(mediaClientSettings, LoggerFacade).InvokeAsync();
            if (createMediaClientResult.Success == true)
            {
                mediaClient = createMediaClientResult.Value;

                // The client must be stored first, because raising the created event subscribes to
                // its events through the MediaClient getter.
                RaiseMediaClientCreatedEvent();
            }

            // The created client is not returned; callers reach it through MediaClient. A failed
            // command leaves mediaClient null, so create can be retried.
            return new Result(createMediaClientResult.Success, createMediaClientResult.Message, createMediaClientResult.Exception);
        }

        /// <summary>
        /// Destroys the media client instance
        /// </summary>
        public IResult DestroyMediaClient()
        {
            IResult result = null;

            try
            {
                var stopWatch = Stopwatch.StartNew();

                // Skipped when nothing is held or the client is already disposed; the reference is
                // still cleared in the finally block.
                if (mediaClient != null && mediaClient.IsDisposed == false)
                {
                    DestroyMediaClientInternal();
                }

                stopWatch.Stop();

                logger.Info($"Destroy media client operation took - {stopWatch.ElapsedMilliseconds}");

                result = Result.SuccessfulResult;
            }
            catch (Exception exception)
            {
                result = new Result(true, "Failed to destroy media client", exception);
            }
            finally
            {
                // Runs whether or not teardown threw, so the service ends without a client and the
                // destroyed event is raised even when nothing was held.
                mediaClient = null;

                RaiseMediaClientDestroyedEvent();
            }

            return result;
        }

        public async Task<IResult> DestroyMediaClientAsync()
        {
            // Runs the synchronous destroy on a thread-pool thread, so the destroying and
            // destroyed handlers run there rather than on the caller's thread.
            var result = await Task.Run(() =>
            {
                return DestroyMediaClient();
            });

            return result;
        }

        /// <summary>
        /// Initializes the media client
        /// </summary>
        /// <param name="settings">Initialization settings</param>
        public async Task<IResult> InitializeAsync(MediaClientInitializationSettings settings)
        {
            // The MediaClient getter below throws MediaClientException if no live client exists;
            // unlike the other commands, the client does not need to be initialized yet.
            AssertDisposed();

            var stopWatch = Stopwatch.StartNew();

            // ConfigureAwait(false) lets the continuation and the timing log run without returning
            // to the caller's context.
            var result = await new MediaClientInitializeCommand(MediaClient, settings).InvokeAsync().ConfigureAwait(false);

            stopWatch.Stop();

            logger.Info($"Initialize media client command took - {stopWatch.ElapsedMilliseconds}");

            return result;
        }

        /// <summary>
        /// Deinitializes the media client
        /// </summary>
        public async Task<IResult> DeinitializeAsync()
        {
            // CheckMediaClientInitialized returns true when the client is missing, disposed or not
            // Initialized. Those cases, and a disposed service, count as already deinitialized and
            // succeed without running a command.
            if (IsDisposed || CheckMediaClientInitialized())
            {
                return Result.SuccessfulResult;
            }

            var stopWatch = Stopwatch.StartNew();

            var result = await new MediaClientDeinitializeCommand(MediaClient).InvokeAsync().ConfigureAwait(false);

            stopWatch.Stop();

            logger.Info($"Deinitialize media client command took - {stopWatch.ElapsedMilliseconds}");

            return result;
        }

        /// <summary>
        /// Invokes an asynchronous media client's command
        /// </summary>
        public async Task<IResult> InvokeCommandAsync<TCommand>() where TCommand : MediaClientAsyncCommand
        {
            AssertDisposed();

            AssertMediaClientInitialized();

            var stopWatch = Stopwatch.StartNew();

            // Activator picks TCommand's constructor at runtime from the argument array, so
            // TCommand needs a public constructor taking only the client; if none matches,
            // CreateInstance throws.
            var result = await ((TCommand)Activator.CreateInstance(typeof(TCommand), new object[] { MediaClient })).InvokeAsync().ConfigureAwait(false);

            stopWatch.Stop();

            logger.Info($"Invoking of {typeof(TCommand).Name} took - {stopWatch.ElapsedMilliseconds} ms");

            return result;
        }

        /// <summary>
        /// Same flow as the parameterless overload, but the constructor must accept the client
        /// followed by arg1.
        /// </summary>
        public async Task<IResult> InvokeCommandAsync<TCommand, TArg1>(TArg1 arg1) where TCommand : MediaClientAsyncCommand
        {
            AssertDisposed();

            AssertMediaClientInitialized();

            var stopWatch = Stopwatch.StartNew();

            var result = await (Activator.CreateInstance(typeof(TCommand), new object[] { MediaClient, arg1 }) as TCommand).InvokeAsync().ConfigureAwait(false);

            stopWatch.Stop();

            logger.Info($"Invoking of {typeof(TCommand).Name} took - {stopWatch.ElapsedMilliseconds} ms");

            return result;
        }

        /// <summary>
        /// The constructor must accept the client, arg1 and arg2, in that order.
        /// </summary>
        public async Task<IResult> InvokeCommandAsync<TCommand, TArg1, TArg2>(TArg1 arg1, TArg2 arg2) where TCommand : MediaClientAsyncCommand
        {
            AssertDisposed();

            AssertMediaClientInitialized();

            var stopWatch = Stopwatch.StartNew();

            var result = await (Activator.CreateInstance(typeof(TCommand), new object[] { MediaClient, arg1, arg2 }) as TCommand).InvokeAsync().ConfigureAwait(false);

            stopWatch.Stop();

            logger.Info($"Invoking of {typeof(TCommand).Name} took - {stopWatch.ElapsedMilliseconds} ms");

            return result;
        }

        /// <summary>
        /// Invokes an asynchronous media client's command with specified return type
        /// </summary>
        public async Task<IResult<TReturn>> InvokeCommandWithReturnAsync<TCommand, TReturn>() where TCommand : MediaClientAsyncCommand<TReturn>
        {
            AssertDisposed();

            AssertMediaClientInitialized();

            var stopWatch = Stopwatch.StartNew();

            // Same pattern as InvokeCommandAsync, but the command yields a typed result, which is
            // returned as is.
            var result = await ((TCommand)Activator.CreateInstance(typeof(TCommand), new object[] { MediaClient })).InvokeAsync().ConfigureAwait(false);

            stopWatch.Stop();

            logger.Info($"Invoking of {typeof(TCommand).Name} took - {stopWatch.ElapsedMilliseconds} ms");

            return result;
        }

        /// <summary>
        /// Invokes an asynchronous media client's command with specified return type, accepting one argument
        /// </summary>
        public async Task<IResult<TReturn>> InvokeCommandWithReturnAsync<TCommand, TReturn, TArg1>(TArg1 arg1) where TCommand : MediaClientAsyncCommand<TReturn>
        {
            AssertDisposed();

            AssertMediaClientInitialized();

            var stopWatch = Stopwatch.StartNew();

            var result = await (Activator.CreateInstance(typeof(TCommand), new object[] { MediaClient, arg1 }) as TCommand).InvokeAsync().ConfigureAwait(false);

            stopWatch.Stop();

            logger.Info($"Invoking of {typeof(TCommand).Name} took - {stopWatch.ElapsedMilliseconds} ms");

            return result;
        }

        /// <summary>
        /// Typed-result variant whose command constructor takes the client, arg1 and arg2, in that
        /// order.
        /// </summary>
        public async Task<IResult<TReturn>> InvokeCommandWithReturnAsync<TCommand, TReturn, TArg1, TArg2>(TArg1 arg1, TArg2 arg2) where TCommand : MediaClientAsyncCommand<TReturn>
        {
            AssertDisposed();

            AssertMediaClientInitialized();

            var stopWatch = Stopwatch.StartNew();

            var result = await (Activator.CreateInstance(typeof(TCommand), new object[] { MediaClient, arg1, arg2 }) as TCommand).InvokeAsync().ConfigureAwait(false);

            stopWatch.Stop();

            logger.Info($"Invoking of {typeof(TCommand).Name} took - {stopWatch.ElapsedMilliseconds} ms");

            return result;
        }

        #endregion

        #region Assert and Checks

        /// <summary>
        /// Throwing counterpart of CheckMediaClient; a missing client and a disposed client produce
        /// distinct messages.
        /// </summary>
        private void AssertMediaClient()
        {
            if (mediaClient == null)
            {
                throw new MediaClientException("Media client instance is not available!");
            }

            if (mediaClient.IsDisposed == true)
            {
                throw new MediaClientException("Media client instance is disposed!");
            }
        }

        /// <summary>
        /// The sense is inverted: returns true when the client is unusable (null or disposed) and
        /// false when it can be used.
        /// </summary>
        private bool CheckMediaClient()
        {
            if (mediaClient == null)
            {
                return true;
            }

            if (mediaClient.IsDisposed == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Goes through the MediaClient getter, so a missing or disposed client throws before the
        /// state is compared.
        /// </summary>
        private void AssertMediaClientInitialized()
        {
            if (MediaClient.State != MediaClientState.Initialized)
            {
                throw new MediaClientException("Media client instance is not initialized");
            }
        }

        /// <summary>
        /// Also inverted: true unless a live client reports Initialized, which is what lets
        /// DeinitializeAsync skip its work.
        /// </summary>
        private bool CheckMediaClientInitialized()
        {
            if (CheckMediaClient())
            {
                return true;
            }

            if (mediaClient.State != MediaClientState.Initialized)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Destroy Media Client

        /// <summary>
        /// Order matters here: the destroying event and the unsubscription read the MediaClient
        /// getter, which throws once the client is disposed, so they run before Dispose.
        /// </summary>
        private void DestroyMediaClientInternal()
        {
            if (mediaClient == null)
            {
                return;
            }

            RaiseMediaClientDestroyingEvent();

            mediaClient.Dispose();

            // Clearing the reference lets CreateMediaClientAsync accept a new client.
            mediaClient = null;
        }
        #endregion

        #region Events

        private void RaiseMediaClientCreatedEvent()
        {
            MediaClientCreatedEvent?.Invoke(this, EventArgs.Empty);

            // Handlers are attached after Created fires and detached in
            // RaiseMediaClientDestroyingEvent, so each client gets exactly one subscription for
            // its lifetime.
            MediaClient.InitializedEvent += OnMediaClientInitializedEvent;
            MediaClient.DeinitializingEvent += OnMediaClientDeinitializingEvent;
        }

        private void OnMediaClientInitializedEvent(object sender, MediaClientInitializedEventArgs e)
        {
            // Discard event when it's unsuccessful
            if (e.Result.Success == true)
            {
                MediaClientInitializedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Forwarded unconditionally, unlike the initialized event, which is filtered on success.
        /// </summary>
        private void OnMediaClientDeinitializingEvent(object sender, MediaClientDeinitializingEventArgs e)
        {
            MediaClientDeinitializingEvent?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseMediaClientDestroyingEvent()
        {
            MediaClientDestroyingEvent?.Invoke(this, EventArgs.Empty);

            // After detaching, a discarded client's events no longer reach this service's
            // handlers.
            MediaClient.InitializedEvent -= OnMediaClientInitializedEvent;
            MediaClient.DeinitializingEvent -= OnMediaClientDeinitializingEvent;
        }

        private void RaiseMediaClientDestroyedEvent()
        {
            MediaClientDestroyedEvent?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
