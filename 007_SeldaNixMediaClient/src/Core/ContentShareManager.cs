using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using SeldaNix.Logging;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.DefaultComponents;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Properties;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.MediaClient.Strategy.Interfaces;
using SeldaNix.MediaClient.Strategy;
using SeldaNix.MediaFacade.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;
using IMediaEventSource = SeldaNix.MediaFacade.Interfaces.IMediaEventSource;
using IDeviceEventSource = SeldaNix.MediaFacade.Interfaces.IDeviceEventSource;
using ILoggerFacade = SeldaNix.Logging.Interfaces.ILoggerFacade;
using ILogger = SeldaNix.Logging.Interfaces.ILogger;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// This class represents a content share manager.
    /// </summary>
    internal sealed class ContentShareManager : MediaFacadeHost, IContentShareManager
    {
        #region Constants

        private const string ScreenShareIdMagicPrefix = "{7306149c-b8c7-4227-9946-6d6316edc64f}";
        private const string ScreenShareNameMagicPrefix = "Screen Share";

        #endregion Constants

        #region Internal Member Variables

        /// <summary>
        /// This lock guards the initialized flag, the pending and current session info, and the
        /// share state.
        /// </summary>
        private readonly object objectLocker = new object();

        private readonly ILogger logger;

        #endregion Internal Member Variables

        #region Internal Properties

        /// <summary>
        /// The media event source.
        /// </summary>
        private IMediaEventSource MediaEventSource
        {
            // This is null when there is no facade.
            get { return MediaFacade?.MediaEventSource; }
        }

        /// <summary>
        /// The device event source.
        /// </summary>
        private IDeviceEventSource DeviceEventSource
        {
            get { return MediaFacade?.DeviceEventSource; }
        }

        #endregion Internal Properties

        #region Content Share Properties

        /// <summary>
        /// The information about the content share session that is being started.
        /// </summary>
        private ContentShareInfo pendingContentShareInfo = null;

        #endregion Content Share Properties

        #region Strategies

        /// <summary>
        /// The restart strategy.
        /// </summary>
        public IContentShareRestartStrategy RestartStrategy { get; set; } = new ContentShareRestartStrategy();

        #endregion Strategies

        #region Constructors / Destructor

        /// <summary>
        /// The constructor for the default component implementation of <see cref="IContentShareManager"/>.
        /// </summary>
        /// <param name="mediaFacade"> The <see cref="IMediaFacade"/> to use. </param>
        public ContentShareManager(IMediaFacade mediaFacade) : this(mediaFacade, null) { /* DO NOTHING */ }

        /// <summary>
        /// The constructor for the default component implementation of <see cref="IContentShareManager"/>.
        /// </summary>
        /// <param name="mediaFacade"> The <see cref="IMediaFacade"/> to use. </param>
        /// <param name="loggerFacade"> The <see cref="ILoggerFacade"/> to use. </param>
        public ContentShareManager(IMediaFacade mediaFacade, ILoggerFacade loggerFacade)
            : base(mediaFacade)
        {
            // The logger is lazy, so a null logger facade is accepted.
            logger = new LazyLogger<ContentShareManager>(loggerFacade);
            logger.Trace("Created");
        }

        /// <summary>
        /// Releases any resources owned by the component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Can dispose once
            //
            if (CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                logger.Trace("Disposing");
                // This flag tells Deinitialize that it is running as part of dispose, so it does
                // not warn about an already deinitialized state.
                IsDisposing = true;

                if (disposing)
                {
                    // Deinitialize the component
                    //
                    this.Deinitialize(true);
                }
            }
            catch (Exception e)
            {
                logger.Error($"An exception occurred while disposing component - {e}");
            }
            finally
            {
                logger.Trace("Disposed");
                // Dispose leaves the component uninitialized even if deinitialize threw.
                IsInitialized = false;

                base.Dispose(disposing);
            }
        }

        #endregion Constructors / Destructor

        #region IContentShareManager Interface

        #region IContentShareManager Events

        /// <summary>
        /// This event is fired to indicate the available display device set has changed.
        /// </summary>
        public event EventHandler<DisplayDeviceEventArgs> DisplayDeviceChangeEvent;

        /// <summary>
        /// This event is fired to indicate the state of a collaboration token has changed.
        /// </summary>
        public event EventHandler<CollaborationTokenEventArgs> CollaborationTokenEvent;

        public event EventHandler<CollaborationTokenRevokeCompletedEventArgs> CollaborationTokenRevokeCompletedEvent;

        /// <summary>
        /// This event is fired to indicate the state of a content share session has changed.
        /// </summary>
        public event EventHandler<ContentShareEventArgs> ContentShareEvent;

        /// <summary>
        /// This event is fired to indicate the state of audio content share session has changed.
        /// </summary>
        public event EventHandler<AudioContentShareEventArgs> AudioContentShareEvent;

        #endregion IContentShareManager Events

        #region IContentShareManager Properties

        /// <summary>
        /// True if the component has been initialized, false otherwise.
        /// </summary>
        public bool IsInitialized
        {
            get; private set;
        }

        /// <summary>
        /// Gets the current content share state.
        /// </summary>
        public ContentShareState ContentShareState
        {
            get; private set;
        }

        /// <summary>
        /// Gets the informatition about the current content share session.
        /// </summary>
        /// <value> An object describing the current content share session. </value>
        public ContentShareInfo ContentShareInfo
        {
            get; private set;
        }

        #endregion IContentShareManager Properties

        #region IContentShareManager Methods

        /// <summary>
        /// Gets the list of display devices.
        /// </summary>
        /// <returns> The result data, which can be null. </returns>
        public async Task<DisplayDeviceSet> GetDisplayDevicesAsync()
        {
            // Listing displays needs an initialized component. Starting, stopping and token calls
            // only need the component to be undisposed and to have a facade.
            AssertDisposed();
            AssertInitialized();
            AssertMediaFacade();

            DisplayDeviceSet displayDeviceList = null;

            // Facade errors and a null reply both return null and are only logged.
            try
            {
                displayDeviceList = await MediaFacade.GetDisplayDevicesAsync().ConfigureAwait(false);
                if (displayDeviceList != null)
                {
                    logger.Info($"The display device list was received successfully");
                    PrintDisplayDeviceList(displayDeviceList);
                }
                else
                {
                    logger.Error($"Failed to get display devices - No results");
                }
            }
            catch (Exception e)
            {
                logger.Error($"Failed to get display devices - {e}");
            }

            return displayDeviceList;
        }

        public async Task<ContentShareInfo> StartContentShareAsync(ContentShareSettings settings)
        {
            AssertDisposed();
            AssertMediaFacade();

            ContentShareInfo info = null;
            Exception error = null;

            try
            {
                if (settings != null)
                {
                    logger.Info($"Starting content share with settings {settings}...");
                    // The caller's settings object is copied, so the validation below can null out
                    // and rewrite fields without changing the caller's instance.
                    ContentShareSettings localSettings = new ContentShareSettings(settings);
                    // This returns false for an unknown share type and for missing or non-positive
                    // identifiers. In that case the facade is never called.
                    if (ValidateAndAdornContentShareSettings(localSettings))
                    {
                        lock (objectLocker)
                        {
                            // The pending info is stored before the facade call starts the share.
                            // The Started or Valid event can then arrive and find it, even while
                            // the call is still running.
                            pendingContentShareInfo = settings.ToContentShareInfo();
                        }
                        info = await MediaFacade.StartContentShareAsync(localSettings).ConfigureAwait(false);
                    }
                    else
                    {
                        logger.Error("Failed to start content share - Invalid content share parameters specified");
                        error = new ArgumentException("Invalid content share parameters specified");
                    }
                }
                else
                {
                    logger.Error("Failed to start content share - No content share parameters were specified");
                    error = new ArgumentException("No content share parameters were specified");
                }
            }
            catch (Exception e)
            {
                logger.Error($"Content share start failed - {e}");
                error = e;
            }

            // If an error was encountered, dispatch a failure event
            //
            if (error != null)
            {
                FireContentShareEvent(error);
            }

            return info;
        }

        /// <summary>
        /// Stops the current content share session.
        /// </summary>
        public async Task StopContentShareAsync()
        {
            AssertDisposed();
            AssertMediaFacade();

            // Stop failures are only logged. No failure event is fired and nothing is thrown.
            try
            {
                logger.Info($"Stopping content share");
                await MediaFacade.StopContentShareAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to content share - {e.Message}");
            }
        }

        /// <summary>
        /// Pauses this in-progress video content share session.
        /// </summary>
        public async Task PauseContentShareAsync()
        {
            AssertDisposed();
            AssertMediaFacade();

            Exception error = null;

            // A failed pause fires a Failed event and keeps the current state.
            try
            {
                logger.Info($"Pausing content share session...");
                await MediaFacade.PauseContentShareAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to pause content share session - {e}");
                error = e;
            }

            // If an error occurred, dispatch a failure event
            //
            if (error != null)
            {
                FireContentShareEvent(error);
            }
        }

        /// <summary>
        /// Resumes this paused video content share session.
        /// </summary>
        public async Task ResumeContentShareAsync()
        {
            AssertDisposed();
            AssertMediaFacade();

            // A failed resume is only logged, unlike pause, which also fires a Failed event.
            try
            {
                logger.Info($"Resuming content share session...");
                await MediaFacade.ResumeContentShareAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to resume content share - {e}");
            }
        }

        public async Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync()
        {
            return await AcquireCollaborationTokenAsync(new CollaborationTokenAcquisitionSettings(), CancellationToken.None);
        }

        public async Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync(CancellationToken cancellationToken)
        {
            return await AcquireCollaborationTokenAsync(new CollaborationTokenAcquisitionSettings(), cancellationToken);
        }

        public async Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync(CollaborationTokenAcquisitionSettings settings)
        {
            return await AcquireCollaborationTokenAsync(settings, CancellationToken.None);
        }

        public async Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync(CollaborationTokenAcquisitionSettings settings, CancellationToken cancellationToken)
        {
            AssertDisposed();
            AssertMediaFacade();

            // A null settings argument is replaced with default settings.
            CollaborationTokenAcquisitionSettings localSettings = settings ?? new CollaborationTokenAcquisitionSettings();

            CollaborationTokenAcquisitionResult ctar;
            try
            {
                logger.Info($"Acquiring the collaboration token...");
                ctar = await MediaFacade.AcquireCollaborationTokenAsync(localSettings, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to acquire the collaboration token - {e}");
                ctar = new CollaborationTokenAcquisitionResult(CollaborationTokenStatus.Failure, settings?.Context);
            }

            return ctar;
        }

        public async Task ReleaseCollaborationTokenAsync()
        {
            AssertDisposed();
            AssertMediaFacade();

            try
            {
                logger.Info($"Releasing the collaboration token...");
                await MediaFacade.ReleaseCollaborationTokenAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to release the collaboration token - {e}");
            }
        }

        public async Task<bool> RevokeCollaborationTokenAsync()
        {
            AssertDisposed();
            AssertMediaFacade();

            // The method returns false when the facade call throws.
            bool result = false;
            try
            {
                logger.Info($"Revoking the existing collaboration token...");
                result = await MediaFacade.RevokeCollaborationTokenAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to revoke the existing collaboration token - {e}");
            }

            return result;
        }

        /// <summary>
        /// Starts audio content sharing
        /// </summary>
        public async Task StartAudioContentShareAsync()
        {
            // The parameterless overload always turns local playback on.
            AudioContentShareSettings settings = new AudioContentShareSettings()
            {
                EnableLocalAudioPlayback = true
            };
            await StartAudioContentShareAsync(settings).ConfigureAwait(false);
        }

        /// <summary>
        /// Starts audio content sharing
        /// </summary>
        /// <param name="settings">Settings for the parameters for enabling audio playback on the local device</param>
        public async Task StartAudioContentShareAsync(AudioContentShareSettings settings)
        {
            AssertDisposed();
            AssertMediaFacade();

            // Null settings throw here, before any facade call. Facade errors after this point are
            // only logged.
            if (null == settings)
            {
                throw new ArgumentNullException(nameof(settings), "Settings argument is required!");
            }

            try
            {
                logger.Info($"Starting audio content sharing playbackEnable {settings.EnableLocalAudioPlayback}");
                await MediaFacade.StartAudioContentShareAsync(settings).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to start audio content sharing - {e.Message}");
            }
        }

        /// <summary>
        /// Stops audio content sharing
        /// </summary>
        public async Task StopAudioContentShareAsync()
        {
            AssertDisposed();
            AssertMediaFacade();

            try
            {
                logger.Info($"Stopping audio content sharing...");
                await MediaFacade.StopAudioContentShareAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to stop audio content sharing - {e.Message}");
            }
        }

        /// <summary>
        /// Starts the content share reflection.
        /// </summary>
        public async Task StartContentShareReflectionAsync()
        {
            AssertDisposed();
            AssertInitialized();
            AssertMediaFacade();

            try
            {
                logger.Info($"Starting content share reflection...");
                await MediaFacade.StartContentShareReflectionAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to start content share reflection - {e.Message}");
            }
        }

        /// <summary>
        /// Stops the active content share reflection.
        /// </summary>
        public async Task StopContentShareReflectionAsync()
        {
            AssertDisposed();
            AssertInitialized();
            AssertMediaFacade();

            try
            {
                logger.Info($"Stopping content share reflection...");
                await MediaFacade.StopContentShareReflectionAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to stop content share reflection - {e.Message}");
            }
        }

        #endregion IContentShareManager Methods

        #endregion IContentShareManager Interface

        #region IComponentManagement Interface

        /// <summary>
        /// Initializes the media content share manager.
        /// </summary>
        internal void Initialize()
        {
            AssertDisposed();
            AssertMediaFacade();

            Exception e = null;

            try
            {
                // The initialized check and the subscriptions share one lock, so two concurrent
                // calls cannot both subscribe.
                lock (objectLocker)
                {
                    if (IsInitialized)
                    {
                        logger.Warn("Already initialized");
                        return;
                    }

                    SubscribeToDeviceEvents();
                    SubscribeToMediaEvents();

                    IsInitialized = true;

                    logger.Trace("Initialized");
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to initialize with exception - {ex}");
                e = new ComponentInitializeException("Content Share Manager", "Failed to initialize the media content share manager", ex);
            }

            // If an error was encountered, deinitialize and rethrow
            //
            if (e != null)
            {
                this.Deinitialize(true);
                throw e;
            }
        }

        /// <summary>
        /// Deinitializes the media content share manager.
        /// </summary>
        internal void Deinitialize()
        {
            Deinitialize(false);
        }

        /// <summary>
        /// Deinitializes the media content share manager.
        /// </summary>
        /// <param name="shutdown">
        /// A value indicating whether the media was shut down unexpectedly.
        /// </param>
        internal void Deinitialize(bool shutdown)
        {
            // Deinitialize does nothing after disposal. Dispose calls it before the base class
            // marks the component as disposed.
            if (CheckDisposed())
            {
                return;
            }

            try
            {
                lock (objectLocker)
                {
                    if (IsInitialized)
                    {
                        logger.Trace($"Deinitializing with shutdown mode - [{shutdown}]");
                    }
                    else if (!IsDisposing)
                    {
                        logger.Warn($"Already deinitialized...");
                    }

                    // Handlers are removed even when the component is not initialized. This makes
                    // cleanup after a partial initialize work.
                    UnsubscribeFromMediaEvents();
                    UnsubscribeFromDeviceEvents();
                }
            }
            catch (Exception e)
            {
                logger.Error($"Failed to deinitialize with exception - {e}");

                // In shutdown mode, errors are only logged. A normal deinitialize throws them
                // wrapped.
                if (!shutdown)
                {
                    throw new ComponentDeinitializeException("Content Share Manager", "Failed to deinitialize the media content share manager", e);
                }
            }
            finally
            {
                // The component is always left uninitialized, even when unsubscribing failed.
                lock (objectLocker)
                {
                    IsInitialized = false;
                }
                logger.Trace("Deinitialized");
            }
        }

        #endregion IComponentManagement Interface

        #region Private Methods

        /// <summary>
        /// Subscribes to media related events.
        /// </summary>
        private void SubscribeToMediaEvents()
        {
            AssertDisposed();
            AssertMediaEventSource();

            // Any existing handlers are removed first, so calling this twice does not attach each
            // handler twice.
            UnsubscribeFromMediaEvents();

            MediaEventSource.CollaborationTokenEvent += OnCollaborationTokenEvent;
            MediaEventSource.ContentShareEvent += OnContentShareEvent;
            MediaEventSource.AudioContentShareEvent += OnAudioContentShareEvent;
            MediaEventSource.CollaborationTokenRevokeCompletedEvent += OnCollaborationTokenRevokeCompletedEvent;
        }

        /// <summary>
        /// Unsubscribes from media related events.
        /// </summary>
        private void UnsubscribeFromMediaEvents()
        {
            // Once the component is disposed, the facade's event source is not touched.
            if (IsDisposed)
            {
                return;
            }

            MediaEventSource.CollaborationTokenEvent -= OnCollaborationTokenEvent;
            MediaEventSource.ContentShareEvent -= OnContentShareEvent;
            MediaEventSource.AudioContentShareEvent -= OnAudioContentShareEvent;
            MediaEventSource.CollaborationTokenRevokeCompletedEvent -= OnCollaborationTokenRevokeCompletedEvent;
        }

        /// <summary>
        /// A function to handle collaboration token events received from the media facade.
        /// </summary>
        /// <param name="sender"> The sender of the event. </param>
        /// <param name="e"> The event arguments associated with this event. </param>
        private void OnCollaborationTokenEvent(object sender, CollaborationTokenEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }

            FireCollaborationTokenEvent(e);
        }

        /// <summary>
        /// A function to handle content share events received from the media facade.
        /// </summary>
        /// <param name="sender"> The sender of the event. </param>
        /// <param name="e"> The event arguments associated with this event. </param>
        private void OnContentShareEvent(object sender, ContentShareEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }

            ContentShareState oldState = ContentShareState.None;
            ContentShareState newState = ContentShareState.None;

            lock (objectLocker)
            {
                switch (e.EventType)
                {
                    case ContentShareEventType.SendingStarted:
                    case ContentShareEventType.SendingUpdated:
                        // Only Started and Valid events promote the pending info to the current
                        // session. The pending slot is then cleared, so a later event cannot
                        // promote stale settings.
                        ContentShareInfo = pendingContentShareInfo;
                        pendingContentShareInfo = null;
                        break;
                    case ContentShareEventType.None:
                    case ContentShareEventType.SendingStopped:
                    case ContentShareEventType.SendingResumed:
                    case ContentShareEventType.SendingPaused:
                    case ContentShareEventType.ReceivingStarted:
                    case ContentShareEventType.ReceivingStopped:
                    case ContentShareEventType.SendingHijacked:
                    case ContentShareEventType.SendingFailed:
                        // Every other event type clears the current session info. Subscribers to
                        // these events always receive null ContentShareInfo.
                        ContentShareInfo = null;
                        break;
                }

                // The old state is read inside the same lock that writes the new state, so each
                // event reports a matching before and after pair.
                oldState = ContentShareState;
                // The facade must always supply a new state. If it does not, this throws out of
                // the event handler instead of guessing a state.
                if (!e.NewState.HasValue)
                {
                    throw new MediaClientException("Content share event did not specify a new content share state");
                }
                newState = e.NewState.Value;
                ContentShareState = e.NewState.Value;
            }

            // The args are built outside the lock. The session info and participant are deep
            // copies, so subscribers cannot change the manager's state through them.
            ContentShareEventArgs args = new ContentShareEventArgs()
            {
                EventType = e.EventType,
                NewState = newState,
                OldState = oldState,
                ContentShareInfo = this.ContentShareInfo?.DeepCopy(),
                Participant = e.Participant?.DeepCopy()
            };

            // Subscribers receive this manager as the sender, not the facade's event source.
            FireContentShareEvent(args);
        }

        private void OnAudioContentShareEvent(object sender, AudioContentShareEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }

            FireAudioContentShareEvent(e);
        }

        /// <summary>
        /// A function to handle collaboration token revoke completed events received from the
        /// media facade.
        /// </summary>
        /// <param name="sender"> The sender of the event. </param>
        /// <param name="e"> The event arguments associated with this event. </param>
        private void OnCollaborationTokenRevokeCompletedEvent(object sender, CollaborationTokenRevokeCompletedEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }

            FireCollaborationTokenRevokeCompletedEvent(e);
        }

        /// <summary>
        /// Subscribe to device related events.
        /// </summary>
        private void SubscribeToDeviceEvents()
        {
            // Removing first keeps a repeated subscribe from adding a second display handler.
            UnsubscribeFromDeviceEvents();

            DeviceEventSource.DisplayDeviceEvent += OnDisplayDeviceChangeEvent;
        }

        /// <summary>
        /// Unsubscribe from device related events.
        /// </summary>
        private void UnsubscribeFromDeviceEvents()
        {
            // Unsubscribing is skipped when there is no facade or no device event source, so
            // deinitialize can run without one.
            if (null == DeviceEventSource)
                return;

            DeviceEventSource.DisplayDeviceEvent -= OnDisplayDeviceChangeEvent;
        }

        /// <summary>
        /// A function to handle display device change events received from the media facade.
        /// </summary>
        /// <param name="sender"> The sender of the event. </param>
        /// <param name="args"> The event arguments associated with this event. </param>
        private void OnDisplayDeviceChangeEvent(object sender, DisplayDeviceEventArgs args)
        {
            // A null args value skips the notification, but the restart check below still runs.
            if (args != null)
            {
                // Dispatch an event
                //
                FireDisplayDeviceChangeEvent(args);
            }

            // Check whether we should pay attention to display settings change events for content share.
            if (!Settings.Default.IgnoreDisplaySettingsChangeForContentShare)
            {
                // Check whether there's a content share restart to encounter.
                if (this.ContentShareState == ContentShareState.Sending ||
                    this.ContentShareState == ContentShareState.SendingPaused)
                { 
                    RunRestartCheck();
                }
            }
        }

        /// <summary>
        /// Asserts that the component is initialized.
        /// </summary>
        private void AssertInitialized()
        {
            // This throws ObjectDisposedException even though the component is only uninitialized,
            // so callers catching that type handle both cases.
            lock (objectLocker)
            {
                if (!IsInitialized)
                {
                    throw new ObjectDisposedException("The media content share manager manager is not initialized");
                }
            }
        }

        /// <summary>
        /// Asserts that the media event source is not disposed.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Throws exception if the media event source is disposed.
        /// </exception>
        private void AssertMediaEventSource()
        {
            lock (objectLocker)
            {
                // Subscribing to a closed event source throws here instead of attaching handlers
                // that would never be called.
                if (MediaEventSource.IsClosed)
                {
                    throw new InvalidOperationException("Media event source is disposed");
                }
            }
        }

        /// <summary>
        /// Ouputs display device list data to the log.
        /// </summary>
        private void PrintDisplayDeviceList(DisplayDeviceSet deviceData)
        {
            // Serializing the device set only happens when trace logging is on, so this costs
            // nothing otherwise.
            if (null == deviceData || !logger.IsTraceEnabled())
            {
                return;
            }

            // Logging failures are caught, so printing the list never breaks the call that asked
            // for the displays.
            try
            {
                string deviceDataString = JsonConvert.SerializeObject(deviceData, Newtonsoft.Json.Formatting.Indented);
                logger.Trace($"Display Device List: {deviceDataString}");
            }
            catch (JsonException je)
            {
                logger.Error($"Failed to print display device list");
                logger.Error($"Serialization Exception: [{je}]");
            }
            catch (Exception e)
            {
                logger.Error($"Failed to print display device list - {e}");
            }
        }

        /// <summary>
        /// Validates and adorns the specified content share settings.
        /// </summary>
        /// <param name="contentShareSettings"> The content share settings to validate and adorn. </param>
        /// <returns> True if the settings are valid, false if they are not. </returns>
        private bool ValidateAndAdornContentShareSettings(ContentShareSettings contentShareSettings)
        {
            if (contentShareSettings == null)
            {
                return false;
            }

            // When audio sharing is off, the audio settings are dropped so they are never passed
            // to the facade.
            if (!contentShareSettings.EnableAudioSharing)
            {
                contentShareSettings.AudioShareSettings = null;
            }

            switch (contentShareSettings.ShareType)
            {
                case ContentShareType.Desktop:
                    return ValidateDesktopContentShareSettings(contentShareSettings);
                case ContentShareType.Application:
                    return ValidateApplicationContentShareSettings(contentShareSettings);
                case ContentShareType.Window:
                    return ValidateWindowContentShareSettings(contentShareSettings);
                case ContentShareType.Device:
                    return ValidateDeviceContentShareSettings(contentShareSettings);
                case ContentShareType.None:
                    return ValidateNoneContentShareSettings(contentShareSettings);
            }

            return false;
        }

        /// <summary>
        /// Validates and adorns the specified desktop content share settings.
        /// </summary>
        /// <param name="contentShareSettings"> The content share settings to validate and adorn. </param>
        /// <returns> True if the settings are valid, false if they are not. </returns>
        private bool ValidateDesktopContentShareSettings(ContentShareSettings contentShareSettings)
        {
            if (contentShareSettings == null)
            {
                return false;
            }

            if (contentShareSettings.ShareType != ContentShareType.Desktop)
            {
                logger.Error($"Failed to verify desktop content share settings - Unexpected content share type [{contentShareSettings.ShareType}] was specified");
                return false;
            }

            // After validation the share type is set again, and the fields of other share types
            // are cleared. Only the fields for the chosen type reach the facade.
            contentShareSettings.ShareType = ContentShareType.Desktop;
            contentShareSettings.AppSharing = null;
            contentShareSettings.WinSharing = null;

            SetSharingBorderText(contentShareSettings);

            return true;
        }

        /// <summary>
        /// Validates and adorns the specified application content share settings.
        /// </summary>
        /// <param name="contentShareSettings"> The content share settings to validate and adorn. </param>
        /// <returns> True if the settings are valid, false if they are not. </returns>
        private bool ValidateApplicationContentShareSettings(ContentShareSettings contentShareSettings)
        {
            if (contentShareSettings == null)
            {
                return false;
            }

            if (contentShareSettings.ShareType != ContentShareType.Application)
            {
                logger.Error($"Failed to verify application content share settings - Unexpected content share type [{contentShareSettings.ShareType}] was specified");
                return false;
            }

            if (contentShareSettings.AppSharing == null)
            {
                logger.Error("Failed to verify application content share settings - No Parameters");
                return false;
            }

            // Process IDs of zero or less are rejected here, before any process lookup. Only
            // positive IDs reach the lookup below.
            if (contentShareSettings.AppSharing.AppId <= 0)
            {
                logger.Error("Failed to verify application content share settings - An invalid process ID was specified");
                return false;
            }

            int localAppId = contentShareSettings.AppSharing.AppId;
            Process process = null;

            try
            {
                // Ensure the process id provided is valid
                //
                process = Process.GetProcessById(contentShareSettings.AppSharing.AppId);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to verify application content share parameters - Unable to access process with process ID [{localAppId}] - {e}");
                return false;
            }

            // The application's monitor is looked up only when the caller did not name one. A
            // process with no main window leaves the monitor name unset, and the check below then
            // rejects the share.
            if (!contentShareSettings.IsMonitorDeviceSpecified())
            {
                if (process.MainWindowHandle != IntPtr.Zero)
                {
                    // The monitor is found from the process's windows, so the share follows the
                    // display the application is on.
                    MonitorInfo monitorInfo = MonitorUtilities.GetMonitorFromWindow(process.MainWindowHandle);
                    contentShareSettings.MonitorDeviceName = monitorInfo.DeviceName;
                }
                else
                {
                    logger.Warn($"Application being shared with process ID [{contentShareSettings.AppSharing?.AppId}] does not have a main window");
                }
            }

            // An application share needs a target monitor, whether the caller supplied it or it
            // was resolved above.
            if (string.IsNullOrEmpty(contentShareSettings.MonitorDeviceName))
            {
                logger.Error("Failed to verify application content share settings - Unable to get target monitor");
                return false;
            }

            contentShareSettings.ShareType = ContentShareType.Application;
            // App sharing settings are kept for an application share, and window settings are
            // cleared.
            contentShareSettings.WinSharing = null;

            SetSharingBorderText(contentShareSettings);

            return true;
        }

        /// <summary>
        /// Validates and adorns the specified window content share settings.
        /// </summary>
        /// <param name="contentShareSettings"> The content share settings to validate and adorn. </param>
        /// <returns> True if the settings are valid, false if they are not. </returns>
        private bool ValidateWindowContentShareSettings(ContentShareSettings contentShareSettings)
        {
            if (contentShareSettings == null)
            {
                return false;
            }

            if (contentShareSettings.ShareType != ContentShareType.Window)
            {
                logger.Error($"Failed to verify window content share parameters - Unexpected content share type [{contentShareSettings.ShareType}] was specified");
                return false;
            }

            if (contentShareSettings.WinSharing == null)
            {
                logger.Error($"Failed to verify window content share parameters - No Parameters");
                return false;
            }

            // Window handles of zero or less are rejected. Only positive handle values go on to
            // the facade.
            if (contentShareSettings.WinSharing.WindowHandle <= 0)
            {
                logger.Error($"Failed to verify window content share parameters - An invalid window handle was specified");
                return false;
            }

            contentShareSettings.ShareType = ContentShareType.Window;

            SetSharingBorderText(contentShareSettings);

            return true;
        }

        /// <summary>
        /// Validates and adorns the specified device content share settings.
        /// </summary>
        /// <param name="contentShareSettings"> The content share settings to validate and adorn. </param>
        /// <returns> True if the settings are valid, false if they are not. </returns>
        private bool ValidateDeviceContentShareSettings(ContentShareSettings contentShareSettings)
        {
            if (contentShareSettings == null)
            {
                return false;
            }

            if (contentShareSettings.ShareType != ContentShareType.Device)
            {
                logger.Error($"Failed to verify device content share parameters - Unexpected content share type [{contentShareSettings.ShareType}] was specified");
                return false;
            }

            if (contentShareSettings.DeviceSharing == null)
            {
                logger.Error($"Failed to verify device content share parameters - No Parameters");
                return false;
            }

            // A device share needs a non-empty device ID.
            if (string.IsNullOrEmpty(contentShareSettings.DeviceSharing.DeviceId))
            {
                logger.Error($"Failed to verify device content share parameters - An invalid device id was specified");
                return false;
            }

            contentShareSettings.ShareType = ContentShareType.Device;
            contentShareSettings.AppSharing = null;
            contentShareSettings.WinSharing = null;

            SetSharingBorderText(contentShareSettings);

            return true;
        }

        /// <summary>
        /// Validates and adorns the specified none content share settings.
        /// </summary>
        /// <param name="contentShareSettings"> The content share settings to validate and adorn. </param>
        /// <returns> True if the settings are valid, false if they are not. </returns>
        private bool ValidateNoneContentShareSettings(ContentShareSettings contentShareSettings)
        {
            if (contentShareSettings == null)
            {
                return false;
            }

            // No further processing is necessary...
            //
            return contentShareSettings.ShareType == ContentShareType.None;
        }

        /// <summary>
        /// Sets the sharing border texts for the specified content share settings.
        /// </summary>
        /// <param name="contentShareSettings"> The content share settings to adorn. </param>
        private static void SetSharingBorderText(ContentShareSettings contentShareSettings)
        {
            if (contentShareSettings == null)
            {
                return;
            }

            // Create a new sharing border settings object if it isn't set.
            switch (contentShareSettings.ShareType)
            {
                case ContentShareType.Desktop:
                    SetDesktopSharingBorderText(contentShareSettings);
                    break;
                case ContentShareType.Application:
                    SetApplicationSharingBorderText(contentShareSettings);
                    break;
                case ContentShareType.Window:
                    SetWindowSharingBorderText(contentShareSettings);
                    break;
            }

            // The stop texts are filled in whenever border settings exist, including border
            // settings supplied by the caller for a device share.
            if (contentShareSettings.SharingBorderSettings != null)
            {
                contentShareSettings.SharingBorderSettings.SharingBorderStopText = contentShareSettings.SharingBorderSettings.GetStopSharingText();
                contentShareSettings.SharingBorderSettings.SharingBorderStopRdcText = contentShareSettings.SharingBorderSettings.GetStopRdcSharingText();
            }
        }

        private static void SetDesktopSharingBorderText(ContentShareSettings contentShareSettings)
        {
            if (contentShareSettings == null)
            {
                return;
            }

            // Border settings are created when missing, so the title can always be written for a
            // desktop share.
            if (contentShareSettings.SharingBorderSettings == null)
            {
                contentShareSettings.SharingBorderSettings = new SharingBorderSettings();
            }
            contentShareSettings.SharingBorderSettings.SharingBorderTitleText = contentShareSettings.SharingBorderSettings.GetDesktopSharingTitleText("");
        }

        private static void SetApplicationSharingBorderText(ContentShareSettings contentShareSettings)
        {
            if (contentShareSettings == null)
            {
                return;
            }

            if (contentShareSettings.SharingBorderSettings == null)
            {
                contentShareSettings.SharingBorderSettings = new SharingBorderSettings();
            }

            // The title is set only when app sharing settings exist. A null application name falls
            // back to a placeholder title.
            if (contentShareSettings.AppSharing != null)
            {
                string appName = contentShareSettings.AppSharing?.ApplicationName ?? "**Application Name**";
                contentShareSettings.SharingBorderSettings.SharingBorderTitleText = contentShareSettings.SharingBorderSettings.GetAppSharingTitleText(appName);
            }
        }

        private static void SetWindowSharingBorderText(ContentShareSettings contentShareSettings)
        {
            if (contentShareSettings == null)
            {
                return;
            }

            if (contentShareSettings.SharingBorderSettings == null)
            {
                contentShareSettings.SharingBorderSettings = new SharingBorderSettings();
            }

            // The title is set only when window settings exist. A null window title falls back to
            // a placeholder.
            if (contentShareSettings.WinSharing != null)
            {
                string winTitle = contentShareSettings.WinSharing?.WindowTitle ?? "**Window Title**";
                contentShareSettings.SharingBorderSettings.SharingBorderTitleText = contentShareSettings.SharingBorderSettings.GetWinSharingTitleText(winTitle);
            }
        }

        /// <summary>
        /// Determines whether the share session needs to be restarted.
        /// </summary>
        private void RunRestartCheck()
        {
            if (null == RestartStrategy)
            {
                return;
            }

            // The check runs on the thread pool, so the display event handler returns at once, and
            // the restart or stop finishes later. Nothing awaits this task, so any exception it
            // raises is not seen by the caller.
            Task.Run(
                async () =>
                {
                    // The current session is turned back into settings so the restart strategy can
                    // compare it with the new display layout.
                    ContentShareSettings currentContentShareSettings = ContentShareInfo.ToContentShareSettings();
                    ContentShareSettings restartContentShareSettings = await RestartStrategy.RunRestartCheckAsync(currentContentShareSettings).ConfigureAwait(false);

                    // A non-null result from the strategy means it found settings that still fit
                    // the new display layout. Those settings are used to restart the share.
                    if (null != restartContentShareSettings)
                    {
                        await RestartContentShareAsync(restartContentShareSettings).ConfigureAwait(false);
                    }
                    else if (currentContentShareSettings != null && currentContentShareSettings.ShareType == ContentShareType.Device)
                    {
                        logger.Info($"Restarting device content share after desktop configuration changed");
                        await RestartContentShareAsync(currentContentShareSettings).ConfigureAwait(false);
                    }
                    else
                    {
                        // Any other share whose strategy gives no result is stopped, because its
                        // target may no longer exist after the display change.
                        logger.Info($"Stopping content share because desktop configuration changed");
                        await StopContentShareAsync().ConfigureAwait(false);
                    }
                });
        }

        /// <summary>
        /// Restarts the active content share session with the existing settings.
        /// </summary>
        private async Task RestartContentShareAsync(ContentShareSettings settings)
        {
            logger.Info($"Restarting content share because of display configuration changed");
            // A restart goes through the public start path. The settings are checked and adorned
            // again, and a new pending session info is recorded before the facade is called.
            await StartContentShareAsync(settings).ConfigureAwait(false);
        }

        #region Fire Event Helpers

        /// <summary>
        /// This function fires a display device change event.
        /// </summary>
        /// <param name="args"> The event arguments associated with this event. </param>
        private void FireDisplayDeviceChangeEvent(DisplayDeviceEventArgs args)
        {
            // Handler exceptions are passed to the callback and logged, so one failing subscriber
            // does not reach the facade's event thread.
            EventDispatcher.Dispatch(
                sender: this,
                handler: DisplayDeviceChangeEvent,
                args: args,
                raiseAsync: true,
                errorHandler: (ex) =>
                    {
                        logger.Error($"An exception occurred while executing an event handler for [{nameof(DisplayDeviceChangeEvent)}] - {ex}");
                    });
        }

        /// <summary>
        /// This function fires a collaboration token event.
        /// </summary>
        /// <param name="args"> The event arguments associated with this event. </param>
        private void FireCollaborationTokenEvent(CollaborationTokenEventArgs args)
        {
            EventDispatcher.Dispatch(
                sender: this,
                handler: CollaborationTokenEvent,
                args: args,
                raiseAsync: true,
                errorHandler: (ex) =>
                    {
                        logger.Error($"An exception occurred while executing an event handler for [{nameof(CollaborationTokenEvent)}] - {ex}");
                    });
        }

        /// <summary>
        /// This function fires a content share event in response to an error being encountered.
        /// </summary>
        /// <param name="ex"> The exception associated with this error. </param>
        private void FireContentShareEvent(Exception ex)
        {
            // A failure event keeps the state unchanged, so OldState and NewState both hold the
            // current state. No session info is attached.
            ContentShareEventArgs args = new ContentShareEventArgs()
            {
                EventType = ContentShareEventType.SendingFailed,
                OldState = ContentShareState,
                NewState = ContentShareState,
                Error = ex
            };

            FireContentShareEvent(args);
        }

        /// <summary>
        /// This function fires a content share event.
        /// </summary>
        /// <param name="args"> The event arguments associated with this event. </param>
        private void FireContentShareEvent(ContentShareEventArgs args)
        {
            EventDispatcher.Dispatch(
                sender: this,
                handler: ContentShareEvent,
                args: args,
                raiseAsync: true,
                errorHandler: (ex) =>
                    {
                        logger.Error($"An exception occurred while executing an event handler for [{nameof(ContentShareEvent)}] - {ex}");
                    });
        }

        private void FireCollaborationTokenRevokeCompletedEvent(CollaborationTokenRevokeCompletedEventArgs args)
        {
            EventDispatcher.Dispatch(
                sender: this,
                handler: CollaborationTokenRevokeCompletedEvent,
                args: args,
                raiseAsync: true,
                errorHandler: (ex) =>
                {
                    logger.Error($"An exception occurred while executing an event handler for [{nameof(CollaborationTokenRevokeCompletedEvent)}] - {ex}");
                });
        }

        private void FireAudioContentShareEvent(AudioContentShareEventArgs args)
        {
            EventDispatcher.Dispatch(
                sender: this,
                handler: AudioContentShareEvent,
                args: args,
                raiseAsync: true,
                errorHandler: (ex)
                    =>
                    {
                        logger.Error($"An exception occurred while executing an event handler for [{nameof(AudioContentShareEvent)}] - {ex}");
                    });
        }

        #endregion Fire Event Helpers

        #endregion Private Methods
    }
}
