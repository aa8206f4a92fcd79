/*
 * React Native bridge module that exposes annotation window operations to JavaScript and reports
 * the window's events back to it. Each call goes to a single AnnotationWindowManager that is
 * created on first use, and that manager's opened, closed and content-share events are sent to
 * JavaScript as AnnotationUIEvent dispatches on this module's context. open and close answer
 * through the JS promise: a result resolves it with the window state as JSON, and each failure is
 * mapped to a ReactModuleError type and rejected once in a finally block. The other React methods
 * return nothing to JavaScript; they first assert that a manager is available. DestroyModule
 * unsubscribes from and disposes the manager, but only if it was ever created.
 */
using System;
using System.Threading.Tasks;
using ReactNative.Bridge;
using SeldaNix.AppUI.DTOs.Annotation;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions;
using SeldaNix.Logging.Interfaces;
using SeldaNix.AppUI.Exceptions.Annotation;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.Managers.Annotation;
using SeldaNix.AppUI.Events.Annotation;
using SeldaNix.AppUI.Events.TeleHealth;
using Newtonsoft.Json.Linq;

namespace SeldaNix.AppUI.Modules.Annotation
{
    /// <summary>The annotations module.</summary>
    public sealed class AnnotationUIModule : ReactNativeModuleEx
    {
        #region -- Fields --

        private readonly IApplicationManager applicationManager;
        /// <summary>
        /// Wraps the manager so it is built, and its three events subscribed, on first access
        /// instead of when the module is constructed. With the default Lazy mode the factory runs
        /// at most once.
        /// </summary>
        private readonly Lazy<AnnotationWindowManager> lazyAnnotationWindowManager;

        /// <summary>
        /// Reading this property forces the lazy factory to run, so even a null check creates the
        /// manager and subscribes this module to its events.
        /// </summary>
        private AnnotationWindowManager AnnotationWindowManager => lazyAnnotationWindowManager?.Value;

        private readonly ILogger logger = new SeldaNix.Logging.LazyLogger<AnnotationUIModule>();

        #endregion

        #region -- Constructor --

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationUIModule"/> class.
        /// </summary>
        /// <param name="reactContext">The React native context.</param>
        /// <param name="applicationManager"> The application manager to use.</param>
        public AnnotationUIModule(ReactContext reactContext, IApplicationManager applicationManager)
            : base(reactContext)
        {
            this.applicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager), $"Application manager argument is required");

            // The factory uses the constructor argument, which by now has passed the null check
            // above, so the manager always receives a non-null application manager.
            this.lazyAnnotationWindowManager = new Lazy<AnnotationWindowManager>(() =>
            {
                AnnotationWindowManager manager = new AnnotationWindowManager(applicationManager);
                manager.OpenedEvent += OnOpenedEvent;
                manager.ClosedEvent += OnClosedEvent;
                manager.ContentShareCommandEvent += OnContentShareCommandEvent;
                return manager;
            });
        }

        #endregion

        #region -- Functional public methods --

        /// <summary>Opens the Annotation window.</summary>
        /// <param name="settings">The settings for the Annotation window.</param>
        /// <param name="promise">The JS promise sent from the client.</param>
        [ReactMethod]
        public async void open(ShowAnnotationSettings settings, IPromise promise)
        {
            // Without a promise there is nothing to reject, so this case throws instead of being
            // reported to JavaScript.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise), $"The {nameof(promise)} argument is required");
            }

            // Failures are only recorded here and rejected once in the finally block. A success
            // resolves directly and leaves this null, so the promise is settled exactly once on
            // every path.
            ReactModuleError error = null;

            try
            {
                if (this.AnnotationWindowManager != null)
                {
                    try
                    {
                        logger.Trace($"Showing {nameof(Annotation)} Window...");

                        // Because of ConfigureAwait(false), the code after the await, including
                        // Resolve and RejectPromise, may run on a thread-pool thread rather than
                        // the calling thread.
                        AnnotationWindowState state = await this.AnnotationWindowManager.ShowAsync(settings).ConfigureAwait(false);

                        // A null state is treated as a failed open and becomes Open_Fail_Unknown,
                        // not a resolved empty result.
                        if (state != null)
                        {
                            promise.Resolve(JObject.FromObject(state));

                        }
                        else
                        {
                            error = new ReactModuleError(ErrorType.Open_Fail_Unknown, $"Failed to show {nameof(Annotation)} window");
                        }
                    }
                    catch (AnnotationAlreadyOpeningException ex)
                    {
                        // The specific annotation exceptions are caught before the general
                        // Exception handler, so each one gets its own error type. Reordering them
                        // would send all of them to ErrorType.General.
                        error = new ReactModuleError(ErrorType.Open_Fail_AlreadyOpening, string.Empty, ex);
                    }
                    catch (AnnotationCloseFailedException ex)
                    {
                        error = new ReactModuleError(ErrorType.Close_Fail_Unknown, $"Failed to close existing {nameof(Annotation)} window when opening a new {nameof(Annotation)} window", ex);
                    }
                    catch (AnnotationOpenFailedException ex)
                    {
                        error = new ReactModuleError(ErrorType.Open_Fail_Unknown, string.Empty, ex);
                    }
                    catch (Exception ex)
                    {
                        error = new ReactModuleError(ErrorType.General, string.Empty, ex);
                    }
                }
                else
                {
                    error = new ReactModuleError(ErrorType.NoWindowManager, $"No window manager");
                }
            }
            catch (AnnotationInvalidDataException ex)
            {
                // The inner catch of Exception absorbs everything thrown inside the inner try.
                // These outer handlers therefore only see failures outside it, such as an
                // exception from the manager's lazy creation.
                error = new ReactModuleError(ErrorType.WindowState_Invalid, string.Empty, ex);
            }
            catch (Exception ex)
            {
                error = new ReactModuleError(ErrorType.Exception, string.Empty, ex);
            }
            finally
            {
                if (error != null)
                {
                    error.RejectPromise(promise);
                }
            }
        }

        /// <summary>Close the Annotation window.</summary>
        /// <param name="promise">The JS promise sent from the client.</param>
        [ReactMethod]
        public async void close(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise), $"The {nameof(promise)} argument is required");
            }

            ReactModuleError error = null;

            try
            {
                if (this.AnnotationWindowManager != null)
                {
                    try
                    {
                        logger.Trace($"Closing Annotation Window...");

                        // A close can still be requested when no window is open; the manager then
                        // decides the result, and any exception is mapped below.
                        AnnotationWindowState state = await this.AnnotationWindowManager.CloseAsync().ConfigureAwait(false);

                        // Unlike open, a null state is not an error here. The promise resolves
                        // with an empty JSON object instead.
                        promise.Resolve(state != null ? JObject.FromObject(state) : new JObject());
                    }
                    catch (AnnotationAlreadyClosingException ex)
                    {
                        // Each failure is logged as a warning and also rejected, so the reason
                        // appears both in the native log and in JavaScript.
                        logger.Warn($"Failed to close {nameof(Annotation)} window - {nameof(Annotation)} window is already closing - {ex}");
                        error = new ReactModuleError(ErrorType.Close_Fail_AlreadyClosing, string.Empty, ex);
                    }
                    catch (AnnotationCloseFailedException ex)
                    {
                        logger.Warn($"Failed to close {nameof(Annotation)} window - {ex}");
                        error = new ReactModuleError(ErrorType.Close_Fail_Unknown, $"Failed to close existing {nameof(Annotation)} window when opening a new annotation window", ex);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn($"Failed to close {nameof(Annotation)} window - {ex}");
                        error = new ReactModuleError(ErrorType.General, string.Empty, ex);
                    }
                }
                else
                {
                    logger.Error($"Failed to close {nameof(Annotation)} window - No window manager");
                    error = new ReactModuleError(ErrorType.NoWindowManager, $"No window manager");
                }
            }
            catch (Exception ex)
            {
                logger.Warn($"Failed to close {nameof(Annotation)} window - {ex}");
                error = new ReactModuleError(ErrorType.Exception, string.Empty, ex);
            }
            finally
            {
                if (error != null)
                {
                    error.RejectPromise(promise);
                }
            }
        }

        /// <summary>
        /// Without a promise, JavaScript gets no result. The assertion or BringToFrontAsync may
        /// throw, and this method does not catch either of them.
        /// </summary>
        [ReactMethod]
        public async void activate()
        {
            this.AssertAnnotationWindowManager();

            await this.AnnotationWindowManager.BringToFrontAsync().ConfigureAwait(false);
        }

        [ReactMethod]
        public async void setTitle(string title)
        {
            // The title is passed on unchecked; null or empty values are left to SetTitleAsync.
            this.AssertAnnotationWindowManager();

            await this.AnnotationWindowManager.SetTitleAsync(title).ConfigureAwait(false);
        }

        [ReactMethod]
        public async void updateState(AnnotationState annotationState)
        {
            // The assertion sits outside the try, so a missing manager raises
            // InvalidOperationException. Null state and update failures are only logged and never
            // reach the caller.
            this.AssertAnnotationWindowManager();

            try
            {
                if (annotationState == null)
                {
                    logger.Error($"Failed to update state - No state information specified");
                    return;
                }

                await this.AnnotationWindowManager.UpdateStateAsync(annotationState).ConfigureAwait(false);
            }
            catch (AnnotationInvalidDataException ex)
            {
                logger.Error($"Failed to update state - {ex}");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to update state - {ex}");
            }
        }

        /// <summary>
        /// This method runs synchronously, unlike updateState. It uses the same pattern: assert,
        /// ignore null settings with a log entry, and log any exception without rethrowing it.
        /// </summary>
        [ReactMethod]
        public void updateWindowSettings(AnnotationWindowSettings annotationWindowSettings)
        {
            this.AssertAnnotationWindowManager();

            try
            {
                if (annotationWindowSettings == null)
                {
                    logger.Error($"Failed to update window settings - No window settings information specified");
                    return;
                }
                this.AnnotationWindowManager.UpdateWindowSettings(annotationWindowSettings);

            }
            catch (AnnotationInvalidDataException ex)
            {
                logger.Error($"Failed to update window settings - {ex}");

            }
            catch (Exception ex)
            {
                logger.Error($"FFailed to update window settings - {ex}");
            }
        }

        [ReactMethod]
        public void requestStartContentShareSettings()
        {
            this.AssertAnnotationWindowManager();
            // If no manager is available, the assertion throws before this line runs.
            AnnotationWindowManager?.RequestStartContentShareSettings();
        }

        /// <summary>Handles the opening of an Annotation.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="AnnotationOpenedEventArgs"/> instance containing the event data.</param>
        private void OnOpenedEvent(object sender, AnnotationOpenedEventArgs e)
        {
            // Runs on whatever thread the manager raises the event on. The event args are passed
            // unchanged to the dispatch together with the Opened type.
            new AnnotationUIEvent(AnnotationUIEventType.Opened).Dispatch(this.Context, e);
        }

        /// <summary>Handles the closing of an Annotation.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="AnnotationClosedEventArgs"/> instance containing the event data.</param>
        private void OnClosedEvent(object sender, AnnotationClosedEventArgs e)
        {
            new AnnotationUIEvent(AnnotationUIEventType.Closed).Dispatch(this.Context, e);
        }

        private void OnContentShareCommandEvent(object sender, ContentShareCommandEventArgs e)
        {
            // Forwards content-share commands from the manager to JavaScript under their own event
            // type.
            new AnnotationUIEvent(AnnotationUIEventType.ContentShareCommandEvent).Dispatch(this.Context, e);
        }

        #endregion

        #region -- Pivotal public methods --

        /// <summary>Gets the name of the module.</summary>
        /// <value>The name.</value>
        public override string Name => "AnnotationUINativeComponent";

        /// <summary>Resumes this instance's module.</summary>
        public override void OnResume()
        {
            // Only adds a trace entry; resume handling itself stays with the base class.
            logger.Trace($"Resuming module...");

            base.OnResume();
        }

        /// <summary>Suspends this instance's module.</summary>
        public override void OnSuspend()
        {
            logger.Trace($"Suspending module...");

            base.OnSuspend();
        }

        #endregion

        #region -- Override methods --

        /// <summary>
        /// Disposes the manager before base teardown, so the module's context is still available
        /// while the manager shuts down.
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info($"Destroying module...");
            this.DestroyAnnotationWindowManager();

            base.DestroyModule();
        }

        #endregion

        #region -- Private methods --

        /// <summary>
        /// Reading the property here creates the manager if it does not exist yet, so this check
        /// also makes sure the manager has been built before it is used.
        /// </summary>
        private void AssertAnnotationWindowManager()
        {
            if (this.AnnotationWindowManager == null)
            {
                logger.Error($"The window manager manager is not configured");
                throw new InvalidOperationException($"The window manager manager is not configured");
            }
        }

        private void DestroyAnnotationWindowManager()
        {
            // Checks IsValueCreated before reading Value, so tearing down a module that was never
            // used does not create a manager just to dispose it.
            if (this.lazyAnnotationWindowManager == null
                || !this.lazyAnnotationWindowManager.IsValueCreated
                || this.lazyAnnotationWindowManager.Value == null)
            {
                return;
            }

            // Returns early for a manager that is already disposed, so DestroyModule can run more
            // than once without disposing twice.
            if (this.lazyAnnotationWindowManager.Value.IsDisposed)
            {
                return;
            }

            AnnotationWindowManager manager = this.lazyAnnotationWindowManager.Value;

            if (manager != null)
            {
                // Unsubscribes before Dispose, so no opened, closed or content-share event raised
                // during disposal is dispatched through a module that is being destroyed.
                manager.OpenedEvent -= this.OnOpenedEvent;
                manager.ClosedEvent -= this.OnClosedEvent;
                manager.ContentShareCommandEvent -= this.OnContentShareCommandEvent;
            }

            this.lazyAnnotationWindowManager.Value.Dispose();
        }

        #endregion
    }
}
