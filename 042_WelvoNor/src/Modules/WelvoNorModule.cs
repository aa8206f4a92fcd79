/*
 * Exposes a media client library to React Native JavaScript as a bridge module. [ReactMethod]
 * calls from JS are validated, forwarded to the single IMediaClient held in mediaClient, and
 * answered through IPromise resolve or reject, while library events are turned into WelvoNorEvent
 * dispatches back to JS. Init runs setup in a fixed order: parse and adorn settings from JSON,
 * create the client and subscribe to its events, then request initialization, whose outcome
 * arrives later through the Initialized event. Connect and Disconnect manage the mediaSession
 * field the same way, with their results reported by session events. Teardown in
 * DestroyMediaClient clears the session, removes every handler and disposes the client; it is
 * reached from deinitialization, failure events and host lifecycle callbacks.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Reflection;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.Logging;
using SeldaNix.MediaClient;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.WPF.Controls;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using WelvoNor.Interfaces;
using WelvoNor.Utilities;

namespace WelvoNor.Modules
{
    /// <summary>
    /// The module is registered with the bridge under the Name "WelvoNor", and it receives host
    /// lifecycle callbacks once Initialize has registered it as a listener. Most promise-based
    /// methods share one shape: errorCode starts empty and error starts null, the try block
    /// resolves on success, catch blocks record a code and the exception, and finally rejects when
    /// error is set, putting E_UNKNOWN in place of a blank code.
    /// </summary>
    [Logger(Name = "ReactMediaModule")]
    public sealed class WelvoNorModule : ReactContextNativeModuleBase, ILifecycleEventListener, IWelvoNorModule, IDisposable
    {
        #region Constants

        public const string LocalVideoKey = "LOCAL";
        public const string RemoteVideoKey = "REMOTE";
        public const string ContentVideoKey = "PRESENTATION";
        /// <summary>
        /// These error codes are passed as the first argument of promise.Reject, so JavaScript can
        /// branch on the code string. E_UNKNOWN is the fallback that finally blocks use when a
        /// failure recorded no more specific code.
        /// </summary>
        public const string ErrorUnknown = "E_UNKNOWN";
        public const string ErrorException = "E_EXCEPTION";
        public const string ErrorNullData = "E_NULL_DATA";
        public const string ErrorNoData = "E_NO_DATA";
        public const string ErrorNullArgument = "E_NULL_ARGUMENT";
        public const string ErrorInvalidArgument = "E_INVALID_ARGUMENT";
        public const string ErrorSerializationError = "E_SERIALIZATION_ERROR";
        public const string ErrorInvalidOperation = "E_INVALID_OPERATION";
        public const string ErrorOperationFailed = "E_OPERATION_FAILED";

        #endregion

        #region Member Variables

        /// <summary>
        /// Optional logging facade handed to MediaClientFactory.CreateAsync when the client is
        /// created. It is null when one of the shorter constructors was used.
        /// </summary>
        private readonly ILoggerFacade loggerFacade;
        /// <summary>
        /// Optional host configuration that supplies the fallback log path, log prefix and crash
        /// handling values. When it is null, AdornMediaClientSettings returns early and the
        /// settings parsed from JSON are used unchanged.
        /// </summary>
        private readonly WelvoNor.DTOs.MediaLibraryConfiguration mediaLibraryConfiguration;
        private readonly ILogger logger;
        /// <summary>
        /// Every constructor call overwrites this static reference, so GetInstance returns the most
        /// recently constructed module, or null before any construction.
        /// </summary>
        private static WelvoNorModule singleton;
        /// <summary>
        /// Null means no client exists. It is set by CreateMediaClientAsync and cleared only by
        /// DestroyMediaClient. Many ReactMethods dereference it without a null check, so calling
        /// them with no client throws a NullReferenceException inside their try block, and their
        /// catch turns it into a promise rejection.
        /// </summary>
        private IMediaClient mediaClient;
        /// <summary>
        /// Holds the result of the last ConnectAsync call. DestroyMediaClient runs
        /// DestroyMediaSession before it clears the client, so a non-null session implies a
        /// non-null client. Disconnect and StartPresentation test this field to decide whether a
        /// session exists.
        /// </summary>
        private IMediaSession mediaSession;
        /// <summary>
        /// Created on host resume and disposed on suspend, destroy and Dispose, so it is null in
        /// between. ShowDevSupportWindow tolerates the null through a null-conditional call.
        /// </summary>
        private IDevSupportManager devSupportManager;

        #endregion

        #region Constructor

        /// <summary>
        /// The convenience constructors forward to the three-argument constructor, passing null for
        /// whichever dependency is left out.
        /// </summary>
        public WelvoNorModule(ReactContext context) 
            : this (context, null, null)
        {
        }

        public WelvoNorModule(ReactContext context, ILoggerFacade loggerFacade) 
            : this (context, null, loggerFacade)
        {
        }

        public WelvoNorModule(ReactContext context, WelvoNor.DTOs.MediaLibraryConfiguration mediaLibraryConfiguration)
            : this (context, mediaLibraryConfiguration, null)
        {
        }

        /// <summary>
        /// Create an instance of WelvoNorModule
        /// </summary>
        /// <param name="context">The React context</param>
        /// <param name="mediaLibraryConfiguration">The media library configuration</param>
        /// <param name="loggerFacade">An optional logging facade</param>
        public WelvoNorModule(ReactContext context, WelvoNor.DTOs.MediaLibraryConfiguration mediaLibraryConfiguration, ILoggerFacade loggerFacade) : base(context)
        {
            // Initialize the singleton instance of this module
            // For accessing the singleton instance from native code
            singleton = this;

            // Store the logger facade - We could pass these in the constructor or global static as well
            this.loggerFacade = loggerFacade;
            this.mediaLibraryConfiguration = mediaLibraryConfiguration;

            // Create lazy logger for media module
            logger = new LazyLogger<WelvoNorModule>();
        }

        /// <summary>
        /// Returns whatever the last constructor stored. There is no lazy creation, so callers must
        /// handle a null result before any module has been built.
        /// </summary>
        public static WelvoNorModule GetInstance()
        {
            return singleton;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Track whether Dispose has been called.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Releases the resources used by the object.
        /// </summary>
        /// <param name="disposing">A value indicating whether the dispose call was made from a Dispose method rather than a finalizer.</param>
        /// <remarks>
        /// Called by both the Dispose method and the finalizer. If disposing is true, the method has been called by the
        /// Dispose method and it is safe to dispose managed resources.
        /// </remarks>
        private void Dispose(bool disposing)
        {
            // Return immediately if disposing has already been executed
            if (this.disposed)
            {
                // A repeated call does nothing, for example Dispose called twice.
                return;
            }

            // Perform cleanup operations depending on disposing state
            try
            {
                // Only the Dispose path touches devSupportManager; on the finalizer path, managed
                // objects are left alone. The media client is not disposed here, because
                // DestroyMediaClient owns that.
                if (disposing)
                {
                    // Dispose any disposable members
                    (devSupportManager as IDisposable)?.Dispose();
                }
            }
            finally
            {
                // Mark the object as disposed
                this.disposed = true;
            }
        }

        /// <summary>
        /// Finalizer for `WelvoNorModule`.
        /// </summary>
        ~WelvoNorModule()
        {
            // The false value indicates that the call to the Dispose method
            // was made from the finalizer.
            this.Dispose(false);
        }

        /// <summary>
        /// Disposes the `WelvoNorModule`.
        /// </summary>
        public void Dispose()
        {
            // The true value indicates that the call to the Dispose method
            // was happening from the Dispose method.
            this.Dispose(true);

            // Take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Gets the name of the Media Module
        /// </summary>
        public override string Name => "WelvoNor";

        #region ILifecycleEventListener Overrides

        /// <summary>
        /// Called when host is initialized.
        /// </summary>
        public override void Initialize()
        {
            // This registration is what makes OnResume, OnSuspend and OnDestroy fire. Without it
            // the dev support manager is never created and OnDestroy never tears down the client.
            Context.AddLifecycleEventListener(this);
        }

        /// <summary>
        /// Dispose react instance.
        /// </summary>
        #pragma warning disable 0618
        [Obsolete("Deprecated in favor of OnReactInstanceDisposeAsync")]
        public override void OnReactInstanceDispose()
        {
            // Note: We should not call OnReactInstanceDispose method from the sync. context. Otherwise, Grid will always return null in VideoControl static GridMap property
            DestroyMediaClient();
        }

        /// <summary>
        /// Called when host is destroyed.
        /// </summary>
        public void OnDestroy()
        {
            // The dev support manager is released before the client is torn down. Both calls
            // return quietly when their object is already gone, since each one null-checks or
            // null-propagates first.
            DisposeDevSupportManager();
            DestroyMediaClient();
        }

        /// <summary>
        /// Called when host resumes.
        /// </summary>
        public void OnResume()
        {
            // Each resume replaces the manager, because CreateDevSupportManager disposes any
            // previous one before creating a new disabled manager.
            CreateDevSupportManager(Context);
        }

        /// <summary>
        /// Called when host suspends.
        /// </summary>
        public void OnSuspend()
        {
            // Suspension leaves the media client and any session running; only the dev support
            // manager is released.
            DisposeDevSupportManager();
        }
        #pragma warning restore 0618
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the media controller creation state
        /// </summary>
        public bool IsMediaControllerCreated => mediaClient != null;

        /// <summary>
        /// Gets the media controller initialization state
        /// </summary>
        public bool IsMediaControllerInitialized => mediaClient?.State == MediaClientState.Initialized;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the ReactNative MediaController Proxy
        /// </summary>
        public IMediaClientProxy GetMediaControllerProxy()
        {
            // Returns null when no client exists, because of the null-conditional call.
            return mediaClient?.GetMediaClientProxy();
        }

        /// <summary>
        /// Initializes the React Native Media Component
        /// </summary>
        /// <param name="jsonSettings">Media controller initialization settings</param>
        [ReactMethod]
        public async void Init(JObject jsonSettings)
        {
            // A second Init while a client exists is ignored without any event, so JS receives
            // neither Initialized nor InitializationFailed for the repeated call. The client has
            // to be destroyed first, through Deinit or a failure event, before Init can run again.
            if (mediaClient != null)
            {
                logger.Warn("The media client library is already initialized...");
                return;
            }

            // This runs before settings are parsed, so the window can appear even when
            // initialization then fails. The window only shows if OnResume has already created the
            // dev support manager.
            ShowDevSupportWindow(jsonSettings);

            // Parse the media client settings
            var mediaClientSettings = GetMediaClientSettings(jsonSettings);
            // GetMediaClientSettings returns null when parsing fails or when any exception occurs
            // while adorning or logging the settings. Nothing has been created yet, so dispatching
            // the failure event is all the cleanup needed.
            if (mediaClientSettings == null)
            {
                logger.Error("Failed to initialize media client library - Invalid media client settings were specified...");
                var errorEv = new WelvoNorEvent(SeldaNixEventType.InitializationFailed);
                errorEv.Dispatch(Context, "Invalid media client settings were specified");
                return;
            }

            // Parse the initialization settings
            var mediaClientInitializationSettings = GetMediaClientInitializationSettings(jsonSettings);
            if (mediaClientInitializationSettings == null)
            {
                logger.Error("Failed to initialize media client library - Invalid initialization settings were specified...");
                var errorEv = new WelvoNorEvent(SeldaNixEventType.InitializationFailed);
                errorEv.Dispatch(Context, "Invalid initialization settings were specified");
                return;
            }

            // Step 1: Create and Subscribe to events
            // Note: This will connect unassigned native view, video control surface
            if (!await CreateMediaClientAsync(mediaClientSettings).ConfigureAwait(false))
                return;

            // Step 2: Initialize and Subscribe to events
            // Note: This will connect assigned native view, window handle and action queue
            if (!await InitializeMediaClientAsync(mediaClientInitializationSettings).ConfigureAwait(false))
                return;
        }

        /// <summary>
        /// Deinitialized the React Native Media Component
        /// </summary>
        [ReactMethod]
        public async void Deinit()
        {
            // With a client present, only the request is made here. The Deinitialized event
            // reaches JS later from OnMediaClientDeinitializedEvent, which also destroys the
            // client.
            if (mediaClient != null)
            {
                logger.Info("Deinitializing media client...");
                await mediaClient.DeinitializeAsync().ConfigureAwait(false);
                logger.Info("Deinitialize media client requested successfully - Awaiting response...");
            }
            else
            {
                // Note: Trigger destroy event anyways just in case Deinit is called prior to MEDIA_CLIENT_CREATED event.
                DestroyMediaClient();

                // DestroyMediaClient just above returns at once because mediaClient is already
                // null. The empty-object payload matches what OnMediaClientDeinitializedEvent
                // sends for the same event type.
                var ev = new WelvoNorEvent(SeldaNixEventType.Deinitialized);
                ev.Dispatch(Context, new object());
            }
        }

        /// <summary>
        /// Get the media client capabilities
        /// </summary>
        /// <param name="promise">A promise to be resolved/rejected with a MediaClientCapabilities object.</param>
        [ReactMethod]
        public void GetMediaClientCapabilities(IPromise promise)
        {
            // Because this method is not async, the ArgumentNullException goes straight back to
            // the bridge caller rather than through a promise.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Reading the property throws a NullReferenceException when no client exists, and
                // the catch turns that into a rejection.
                var mediaClientCapabilities = mediaClient.MediaClientCapabilities;
                // JObject.FromObject builds the JSON with Json.NET's default serializer, so JS
                // sees the capabilities object's public properties as keys.
                promise.Resolve(JObject.FromObject(mediaClientCapabilities));
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get media client capabilities - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Get the maximum video quality index
        /// </summary>
        /// <param name="promise">A promise to be resolved/rejected with the maximum video quality index</param>
        [ReactMethod]
        public async void GetMaxVideoQualityIndex(IPromise promise)
        {
            // This method is async void, so this exception is not returned to the caller as a
            // task. Like any exception leaving an async void method, it is raised on the
            // SynchronizationContext that was current when the method started, or on the thread
            // pool if there was none. The same holds for every async void ReactMethod here.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // With ConfigureAwait(false), the continuation, including promise.Resolve, may run
                // on a thread-pool thread instead of the context that started the call. The same
                // applies wherever this class awaits with ConfigureAwait(false).
                var maxVideoQualityIndex = await mediaClient.GetMaxVideoQualityIndexAsync()
                    .ConfigureAwait(false);
                // The enum is cast to its integer value, so JS receives a number, not the member
                // name.
                promise.Resolve((int) maxVideoQualityIndex);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get maximum video quality index - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Get the media constraints
        /// </summary>
        /// <param name="promise">A promise to be resolved/rejected with a media constraints object</param>
        [ReactMethod]
        public async void GetMediaConstraints(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                var mediaConstraints = await mediaClient.GetMediaConstraintsAsync()
                    .ConfigureAwait(false);
                // Resolves with a JSON object made from the constraints' public properties, not a
                // string.
                promise.Resolve(JObject.FromObject(mediaConstraints));
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get media constraints - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Set media configuration
        /// </summary>
        /// <param name="settings">The media config settings</param>
        /// <param name="promise">Resolves with a boolean flag indicating success or not</param>
        [ReactMethod]
        public async void SetMediaConfiguration(MediaConfigSettings settings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // errorCode and error carry a failure from the try and catch blocks into finally,
            // which is the only place this method rejects. The success path never sets error, so
            // finally does nothing after Resolve.
            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                if (settings == null)
                {
                    // The code is set before the throw so that it survives the catch, which only
                    // fills in E_EXCEPTION when the code is still blank. A null settings argument
                    // is therefore rejected with E_NULL_ARGUMENT.
                    errorCode = ErrorNullArgument;
                    throw new ArgumentNullException(nameof(settings), "The media configuration settings argument is required!");
                }

                var result = await mediaClient.SetMediaConfigurationAsync(settings)
                    .ConfigureAwait(false);

                // Resolves with whatever SetMediaConfigurationAsync returned.
                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set media configuration - {ex}");
                if (string.IsNullOrWhiteSpace(errorCode))
                {
                    errorCode = ErrorException;
                }

                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrWhiteSpace(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to set media configuration", error);
                }
            }
        }

        /// <summary>
        /// Reset media configuration
        /// </summary>
        /// <param name="promise">A promise.</param>
        [ReactMethod]
        public async void ResetMediaConfiguration(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                await mediaClient.ResetMediaConfigurationAsync()
                    .ConfigureAwait(false);
                // Resolves with null once the reset finishes, so JS receives completion only and
                // no value.
                promise.Resolve(null);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to reset media configuration - {ex}");
                promise.Reject(ErrorException, "Failed to reset media configuration", ex);
            }
        }

        /// <summary>
        /// Shows the local video (until local video is muted)
        /// </summary>
        [ReactMethod]
        public async void ShowLocalVideo() 
        {
            // These fire-and-forget methods take no promise, so every outcome shows up only in the
            // log. A missing client, a state other than Initialized and a library exception are
            // each logged and then swallowed.
            if (mediaClient == null)
            {
                logger.Warn("The show local video operation was ignored because the media controller is not available");
                return;
            }

            try
            {
                // The preview is toggled only in the Initialized state. In any other state the
                // request is dropped, not queued for later.
                if (mediaClient.State == MediaClientState.Initialized)
                {
                    await mediaClient.ToggleVideoPreviewAsync(true)
                        .ConfigureAwait(false);
                }
                else 
                {
                    logger.Warn($"The show local video operation was ignored because the media controller state is {mediaClient.State}");
                }
            }
            catch (Exception ex) 
            {
                logger.Error($"Failed to show local video - {ex}");
            }
        }

        /// <summary>
        /// Hides the local video (until local video is muted)
        /// </summary>
        [ReactMethod]
        public async void HideLocalVideo() 
        {
            // Same as ShowLocalVideo but passes false to ToggleVideoPreviewAsync; it has the same
            // three logged-and-swallowed outcomes.
            if (mediaClient == null)
            {
                logger.Warn("The hide local video operation was ignored because the media controller is not available");
                return;
            }

            try 
            {
                if (mediaClient.State == MediaClientState.Initialized)
                {
                    await mediaClient.ToggleVideoPreviewAsync(false)
                        .ConfigureAwait(false);
                }
                else 
                {
                    logger.Warn($"The hide local video operation was ignored because the media controller state is {mediaClient.State}");
                }
            }
            catch (Exception ex) 
            {
                logger.Error($"Failed to hide local video - {ex}");
            }
        }

        /// <summary>
        /// Sets the local video mirror mode
        /// </summary>
        /// <param name="mirrorView">A boolean flag indicating whether to turn on/off mirror mode</param>
        /// <param name="promise">Resolves with a boolean flag indicating the mirror view state</param>
        [ReactMethod]
        public async void SetLocalVideoMirrorMode(bool mirrorView, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                // No null check comes first, so a missing client throws here and is rejected as
                // E_EXCEPTION. A client that exists but is not initialized takes the else branch
                // and is rejected with E_INVALID_OPERATION without any throw.
                if (mediaClient.State == MediaClientState.Initialized)
                {
                    // Maps the boolean to the library enum: true becomes MirrorViewMode.Mirrored
                    // and false becomes NotMirrored.
                    var viewMode = mirrorView ? MirrorViewMode.Mirrored : MirrorViewMode.NotMirrored;

                    logger.Info($"Setting the local video mirror mode to [{viewMode}]...");
                    await mediaClient.SetVideoPreviewMirrorModeAsync(viewMode)
                        .ConfigureAwait(false);

                    // Resolves with the flag that was requested, not with a value read back from
                    // the library.
                    promise.Resolve(mirrorView);
                }
                else
                {
                    errorCode = ErrorInvalidOperation;
                    // The error is recorded without being thrown, so catch is skipped and finally
                    // rejects with E_INVALID_OPERATION and this exception.
                    error = new InvalidOperationException($"Operation is not allowed when the media controller state is [{mediaClient.State}]");
                }
            }
            catch (Exception ex)
            {
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    logger.Error($"Failed to set the local video mirror mode - [{errorCode}, {error.Message}]");
                    promise.Reject(errorCode, "Failed to set the local video mirror mode", error);
                }
            }
        }

        /// <summary>
        /// Resolves with the contents of the last cached frame for a media stream key, or with a
        /// base64 PNG of an embedded placeholder. Traced cases: initialized with a cached frame
        /// resolves the frame. Initialized without one resolves the placeholder when useFallback is
        /// true, or else rejects with E_UNKNOWN. Not initialized resolves the placeholder when
        /// useFallback is true, or else rejects with E_INVALID_OPERATION. No client at all rejects
        /// with E_EXCEPTION.
        /// </summary>
        [ReactMethod]
        public void GetLastVideoFrame(string mediaStreamKey, bool useFallback, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            MediaStreamKey parsedMediaStreamKey;
            // Parsing happens before the try block, so an unparseable key throws ArgumentException
            // directly to the bridge caller instead of rejecting the promise.
            if (!MediaStreamKey.TryParse(mediaStreamKey, out parsedMediaStreamKey))
            {
                throw new ArgumentException("Invalid MediaStreamKey", nameof(mediaStreamKey));
            }

            // The frame cache is looked up by StreamKey, so the parsed MediaStreamKey is wrapped
            // rather than passed as is.
            var streamKey = new StreamKey(parsedMediaStreamKey);

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                if (mediaClient.State == MediaClientState.Initialized)
                {
                    // The type pattern checks for null and narrows the cached object to
                    // VideoFrameData in one step. Anything else falls through to the fallback
                    // logic below.
                    if (mediaClient.VideoFrameCacheManager.GetLastFrame(streamKey) is VideoFrameData lastVideoFrame)
                    {
                        promise.Resolve(lastVideoFrame.Contents);
                        // Returning inside try still runs finally, which does nothing here because
                        // error is null.
                        return;
                    }
                }
                else
                {
                    if (!useFallback)
                    {
                        errorCode = ErrorInvalidOperation;
                        error = new InvalidOperationException($"Operation is not allowed when the media controller state is [{mediaClient.State}]");
                    }
                }

                // Reached when the client is initialized but no frame matched, or when the client
                // is not initialized. In the second case without fallback, error is already set;
                // it is replaced by the exception below, while errorCode keeps
                // E_INVALID_OPERATION.
                if (useFallback)
                {
                    // The pack URI points at an image compiled into the WelvoNor assembly as a
                    // resource, so no file on disk is read.
                    BitmapSource placeholderImage = new BitmapImage(new Uri("pack://application:,,,/WelvoNor;component/Images/stock.png"));

                    // Encoding through PngBitmapEncoder produces PNG bytes no matter how the
                    // source image is stored. The bytes are then base64-encoded so they can be
                    // sent as a string.
                    BitmapEncoder placeholderEncoder = new PngBitmapEncoder();
                    placeholderEncoder.Frames.Add(BitmapFrame.Create(placeholderImage));
                    using (var stream = new MemoryStream())
                    {
                        placeholderEncoder.Save(stream);
                        var fallbackBase64String = Convert.ToBase64String(stream.ToArray());
                        promise.Resolve(fallbackBase64String);
                    }
                }
                else
                {
                    error = new InvalidOperationException("Unable to get last video frame");
                }
            }
            catch (Exception ex)
            {
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    logger.Error($"Failed to get last video frame - [{errorCode}, {error.Message}]");
                    promise.Reject(errorCode, "Failed to get last video frame", error);
                }
            }
        }

        /// <summary>
        /// Enumerates the media devices
        /// </summary>
        /// <param name="promise">Resolves with the MediaDeviceCollection serialized JSON string</param>
        [ReactMethod]
        public async void EnumerateDevices(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                logger.Info("Get media devices...");
                // The device list comes from the client's DeviceManager. A missing client throws a
                // NullReferenceException here, which the general catch handles.
                var deviceList = await mediaClient.DeviceManager.GetMediaDevicesAsync()
                    .ConfigureAwait(false);
                if (deviceList == null)
                {
                    logger.Error("Failed to get media device list - Library returned a null media device data...");
                    errorCode = ErrorNullData;
                    throw new DataException("Null Data Received");
                }

                // Resolves with an indented JSON string rather than an object, so JS has to parse
                // it.
                var jsonData = JsonConvert.SerializeObject(deviceList, Newtonsoft.Json.Formatting.Indented);
                if (string.IsNullOrEmpty(jsonData))
                {
                    logger.Error("Failed to get media device list - No Serialized Data");
                    errorCode = ErrorNoData;
                    throw new DataException("No Data Received");
                }

                logger.Info("Get media devices requested successfully - Resolving...");
                promise.Resolve(jsonData);
                logger.Info("Get media devices request resolved successfully.");
            }
            catch (JsonException ex)
            {
                // Json.NET failures are reported with E_SERIALIZATION_ERROR. This catch must stay
                // ahead of the general one, because C# rejects a general catch placed before a
                // more specific one.
                logger.Error($"Failed to get media device list - A serialization exception occurred - {ex}");
                errorCode = ErrorSerializationError;
                error = ex;
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get media device list - " + ex.Message);
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to enumerate devices", error);
                }
            }
        }

        /// <summary>
        /// Selects the media devices
        /// </summary>
        /// <param name="devices">The Devices JSON string</param>
        /// <param name="promise">Resolves with the MediaDeviceSelection serialized JSON string</param>
        [ReactMethod]
        public async void SelectDevices(JObject devices, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            string errorCode = string.Empty;
            Exception error = null;
            try
            {
                if (devices == null)
                {
                    logger.Error("Failed to select media devices - Null argument was specified");
                    errorCode = ErrorNullArgument;
                    throw new ArgumentNullException(nameof(devices));
                }

                // The JObject from the bridge is turned back into text and then deserialized into
                // MediaDeviceSelection, so its property names must match what Json.NET maps onto
                // that type. With Json.NET's default settings, unknown properties are ignored.
                var jsonData = JsonConvert.SerializeObject(devices, Newtonsoft.Json.Formatting.Indented);
                if (string.IsNullOrEmpty(jsonData))
                {
                    logger.Error("Failed to select media device list - Invalid Data (Serialization Check Failed)");
                    errorCode = ErrorInvalidArgument;
                    throw new DataException("Invalid Data Received");
                }

                var mediaDeviceSelection = JsonConvert.DeserializeObject<MediaDeviceSelection>(jsonData);
                if (mediaDeviceSelection == null)
                {
                    logger.Error("Failed to select media device list - Invalid Data (Deserialization Check Failed)");
                    errorCode = ErrorInvalidArgument;
                    throw new DataException("Invalid Data Received");
                }

                logger.Info("Select media devices...");
                // The promise resolves only after the awaited selection call completes. The
                // resolved value is the input JSON text, not a selection returned by the library.
                await mediaClient.DeviceManager.SelectMediaDevicesAsync(mediaDeviceSelection)
                    .ConfigureAwait(false);
                logger.Info("Select media devices requested successfully - Resolving...");
                promise.Resolve(jsonData);
                logger.Info("Select media devices request resolved successfully.");
            }
            catch (JsonException ex)
            {
                logger.Error("Failed to select media device list - A serialization exception occurred");
                logger.Error($"Serialization Exception: [{ex}]");
                errorCode = ErrorSerializationError;
                error = ex;
            }
            catch (Exception ex)
            {
                logger.Error("Failed to get media device list - " + ex.Message);
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to select devices", error);
                }
            }
        }

        /// <summary>
        /// Determines whether a hardware device is in use for audio/video capture
        /// </summary>
        /// <param name="promise">Resolves with a boolean value indicating whether the hardware device is active</param>
        [ReactMethod]
        public void IsHardwareDeviceActive(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // A synchronous property read. With no client, the dereference throws and the
                // promise is rejected rather than resolved with false.
                promise.Resolve(mediaClient.DeviceManager.IsHardwareDeviceActive);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get hardware device activation state - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Signal the client to acquire the hardware device for video and audio usage
        /// </summary>
        /// <param name="muteState">Indicates to the device manager if the mic should be muted, true for on, false for off.</param>
        /// <param name="promise">Resolves with a boolean value indicating whether the operation succeeded or not</param>
        [ReactMethod]
        public async void ActivateHardwareDevice(bool muteState, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // muteState is passed through unchanged. The promise resolves true only after the
                // awaited call completes without throwing, so it never resolves false.
                await mediaClient.DeviceManager.ActivateHardwareDeviceAsync(muteState)
                    .ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to activate hardware device - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Signal the client to release the hardware device for video and audio usage
        /// </summary>
        /// <param name="promise">Resolves with a boolean value indicating whether the operation succeeded or not</param>
        [ReactMethod]
        public async void DeactivateHardwareDevice(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Same contract as ActivateHardwareDevice: it resolves true on completion and
                // rejects on any exception.
                await mediaClient.DeviceManager.DeactivateHardwareDeviceAsync()
                    .ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to deactivate hardware device - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the active hardware device is muted
        /// </summary>
        /// <param name="promise">Resolves with a boolean value indicating the hardware device mute state</param>
        [ReactMethod]
        public void IsHardwareDeviceMuted(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Resolves with the property's current value. A missing client or DeviceManager
                // causes a rejection instead.
                promise.Resolve(mediaClient.DeviceManager.IsHardwareDeviceMuted);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get hardware device mute state - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Mutes the active hardware device audio and video capture
        /// </summary>
        /// <param name="muteState"><c>true</c> to specify mute, <c>false</c> to specify unmute</param>
        /// <param name="promise">Resolves with a boolean value indicating whether the operation succeeded or not</param>
        [ReactMethod]
        public async void MuteHardwareDevice(bool muteState, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Resolves true even when muteState is false, because the value reports that the
                // call completed, not the resulting mute state.
                await mediaClient.DeviceManager.MuteHardwareDeviceAsync(muteState)
                    .ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to mute hardware device - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Captures a camera photo to file
        /// </summary>
        /// <param name="request">The photo capture file request</param>
        /// <param name="promise">Resolves with a <see cref="SeldaNix.MediaClient.DTOs.CapturedPhotoFile"/> object</param>
        [ReactMethod]
        public async void CameraPhotoCaptureToFile(WelvoNor.DTOs.PhotoCaptureToFileRequest request, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Make sure a resolve or reject was made
            IResult<CapturedPhotoFile> result = null;

            try
            {
                logger.Trace($"Starting camera photo capture to file...");
                // request may be null. The null-conditional operators pass null settings on to the
                // library instead of failing here.
                result = await mediaClient.MediaCaptureManager
                    .CameraPhotoCaptureToFileAsync(request?.PhotoCaptureSettings, request?.SaveFileSettings)
                    .ConfigureAwait(false);
                // If the library returns a null result, reading Success throws, and the catch
                // replaces result with a failed Result that carries the exception.
                if (result.Success)
                {
                    logger.Trace($"The camera photo capture to file was successful [{result.Value.FullPath}]");
                    promise.Resolve(JObject.FromObject(result.Value));
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to capture camera photo to file - {ex}");
                // Building a failed Result here, instead of rejecting, sends every failure through
                // the single reject in finally.
                result = new Result<CapturedPhotoFile>(false, "Failed to capture camera photo to file", ex, null);
            }
            finally
            {
                // Make sure a resolve or reject was made
                if (result == null || !result.Success)
                {
                    // A failed result without an exception gets a generic
                    // OperationFailedException. Either way the code is E_OPERATION_FAILED and the
                    // promise is rejected once.
                    var error = result?.Exception ?? new Exceptions.OperationFailedException("Operation has failed");
                    promise.Reject(ErrorOperationFailed, "Failed to capture camera photo to file", error);
                }
            }
        }

        /// <summary>
        /// Sets the audio debugging mode
        /// </summary>
        /// <param name="enable">A boolean flag indicating whether to enable or disable audio debugging mode</param>
        /// <param name="promise">Resolves with a boolean value indicating whether the operation succeeded or not</param>
        [ReactMethod]
        public async void SetAudioDebuggingMode(bool enable, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                // A missing client or AudioSystemManager throws here and leads to a rejection with
                // E_EXCEPTION. On success the promise resolves true.
                await mediaClient.AudioSystemManager.SetAudioDebuggingModeAsync(enable)
                    .ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set audio debugging mode - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to set audio debugging mode", error);
                }
            }
        }

        /// <summary>
        /// Sets the audio state dumping mode
        /// </summary>
        /// <param name="enable">A boolean flag indicating whether to enable or disable audio state dumping mode</param>
        /// <param name="promise">Resolves with a boolean value indicating whether the operation succeeded or not</param>
        [ReactMethod]
        public async void SetAudioStateDumpingMode(bool enable, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                // Same resolve-true and reject-once contract as SetAudioDebuggingMode, but for the
                // state dumping switch.
                await mediaClient.AudioSystemManager.SetAudioStateDumpingModeAsync(enable)
                    .ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set audio state dumping mode - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to set audio state dumping mode", error);
                }
            }
        }

        /// <summary>
        /// Sets the audio capture mode
        /// </summary>
        /// <param name="audioCaptureMode">The audio capture mode to set</param>
        /// <param name="promise">Resolves with a boolean value indicating whether the operation succeeded or not</param>
        [ReactMethod]
        public async void SetAudioCaptureMode(AudioCaptureMode audioCaptureMode, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                // The bridge has already converted the JS argument to AudioCaptureMode. The value
                // is logged before it is passed on.
                logger.Info($"Setting the audio capture mode [{audioCaptureMode}]...");
                await mediaClient.AudioSystemManager.SetAudioCaptureModeAsync(audioCaptureMode)
                    .ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set audio capture mode - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to set audio capture mode", error);
                }
            }
        }

        /// <summary>
        /// Starts the audio file playback
        /// </summary>
        /// <param name="settings">The audio file playback settings</param>
        /// <param name="promise">Resolves with a boolean value indicating whether the operation succeeded or not</param>
        [ReactMethod]
        public async void StartAudioFilePlayback(AudioFilePlaybackSettings settings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                if (settings == null)
                {
                    errorCode = ErrorNullArgument;
                    throw new ArgumentNullException(nameof(settings));
                }

                // Resolves with the library's return value rather than a fixed true, unlike
                // StopAudioFilePlayback.
                var result = await mediaClient.AudioSystemManager.StartAudioFilePlaybackAsync(settings)
                    .ConfigureAwait(false);
                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to start audio file playback - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to start audio file playback", error);
                }
            }
        }

        /// <summary>
        /// Stops the audio file playback
        /// </summary>
        /// <param name="promise">Resolves with a boolean value indicating whether the operation succeeded or not</param>
        [ReactMethod]
        public async void StopAudioFilePlayback(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                // Resolves true once the stop request completes. No check is made that playback
                // was running.
                await mediaClient.AudioSystemManager.StopAudioFilePlaybackAsync()
                    .ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to stop audio file playback - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to stop audio file playback", error);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the video effects module is initialized or not
        /// </summary>
        /// <param name="promise">Resolves with a boolean value indicating whether the video effects module is initialized or not</param>
        [ReactMethod]
        public void IsVideoEffectsInitialized(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // A synchronous read. A missing client or VideoEffectsManager makes it throw,
                // which rejects the promise rather than resolving false.
                promise.Resolve(mediaClient.VideoEffectsManager.IsInitialized);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get video effects manager initialization state - {ex}");
                promise.Reject(ex);
            }
        }


        /// <summary>
        /// Initializes the video effects module
        /// </summary>
        /// <param name="settings">The video effects settings</param>
        /// <param name="promise">Resolves with the video effects settings that was used to initialize the video effects module</param>
        [ReactMethod]
        public async void InitializeVideoEffects(VideoEffectsSettings settings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                logger.Info("Initializing video effects module...");
                if (settings == null)
                {
                    errorCode = ErrorNullArgument;
                    throw new ArgumentNullException(nameof(settings));
                }

                // The manager reports failure by returning false instead of throwing. The throw
                // below sends that case through the same catch and finally as the other errors.
                var result = await mediaClient.VideoEffectsManager.InitializeAsync(settings)
                    .ConfigureAwait(false);
                if (!result)
                {
                    errorCode = ErrorOperationFailed;
                    throw new WelvoNor.Exceptions.OperationFailedException("Unable to initialize video effects module");
                }
                logger.Info("Video effects module was initialized successfully.");
                // Resolves with the settings object that was passed in, not with anything returned
                // by the manager.
                promise.Resolve(settings);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to initialize video effects module - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to initialize video effects module", error);
                }
            }
        }

        /// <summary>
        /// Enables activated/deactivated video effects processing
        /// </summary>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void EnableVideoEffects(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                logger.Info("Enabling video effects...");
                // A false result is turned into an OperationFailedException so that finally
                // rejects. Success resolves with null.
                var result = await mediaClient.VideoEffectsManager.EnableAsync()
                    .ConfigureAwait(false);
                if (!result)
                {
                    errorCode = ErrorOperationFailed;
                    throw new WelvoNor.Exceptions.OperationFailedException("Unable to enable video effects");
                }
                logger.Info("Video effects module was enabled successfully.");
                promise.Resolve(null);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to enable video effects - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to enable video effects", error);
                }
            }
        }

        /// <summary>
        /// Disables activated video effects processing
        /// </summary>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void DisableVideoEffects(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                logger.Info("Disabling video effects...");
                // Mirrors EnableVideoEffects: false becomes an exception and a rejection, and
                // success resolves with null.
                var result = await mediaClient.VideoEffectsManager.DisableAsync()
                    .ConfigureAwait(false);
                if (!result)
                {
                    errorCode = ErrorOperationFailed;
                    throw new WelvoNor.Exceptions.OperationFailedException("Unable to disable video effects");
                }
                logger.Info("Video effects module was disabled successfully.");
                promise.Resolve(null);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to disable video effects - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to disable video effects", error);
                }
            }
        }

        /// <summary>
        /// Gets the current activated video effects type
        /// </summary>
        /// <param name="promise">A promise to be resolved/rejected with the current activated video effects type</param>
        [ReactMethod]
        public async void GetVideoEffectsType(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                var type = await mediaClient.VideoEffectsManager.GetEffectTypeAsync()
                    .ConfigureAwait(false);
                // Resolves with the value from GetEffectTypeAsync as it is returned.
                promise.Resolve(type);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get video effects type - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Sets the video blur effect
        /// </summary>
        /// <param name="settings">The video blur effect settings</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void SetVideoBlurEffect(VideoBlurEffectSettings settings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                logger.Info("Setting the video blur effect...");
                if (settings == null)
                {
                    errorCode = ErrorNullArgument;
                    throw new ArgumentNullException(nameof(settings));
                }

                // Null settings are rejected before the manager is called. A false result becomes
                // an exception, and success resolves with the same settings object.
                var result = await mediaClient.VideoEffectsManager.SetBlurEffectAsync(settings)
                    .ConfigureAwait(false);
                if (!result)
                {
                    errorCode = ErrorOperationFailed;
                    throw new WelvoNor.Exceptions.OperationFailedException("Unable to set video blur effect");
                }
                logger.Info("The video blur effect was set successfully.");
                promise.Resolve(settings);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set video blur effect - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to set video blur effect", error);
                }
            }
        }

        /// <summary>
        /// Sets the video background effect with the specified settings
        /// </summary>
        /// <param name="settings">The video background effect settings</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void SetVideoBackgroundEffect(VideoBackgroundEffectSettings settings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                logger.Info("Setting the video background effect...");
                if (settings == null)
                {
                    errorCode = ErrorNullArgument;
                    throw new ArgumentNullException(nameof(settings));
                }

                // Same flow as SetVideoBlurEffect: null settings are rejected first, false becomes
                // an exception, and success resolves with the caller's settings.
                var result = await mediaClient.VideoEffectsManager.SetBackgroundEffectAsync(settings)
                    .ConfigureAwait(false);
                if (!result)
                {
                    errorCode = ErrorOperationFailed;
                    throw new WelvoNor.Exceptions.OperationFailedException("Unable to set video background effect");
                }
                logger.Info("The video background effect was set successfully.");
                promise.Resolve(settings);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set video background effect - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to set video background effect", error);
                }
            }
        }

        /// <summary>
        /// Enables or disables the person framing of video effects
        /// </summary>
        /// <param name="enable">
        /// A value indicating whether to enable or disable the feature. The default value is <c>True</c> to specify that the person framing video effects are enabled
        /// and <c>False</c> to specify that the person framing video effects are disabled.
        /// </param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void EnablePersonFraming(bool enable, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                logger.Info("Enabling or disabling person framing...");
                // Because a false result throws, reaching Resolve means result is true, so this
                // promise only ever resolves with true.
                var result = await mediaClient.VideoEffectsManager.EnablePersonFramingAsync(enable)
                    .ConfigureAwait(false);
                if (!result)
                {
                    errorCode = ErrorOperationFailed;
                    throw new WelvoNor.Exceptions.OperationFailedException("Unable to enable or disable person framing");
                }
                logger.Info("Enable or disable person framing was successfull.");
                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to enable or disable person framing - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to enable or disable person framing", error);
                }
            }
        }

        /// <summary>
        /// Selects the specified audio conference
        /// </summary>
        /// <param name="request">The audio conference request</param>
        /// <param name="promise">Resolves with the selected <see cref="AudioConferenceRequest"/> object</param>
        [ReactMethod]
        public async void SelectAudioConference(AudioConferenceRequest request, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                logger.Info("Selecting the audio conference...");
                if (request == null)
                {
                    errorCode = ErrorNullArgument;
                    throw new ArgumentNullException(nameof(request));
                }

                // Resolves with the request itself once the manager returns true. A false return
                // is turned into an exception and then a rejection.
                var result = await mediaClient.AudioConferenceManager.SelectAudioConferenceAsync(request)
                    .ConfigureAwait(false);
                if (!result)
                {
                    errorCode = ErrorOperationFailed;
                    throw new WelvoNor.Exceptions.OperationFailedException("Unable to select the audio conference");
                }

                logger.Info("The audio conference was selected successfully.");
                promise.Resolve(request);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to select the audio conference - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to select the audio conference", error);
                }
            }
        }

        /// <summary>
        /// Connects the React Native Media Component
        /// </summary>
        /// <param name="jsonSettings">Connect settings</param>
        [ReactMethod]
        public async void Connect(JObject jsonSettings)
        {
            // Connecting requires an initialized client. Otherwise the failure is reported only as
            // a ConnectionFailed event with a message string, because this method has no promise.
            if (mediaClient == null || mediaClient.State != MediaClientState.Initialized)
            {
                logger.Error("The media client library is not initialized...");
                var errorEv = new WelvoNorEvent(SeldaNixEventType.ConnectionFailed);
                errorEv.Dispatch(Context, "Media is not initialized");
                return;
            }

            Exception error = null;
            try
            {
                // SerializationHelpers returns null for settings it cannot use. The
                // InvalidOperationException raised in that case takes the same path as library
                // failures.
                var settings = SerializationHelpers.ParseMediaSessionConnectSettings(jsonSettings);
                if (settings == null)
                {
                    logger.Error("Failed to connect media session - Invalid connection settings were specified...");
                    throw new InvalidOperationException("Failed to connect media session - Invalid connection settings were specified...");
                }

                logger.Info("Connecting media session...");
                // The awaited call returns the session object, but the outcome of the connection
                // arrives later through ConnectedEvent. OnMediaSessionConnectedEvent clears the
                // session again if that event reports failure.
                mediaSession = await mediaClient.ConnectAsync(settings)
                    .ConfigureAwait(false);
                logger.Info("Connect media session requested successfully - Awaiting response...");
            }
            catch (Exception ex)
            {
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    logger.Error($"Failed to connect media session - {error}");
                    // A failed request leaves no session behind, so Disconnect and
                    // StartPresentation see no session afterwards.
                    DestroyMediaSession();

                    var ev = new WelvoNorEvent(SeldaNixEventType.ConnectionFailed);
                    // Unlike the state check at the top, the payload here is the exception object
                    // itself rather than a message string.
                    ev.Dispatch(Context, error);
                }
            }
        }

        /// <summary>
        /// Disconnects the React Native Media Component
        /// </summary>
        [ReactMethod]
        public async void Disconnect()
        {
            try
            {
                //wipe out snapshot preferences as this is the app's session
                SnapshotHelper.ClearAllToken();

                // With a session, completion is reported later by DisconnectedEvent, whose handler
                // clears the session. Without one, a Disconnected event with a null payload is
                // sent at once, so JS receives a Disconnected event in both cases.
                if (mediaSession != null)
                {
                    logger.Info("Disconnecting media session...");
                    await mediaClient.DisconnectAsync()
                        .ConfigureAwait(false);
                    logger.Info("Disconnect media session requested successfully - Awaiting response...");
                }
                else
                {
                    logger.Warn("Disconnect media session requested when there is no active media session.");

                    var ev = new WelvoNorEvent(SeldaNixEventType.Disconnected);
                    ev.Dispatch(Context, null);
                }
            }
            catch (Exception ex)
            {
                // On failure the session reference is dropped anyway, and DisconnectFailed carries
                // the exception.
                DestroyMediaSession();

                var ev = new WelvoNorEvent(SeldaNixEventType.DisconnectFailed);
                ev.Dispatch(Context, ex);
            }
        }


        /// <summary>
        /// Updates the media flow state
        /// </summary>
        /// <param name="data">An object containing the audio and video enabled values</param>
        /// <param name="promise">Resolves with the MediaFlowState serialized JSON string</param>
        [ReactMethod]
        public async void UpdateMediaStreamState(JObject data, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            string errorCode = string.Empty;
            Exception error = null;
            try
            {
                if (data == null)
                {
                    logger.Error("Failed to update media flow state - Null argument was specified");
                    errorCode = ErrorNullArgument;
                    throw new ArgumentNullException(nameof(data));
                }

                // The JObject is round-tripped through text into MediaFlowState, so its keys must
                // match what Json.NET maps onto that type. The text produced here is also what the
                // promise resolves with.
                var jsonData = JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
                if (string.IsNullOrEmpty(jsonData))
                {
                    logger.Error("Failed to update media flow state - Invalid Data (Serialization Check Failed)");
                    errorCode = ErrorInvalidArgument;
                    throw new DataException("Invalid Data Received");
                }

                var newMediaStreamState = JsonConvert.DeserializeObject<MediaFlowState>(jsonData);
                logger.Info("Updating media flow state...");
                await mediaClient.UpdateMediaFlowStateAsync(newMediaStreamState)
                    .ConfigureAwait(false);
                logger.Info("Update media flow state requested successfully - Resolving...");
                promise.Resolve(jsonData);
                logger.Info("Update media flow state request resolved successfully.");
            }
            catch (JsonException ex)
            {
                logger.Error($"Failed to update flow stream state - A serialization exception occurred - {ex}");
                errorCode = ErrorSerializationError;
                error = ex;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to update media flow state - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to update media flow state", error);
                }
            }
        }

        /// <summary>
        /// Mutes the audio (until audio is unmuted)
        /// </summary>
        [ReactMethod]
        public async void MuteAudio() 
        {
            // Same logged-and-swallowed pattern as ShowLocalVideo, with no promise. JS can follow
            // the mute state through the AudioMuted and AudioUnmuted events that
            // OnMediaSessionLocalAudioEvent dispatches.
            if (mediaClient == null)
            {
                logger.Warn("The mute audio operation was ignored because the media controller is not available");
                return;
            }

            try 
            {
                if (mediaClient.State == MediaClientState.Initialized)
                {
                    await mediaClient.MuteAudioAsync(true)
                        .ConfigureAwait(false);
                }
                else 
                {
                    logger.Warn($"The mute audio operation was ignored because the media controller state is {mediaClient.State}");
                }
            }
            catch (Exception ex) 
            {
                logger.Error($"Failed to mute audio - {ex}");
            }
        }

        /// <summary>
        /// Unmutes the audio (until audio is muted)
        /// </summary>
        [ReactMethod]
        public async void UnmuteAudio() 
        {
            if (mediaClient == null)
            {
                logger.Warn("The unmute audio operation was ignored because the media controller is not available");
                return;
            }
            try 
            {
                if (mediaClient.State == MediaClientState.Initialized)
                {
                    await mediaClient.MuteAudioAsync(false)
                        .ConfigureAwait(false);
                }
                else 
                {
                    logger.Warn($"The unmute audio operation was ignored because the media controller state is {mediaClient.State}");
                }
            }
            catch (Exception ex) 
            {
                logger.Error($"Failed to unmute audio - {ex}");
            }
        }

        /// <summary>
        /// Mutes the video (until video is unmuted)
        /// </summary>
        [ReactMethod]
        public async void MuteVideo()
        {
            // Video counterpart of MuteAudio. The matching JS events are VideoMuted and
            // VideoUnmuted, dispatched from OnMediaSessionLocalVideoEvent.
            if (mediaClient == null)
            {
                logger.Warn("The mute video operation was ignored because the media controller is not available");
                return;
            }

            try
            {
                if (mediaClient.State == MediaClientState.Initialized)
                {
                    await mediaClient.MuteVideoAsync(true)
                        .ConfigureAwait(false);
                }
                else 
                {
                    logger.Warn($"The mute video operation was ignored because the media controller state is {mediaClient.State}");
                }
            }
            catch (Exception ex) 
            {
                logger.Error($"Failed to mute video - {ex}");
            }
        }

        /// <summary>
        /// Unmutes the video (until video is muted)
        /// </summary>
        [ReactMethod]
        public async void UnmuteVideo() 
        {
            if (mediaClient == null)
            {
                logger.Warn("The unmute video operation was ignored because the media controller is not available");
                return;
            }

            try 
            {
                if (mediaClient.State == MediaClientState.Initialized)
                {
                    await mediaClient.MuteVideoAsync(false)
                        .ConfigureAwait(false);
                }
                else 
                {
                    logger.Warn($"The unmute video operation was ignored because the media controller state is {mediaClient.State}");
                }
            }
            catch (Exception ex) 
            {
                logger.Error($"Failed to unmute video - {ex}");
            }
        }

        /// <summary>
        /// Get the microphone level
        /// </summary>
        /// <param name="promise">A promise to be resolved with the microphone level</param>
        [ReactMethod]
        public void GetMicrophoneLevel(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // The level is converted to a string and wrapped in a JObject, and the whole
                // object is resolved as text. For a level of 42, JS receives an indented JSON
                // string whose microphoneLevel property is the string "42", not a number.
                var micLevel = mediaClient.MicrophoneLevel.ToString();
                JObject result = new JObject { { "microphoneLevel", micLevel } };
                promise.Resolve(result.ToString());
            }
            catch (Exception ex)
            {
                promise.Reject("Failed to get microphone level", ex);
            }
        }

        /// <summary>
        /// Sets the preferred video receive quality
        /// </summary>
        /// <param name="quality">The video quality</param>
        [ReactMethod]
        public async void SetVideoReceiveQuality(VideoQuality quality)
        {
            try
            {
                // There is no promise and no state check. The request goes straight to the client,
                // and any exception, including one caused by a missing client, is only logged.
                await mediaClient.SetVideoReceiveQualityAsync(quality)
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set video receive quality - {ex}");
            }
        }

        /// <summary>
        /// Gets the video stream layout based on the specified layout profile settings
        /// </summary>
        /// <param name="layoutSettings">The video layout profile settings</param>
        /// <param name="promise">Resolves with a <see cref="VideoStreamLayoutSettings" /> object</param>
        [ReactMethod]
        public void GetVideoStreamLayout(VideoLayoutProfileSettings layoutSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                if (layoutSettings == null)
                {
                    errorCode = ErrorNullArgument;
                    throw new ArgumentNullException(nameof(layoutSettings), "The video layout profile settings argument is required!");
                }

                // Enum.IsDefined rejects a numeric value from JS that matches no declared member
                // of VideoLayoutProfile, and the result is an E_INVALID_ARGUMENT rejection. The
                // quality check below does the same for VideoQualityIndex.
                if (!Enum.IsDefined(typeof(VideoLayoutProfile), layoutSettings.Layout))
                {
                    errorCode = ErrorInvalidArgument;
                    throw new ArgumentException("An invalid layout profile was specified", nameof(layoutSettings));
                }

                if (!Enum.IsDefined(typeof(VideoQualityIndex), layoutSettings.Quality))
                {
                    errorCode = ErrorInvalidArgument;
                    throw new ArgumentException("An invalid quality index was specified", nameof(layoutSettings));
                }

                // The extension method maps the profile and quality to concrete settings. A null
                // result, or one with a blank Name, is rejected with E_OPERATION_FAILED.
                var videoLayoutSettings = layoutSettings.ToVideoStreamLayoutSettings();
                if (videoLayoutSettings == null || string.IsNullOrWhiteSpace(videoLayoutSettings.Name))
                {
                    errorCode = ErrorOperationFailed;
                    throw new Exceptions.OperationFailedException("Video stream layout not found");
                }

                // Resolves with the settings object directly, whereas UpdateVideoStreamLayout
                // resolves with a JObject built from it.
                promise.Resolve(videoLayoutSettings);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get video stream layout - {ex}");
                // Only a blank code is replaced, so the more specific codes set before each throw
                // above reach the rejection.
                if (string.IsNullOrWhiteSpace(errorCode))
                {
                    errorCode = ErrorException;
                }

                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrWhiteSpace(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to get video stream layout", error);
                }
            }
        }

        /// <summary>
        /// Updates the video stream layout based on the specified settings
        /// </summary>
        /// <param name="layoutSettings">The video layout profile settings</param>
        /// <param name="promise">Resolves with a <see cref="VideoStreamLayoutSettings" /> object</param>
        [ReactMethod]
        public async void UpdateVideoStreamLayout(VideoLayoutProfileSettings layoutSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                if (layoutSettings == null)
                {
                    errorCode = ErrorNullArgument;
                    throw new ArgumentNullException(nameof(layoutSettings), "The video layout profile settings argument is required!");
                }

                if (!Enum.IsDefined(typeof(VideoLayoutProfile), layoutSettings.Layout))
                {
                    errorCode = ErrorInvalidArgument;
                    throw new ArgumentException("An invalid layout profile was specified", nameof(layoutSettings));
                }

                if (!Enum.IsDefined(typeof(VideoQualityIndex), layoutSettings.Quality))
                {
                    errorCode = ErrorInvalidArgument;
                    throw new ArgumentException("An invalid quality index was specified", nameof(layoutSettings));
                }

                // The same validation as in GetVideoStreamLayout runs first. The derived settings
                // are then applied to the client and echoed back as JSON.
                var videoLayoutSettings = layoutSettings.ToVideoStreamLayoutSettings();

                await mediaClient.UpdateVideoStreamLayoutSettingsAsync(videoLayoutSettings)
                    .ConfigureAwait(false);

                promise.Resolve(JObject.FromObject(videoLayoutSettings));
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to update video stream layout - {ex}");
                if (string.IsNullOrWhiteSpace(errorCode))
                {
                    errorCode = ErrorException;
                }

                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrWhiteSpace(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to get video stream layout", error);
                }
            }
        }

        /// <summary>
        /// Updates the video stream layout settings to the specified value
        /// </summary>
        /// <param name="settings">The video stream layout settings to set</param>
        /// <param name="promise">Resolves wit the updated <see cref="VideoStreamLayoutSettings" /> object</param>
        [ReactMethod]
        public async void UpdateVideoStreamLayoutSettings(VideoStreamLayoutSettings settings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var errorCode = string.Empty;
            Exception error = null;
            try
            {
                // A null argument raises ArgumentException rather than ArgumentNullException. It
                // still carries E_NULL_ARGUMENT into the rejection, because the catch keeps any
                // non-blank code.
                if (settings == null)
                {
                    errorCode = ErrorNullArgument;
                    throw new ArgumentException("An invalid video stream layout settings was specified", nameof(settings));
                }

                // Unlike UpdateVideoStreamLayout, the caller supplies final settings here, so no
                // profile validation or conversion takes place.
                await mediaClient.UpdateVideoStreamLayoutSettingsAsync(settings)
                    .ConfigureAwait(false);

                promise.Resolve(JObject.FromObject(settings));
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to update video stream layout - {ex}");
                if (string.IsNullOrWhiteSpace(errorCode))
                {
                    errorCode = ErrorException;
                }

                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrWhiteSpace(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to get video stream layout", error);
                }
            }
        }

        /// <summary>
        /// Returns a list of attached remote media streams
        /// </summary>
        /// <param name="promise">Resolves with a list of string representations of the remote streams</param>
        [ReactMethod]
        public void GetRemoteStreams(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                List<string> result = new List<string>();
                // Only streams of type Remote are listed, each by the string form of its
                // MediaStreamKey. An empty sequence resolves as an empty list.
                var mediaStreams = mediaClient.MediaStreamManager.FindStreams(MediaStreamType.Remote);
                foreach (var stream in mediaStreams)
                {
                    result.Add(stream.MediaStreamKey.ToString());
                }

                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Resolves with whether the participant stream manager holds a stream for the given
        /// participant key, which is wrapped in a CSRCKey.
        /// </summary>
        [ReactMethod]
        public void HasParticipantStream(uint participantKey, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                var hasParticipantStream = mediaClient.ParticipantStreamManager.HasStream(new CSRCKey(participantKey));
                promise.Resolve(hasParticipantStream);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to query whether participant stream [{participantKey}] is present - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Updates the video frame cache settings with the specified ones
        /// </summary>
        /// <param name="videoFrameCacheSettings">The video frame cache settings</param>
        /// <param name="promise">Resolves with the normalized <see cref="SeldaNix.MediaClient.DTOs.VideoFrameCacheSettings" /> object</param>
        [ReactMethod]
        public async void UpdateVideoFrameCacheSettings(VideoFrameCacheSettings videoFrameCacheSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // A null argument is replaced with a default-constructed VideoFrameCacheSettings.
                // That object is both applied and resolved, so JS sees the values that were
                // actually used.
                var normalizedVideoFrameCacheSettings = videoFrameCacheSettings ?? new VideoFrameCacheSettings();
                // There is no ConfigureAwait here, so the continuation resumes on the captured
                // context, if there is one.
                await mediaClient.VideoFrameCacheManager.UpdateVideoFrameCacheSettingsAsync(normalizedVideoFrameCacheSettings);
                promise.Resolve(JObject.FromObject(normalizedVideoFrameCacheSettings));
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to update video frame cache settings - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Gets the last frame for the stream object associated with the specified stream key
        /// </summary>
        /// <param name="streamKey">The stream key</param>
        /// <param name="promise">Resolves with a <see cref="SeldaNix.MediaClient.DTOs.VideoFrameData" /> object</param>
        [ReactMethod]
        public void GetLastFrameForStream(string streamKey, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                StreamKey parsedStreamKey;
                // Parsing happens inside the try block here, so a bad key rejects the promise. In
                // GetLastVideoFrame, by contrast, a bad key throws to the caller.
                if (!StreamKey.TryParse(streamKey, out parsedStreamKey))
                {
                    throw new ArgumentException("An invalid stream key was specified");
                }

                var lastFrame = mediaClient.VideoFrameCacheManager.GetLastFrame(parsedStreamKey);
                // A missing frame resolves with null rather than a rejection.
                promise.Resolve(lastFrame != null ? JObject.FromObject(lastFrame) : null);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get last frame received for stream [{streamKey}] - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Gets the last frame for the specified media stream key
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key</param>
        /// <param name="promise">Resolves with a <see cref="SeldaNix.MediaClient.DTOs.VideoFrameData" /> object</param>
        [ReactMethod]
        public void GetLastFrameForMediaStream(string mediaStreamKey, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                MediaStreamKey parsedMediaStreamKey;
                if (!MediaStreamKey.TryParse(mediaStreamKey, out parsedMediaStreamKey))
                {
                    throw new ArgumentException("An invalid media stream key was specified");
                }

                // Looks up the frame by media stream key through its own cache query, instead of
                // wrapping the key in a StreamKey as GetLastVideoFrame does.
                var lastFrame = mediaClient.VideoFrameCacheManager.GetLastFrameForMediaStream(parsedMediaStreamKey);
                promise.Resolve(lastFrame != null ? JObject.FromObject(lastFrame) : null);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get last frame received for media stream [{mediaStreamKey}] - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Gets the last frame for media stream of the specified participant
        /// </summary>
        /// <param name="participantKey">The participant key</param>
        /// <param name="promise">Resolves with a <see cref="SeldaNix.MediaClient.DTOs.VideoFrameData" /> object</param>
        [ReactMethod]
        public void GetLastFrameForParticipant(uint participantKey, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // The participant key is wrapped in a CSRCKey, the same key type that
                // HasParticipantStream uses.
                var lastFrame = mediaClient.VideoFrameCacheManager.GetLastFrameForParticipant(new CSRCKey(participantKey));
                promise.Resolve(lastFrame != null ? JObject.FromObject(lastFrame) : null);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get last frame received for participant [{participantKey}] - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Clears the video frame cache
        /// </summary>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void ClearVideoFrameCache(IPromise promise)
        {
            try
            {
                await mediaClient.VideoFrameCacheManager.ClearVideoFrameCacheAsync()
                    .ConfigureAwait(false);
                // Resolves with null once the cache has been cleared.
                promise.Resolve(null);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to clear video frame cache - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Take a thumbnail of a control and store it in memory until uploaded
        /// </summary>
        /// <param name="stream">Selects which control to thumbnail remote or local</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void TakeControlThumbnail(string stream, IPromise promise)
        {
            try
            {
                // VideoControlsHelper picks the control from the stream argument. The token
                // returned by SnapshotHelper is the handle that UploadThumbnail and
                // SaveThumbnailToFile later take.
                var control = VideoControlsHelper.Get(stream);
                var token = await SnapshotHelper.TakeControlThumbnailAsync(control);
                promise.Resolve(token);
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                promise.Reject(e);
            }
        }

        /// <summary>
        /// Take a thumbnail of stream and store it in memory until uploaded
        /// </summary>
        /// <param name="stream">Selects which stream to thumbnail video, presentation or stream key.</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void TakeStreamThumbnail(string stream, IPromise promise)
        {
            try
            {
                // Each failure uses its own exception type: no client gives
                // InvalidOperationException, an unparseable key gives InvalidCastException, and an
                // unknown stream gives ArgumentOutOfRangeException. All of them are rejected with
                // the exception.
                if (mediaClient == null)
                {
                    throw new InvalidOperationException("MediaClient is not initialized");
                }
                //process streamkey
                StreamKey streamKey;
                if (!StreamKey.TryParse(stream, out streamKey))
                {
                    throw new InvalidCastException(stream + " is not valid stream.");
                }

                // Neither this await nor the thumbnail await uses ConfigureAwait(false), so both
                // continuations resume on the captured context.
                var mediaStream = await mediaClient.FindStreamAsync(streamKey);

                //check results
                if (mediaStream == null)
                {
                    throw new ArgumentOutOfRangeException(stream + " is not found.");
                }

                var token = await SnapshotHelper.TakeStreamThumbnailAsync(mediaStream);
                promise.Resolve(token);
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                promise.Reject(e);
            }
        }

        /// <summary>
        /// Upload a thumbnail
        /// </summary>
        /// <param name="address">URI of web service</param>
        /// <param name="token">Selects which thumbnail to upload</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void UploadThumbnail(string address, string token, IPromise promise)
        {
            try
            {
                // new Uri throws for a null or malformed address. The general catch at the end
                // turns that into a rejection.
                var uri = new Uri(address);

                if (string.IsNullOrEmpty(token))
                {
                    throw new ArgumentNullException(nameof(token));
                }

                // The helper's status is cast to int. Any 2xx code, such as 200 or 204, resolves
                // with its text, while another code such as 404 rejects with "404".
                var status = (int)await SnapshotHelper.Upload(token, uri);
                if (status >= 200 && status <= 299)
                {
                    promise.Resolve(status.ToString());
                }
                else
                {
                    promise.Reject(status.ToString());
                }
            }
            catch (WebException e)
            {
                try
                {
                    // A WebException may carry no response, or a response that is not HTTP. In
                    // those cases the cast or the dereference that follows throws, and the inner
                    // catch rejects with the original WebException instead.
                    var response = (HttpWebResponse) e.Response;
                    using (Stream stream = response.GetResponseStream())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        logger.Error($"Can't upload [{response.StatusCode}]: {reader.ReadToEnd()}");
                        // Rejects with the HttpStatusCode name, for example "NotFound" for 404,
                        // after logging the response body.
                        promise.Reject(response.StatusCode.ToString());
                    }
                }
                catch (Exception ex)
                {
                    logger.Error($"Handling of error {e}, caused new error");
                    logger.Error(ex.ToString());

                    promise.Reject(e);
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                promise.Reject(e);
            }
        }

        /// <summary>
        /// Save the thumbnail to file
        /// </summary>
        /// <param name="fileName">Full path file name</param>
        /// <param name="token">Selects which thumbnail to save</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void SaveThumbnailToFile(string fileName, string token, IPromise promise)
        {
            try
            {
                // Only the token is checked here. fileName is passed to SnapshotHelper.SaveToFile
                // as given, and the promise resolves true once the save completes.
                if (string.IsNullOrEmpty(token))
                {
                    throw new ArgumentNullException(nameof(token));
                }

                await SnapshotHelper.SaveToFile(token, fileName);
                promise.Resolve(true);
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                promise.Reject(e);
            }
        }

        /// <summary>
        /// Start presentation.
        /// </summary>
        /// <param name="jsonSettings">The start presentation settings JSON string</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void StartPresentation(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            string errorCode = string.Empty;
            Exception error = null;
            try
            {
                // Each validation failure dispatches ContentShareStartFailed with the error code
                // as its payload, rejects the promise directly, and returns. error stays null, so
                // finally does not reject a second time.
                if (jsonSettings == null)
                {
                    logger.Error("Failed to start content share - No start jsonSettings were specified");

                    var errorEv = new WelvoNorEvent(SeldaNixEventType.ContentShareStartFailed);
                    errorEv.Dispatch(Context, ErrorNullArgument);

                    promise.Reject(ErrorNullArgument, "Start jsonSettings are null");
                    return;
                }

                var settings = SerializationHelpers.ParseContentShareSettings(jsonSettings);
                if (settings == null)
                {
                    var errorEv = new WelvoNorEvent(SeldaNixEventType.ContentShareStartFailed);
                    errorEv.Dispatch(Context, ErrorInvalidArgument);

                    promise.Reject(ErrorInvalidArgument, "One or more arguments is missing or invalid");
                    return;
                }

                // Sharing requires a session in the Connected state. A null session means Connect
                // has not succeeded since the last teardown, or the session was cleared after a
                // failure.
                if (mediaSession == null || mediaSession.State != MediaSessionState.Connected)
                {
                    logger.Error("Failed to start content share - Operation only allowed when in a meeting");
                    var errorEv = new WelvoNorEvent(SeldaNixEventType.ContentShareStartFailed);
                    errorEv.Dispatch(Context, ErrorInvalidOperation);

                    promise.Reject(ErrorInvalidOperation, "Operation only allowed when in a meeting");
                    return;
                }

                logger.Info("Starting content share...");
                // A null return is treated as an immediate failure. Later sending states, such as
                // SendingStarted or SendingFailed, reach JS through OnContentShareEvent.
                var contentShareInfo = await mediaClient.ContentShareManager.StartContentShareAsync(settings)
                    .ConfigureAwait(false);
                if (contentShareInfo == null)
                {
                    logger.Error("Failed to start content share - Operation failed immediately");

                    var errorEv = new WelvoNorEvent(SeldaNixEventType.ContentShareStartFailed);
                    errorEv.Dispatch(Context, ErrorOperationFailed);

                    promise.Reject(ErrorOperationFailed, "Operation failed");
                    return;
                }

                logger.Info("Start content share requested successfully - Resolving...");
                // Resolves with the caller's JSON text, not with the returned share information.
                promise.Resolve(jsonSettings.ToString());
                logger.Info("Start content share request resolved successfully.");
            }
            catch (JsonException ex)
            {
                logger.Error($"Failed to start content share - A serialization exception occurred - {ex}");
                errorCode = ErrorSerializationError;
                error = ex;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to start content share - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to start content share", error);
                }
            }
        }

        /// <summary>
        /// Stop presentation.
        /// </summary>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void StopPresentation(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                logger.Info("Stopping content share...");

                // An active RDC session is released before the share is stopped. This step is
                // skipped when RdcManager is null or its session is not active.
                var rdcManager = mediaClient.CollaborationManager.RdcManager;
                if (rdcManager != null && rdcManager.State == RdcSessionState.SessionActive)
                {
                    await rdcManager.ReleaseAsync();
                }

                await mediaClient.ContentShareManager.StopContentShareAsync()
                    .ConfigureAwait(false);
                logger.Info("Stop content share requested successfully - Resolving...");
                // Resolves with an empty string. Failures are rejected with E_UNKNOWN whatever
                // their cause.
                promise.Resolve(string.Empty);
                logger.Info("Stop content share request resolved successfully.");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to stop content share - {ex}");
                promise.Reject(ErrorUnknown, "Failed to stop content share", ex);
            }
        }

        /// <summary>
        /// Pauses content share.
        /// </summary>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void PauseContentShare(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                logger.Info("Pausing content share...");
                // Same shape as StopPresentation without the RDC step: it resolves an empty string
                // on success and rejects with E_UNKNOWN on failure.
                await mediaClient.ContentShareManager.PauseContentShareAsync()
                    .ConfigureAwait(false);
                logger.Info("Pause content share requested successfully - Resolving...");
                promise.Resolve(string.Empty);
                logger.Info("Pause content share request resolved successfully.");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to pause content share - {ex}");
                promise.Reject(ErrorUnknown, "Failed to pause content share", ex);
            }
        }

        /// <summary>
        /// Resumes content share
        /// </summary>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void ResumeContentShare(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                logger.Info("Resuming content share...");
                // Resolves with an empty string after the resume request completes. Failures are
                // rejected with E_UNKNOWN.
                await mediaClient.ContentShareManager.ResumeContentShareAsync()
                    .ConfigureAwait(false);
                logger.Info("Resume content share requested successfully - Resolving...");
                promise.Resolve(string.Empty);
                logger.Info("Resume content share request resolved successfully.");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to resume content share - {ex}");
                promise.Reject(ErrorUnknown, "Failed to pause content share", ex);
            }
        }

        /// <summary>
        /// Acquires a collaboration token.
        /// </summary>
        /// <param name="context">The collaboration token acquisition context information</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void AcquireCollaborationToken(string context, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                logger.Info("Acquring collaboration token...");
                // A null context becomes an empty string before the acquisition settings are
                // built.
                var settings = new CollaborationTokenAcquisitionSettings(context ?? string.Empty);
                var result = await mediaClient.ContentShareManager.AcquireCollaborationTokenAsync(settings)
                    .ConfigureAwait(false);
                // A null result resolves null. Otherwise the result's public properties become
                // JSON keys.
                promise.Resolve(result != null ? JObject.FromObject(result) : null);
                logger.Info("Acquire collaboration token resolved successfully.");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to acquire collaboration token - {ex}");
                promise.Reject(ErrorUnknown, "Failed to acquire collaboration token", ex);
            }
        }

        /// <summary>
        /// Releases a collaboration token.
        /// </summary>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void ReleaseCollaborationToken(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                logger.Info("Releasing collaboration token...");
                // Resolves with an empty string once the release completes.
                await mediaClient.ContentShareManager.ReleaseCollaborationTokenAsync()
                    .ConfigureAwait(false);
                promise.Resolve(string.Empty);
                logger.Info("Release collaboration token resolved successfully.");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to release collaboration token - {ex}");
                promise.Reject(ErrorUnknown, "Failed to release collaboration token", ex);
            }
        }

        /// <summary>
        /// Revokes a collaboration token.
        /// </summary>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void RevokeCollaborationToken(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                logger.Info("Revoking collaboration token...");
                var result = await mediaClient.ContentShareManager.RevokeCollaborationTokenAsync()
                    .ConfigureAwait(false);
                // Resolves with whatever value the revoke call returned.
                promise.Resolve(result);
                logger.Info("Revoking collaboration token resolved successfully.");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to revoke collaboration token - {ex}");
                promise.Reject(ErrorUnknown, "Failed to revoke collaboration token", ex);
            }
        }

        /// <summary>
        /// Requests RDC session
        /// </summary>
        /// <param name="jsonSettings">The RDC request settings JSON string</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void RdcRequest(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            string errorCode = string.Empty;
            Exception error = null;
            try
            {
                if (jsonSettings == null)
                {
                    throw new ArgumentNullException(nameof(jsonSettings));
                }

                // The full input is logged at trace level as compact JSON before any validation.
                logger.Trace("Called RdcRequest method with parameters : " + jsonSettings.ToString(Newtonsoft.Json.Formatting.None));

                // A missing controlleeGuid key reads as an empty string, which is rejected as
                // ArgumentException before any request is sent.
                var controlleeGuid = JObjectExtensions.ValueOrEmptyString(jsonSettings, "controlleeGuid");
                if (string.IsNullOrEmpty(controlleeGuid))
                {
                    throw new ArgumentException("controlleeGuid");
                }

                // The chain through CollaborationManager.RdcManager has no null checks, so a
                // missing manager throws and is rejected with E_EXCEPTION.
                await mediaClient.CollaborationManager.RdcManager.RequestAsync(new RdcRequestSettings { Guid = controlleeGuid })
                    .ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to request RDC session - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to request RDC session", error);
                }
            }
        }

        /// <summary>
        /// Releases RDC session
        /// </summary>
        /// <param name="jsonSettings">The RDC release settings JSON string</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void RdcRelease(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            string errorCode = string.Empty;
            Exception error = null;
            try
            {
                if (jsonSettings == null)
                {
                    throw new ArgumentNullException(nameof(jsonSettings));
                }

                logger.Trace("Called RdcRelease method with parameters : " + jsonSettings.ToString(Newtonsoft.Json.Formatting.None));

                // The key read here is guid, not controlleeGuid, and its value is passed straight
                // to ReleaseAsync.
                var guid = JObjectExtensions.ValueOrEmptyString(jsonSettings, "guid");
                if (string.IsNullOrEmpty(guid))
                {
                    throw new ArgumentException("guid");
                }

                await mediaClient.CollaborationManager.RdcManager.ReleaseAsync(guid)
                    .ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to release RDC session - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to update media flow state", error);
                }
            }
        }

        /// <summary>
        /// Grants RDC status
        /// </summary>
        /// <param name="jsonSettings">The RDC status settings JSON string</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void RdcGrantStatus(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            string errorCode = string.Empty;
            Exception error = null;
            try
            {
                if (jsonSettings == null)
                {
                    throw new ArgumentNullException(nameof(jsonSettings));
                }

                logger.Trace("Called RdcGrantStatus method with parameters : " + jsonSettings.ToString(Newtonsoft.Json.Formatting.None));
                var controllerGuid = JObjectExtensions.ValueOrEmptyString(jsonSettings, "controllerGuid");
                var grantStatusString = JObjectExtensions.ValueOrEmptyString(jsonSettings, "grantStatusType");
                // Enum.Parse runs before the guid check and ignores letter case, so a string that
                // differs from a member name only in case still parses, and so does a numeric
                // string. A missing or unknown status throws ArgumentException and rejects before
                // controllerGuid is checked.
                var grantStatusType = (ControlGrantStatusType) Enum.Parse(typeof(ControlGrantStatusType), grantStatusString, true);

                if (string.IsNullOrEmpty(controllerGuid))
                {
                    throw new ArgumentException("controllerGuid");
                }

                await mediaClient.CollaborationManager.RdcManager.GrantStatusAsync(new RdcGrantSettings { Guid = controllerGuid, Status = grantStatusType })
                    .ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to grant RDC status - {ex}");
                errorCode = ErrorException;
                error = ex;
            }
            finally
            {
                if (error != null)
                {
                    if (string.IsNullOrEmpty(errorCode))
                    {
                        errorCode = ErrorUnknown;
                    }

                    promise.Reject(errorCode, "Failed to grant RDC status", error);
                }
            }
        }

        /// <summary>
        /// Set debug options.
        /// </summary>
        /// <param name="options">JSON object for options</param>
        [ReactMethod]
        public async void DebugOptions(JObject options)
        {
            // A null options object is ignored silently. There is no promise, so results appear
            // only in the log.
            if (options == null)
            {
                return;
            }

            try
            {
                // An empty object such as {} has no values and only logs a warning.
                if (options.HasValues)
                {
                    List<PropertyObject> propertyOverrides = new List<PropertyObject>();
                    // Audio options take effect immediately through AudioSystemManager, one at a
                    // time, before any property overrides are sent.
                    if (options.ContainsKey("audioLogging"))
                    {
                        var audioLogging = options.ValueOrDefault("audioLogging", false);
                        await mediaClient.AudioSystemManager.SetAudioDebuggingModeAsync(audioLogging)
                            .ConfigureAwait(false);
                    }

                    if (options.ContainsKey("audioStateDumping"))
                    {
                        var audioStateDumping = options.ValueOrDefault("audioStateDumping", false);
                        await mediaClient.AudioSystemManager.SetAudioStateDumpingModeAsync(audioStateDumping)
                            .ConfigureAwait(false);
                    }

                    // Video options are collected as PropertyObject overrides: each pairs the name
                    // of a PropertyKey member with a boolean VariantObject. The videoLogging key,
                    // for example, produces an override keyed by the name of
                    // PropertyKey.EnableVideoDebugging.
                    if (options.ContainsKey("videoLogging"))
                    {
                        var propertyObject = GetDebugOptionPropertyObject(options, "videoLogging", PropertyKey.EnableVideoDebugging.ToString());
                        if (propertyObject != null) propertyOverrides.Add(propertyObject);
                    }

                    if (options.ContainsKey("enableVideoRendering"))
                    {
                        var propertyObject = GetDebugOptionPropertyObject(options, "enableVideoRendering", PropertyKey.EnableVideoRendering.ToString());
                        if (propertyObject != null) propertyOverrides.Add(propertyObject);
                    }

                    if (options.ContainsKey("enableVideoPresenting"))
                    {
                        var propertyObject = GetDebugOptionPropertyObject(options, "enableVideoPresenting", PropertyKey.EnableVideoPresenting.ToString());
                        if (propertyObject != null) propertyOverrides.Add(propertyObject);
                    }

                    // Set the individual debug options
                    if (propertyOverrides.Any())
                    {
                        // Overrides are sent one at a time. A false result or an exception for one
                        // override is logged, and the loop moves on to the rest.
                        foreach (var propertyObject in propertyOverrides)
                        {
                            try
                            {
                                var success = await mediaClient.SetPropertyAsync(propertyObject)
                                    .ConfigureAwait(false);
                                if (!success) 
                                {
                                    logger.Warn($"Failed to set property {propertyObject.Key} - Media client did not set the property value.");
                                }
                            } 
                            catch (Exception ex) 
                            {
                                logger.Error($"Failed to set property {propertyObject.Key} - {ex}");
                            }
                        }
                    }
                    else 
                    {
                        // This branch is also reached when only audio keys were given, because
                        // audio settings are applied directly and never added to the override
                        // list.
                        logger.Warn("No expected debugging options were specified.");
                    }
                }
                else 
                {
                    logger.Warn("No debugging options were specified.");
                }
            }
            catch (Exception ex)
            {
                // An exception from one of the audio calls lands here and stops the remaining
                // options, because only the per-property loop has its own catch.
                logger.Error($"Failed set debug options - {ex}");
            }
        }

        /// <summary>
        /// Send private command.
        /// </summary>
        /// <param name="command">The private command</param>
        /// <param name="commandParameter">The parameter</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void SendCommand(string command, VariantObject commandParameter, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Resolves with whether the client reported the command as handled. A command that
                // was not handled resolves false rather than rejecting.
                bool handled = await mediaClient.SendCommandAsync(command, commandParameter)
                    .ConfigureAwait(false);
                logger.Info((handled ? $"Send command {command} was handled." : $"Send command {command} was not handled."));
                promise.Resolve(handled);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to send command - {ex}");
                promise.Reject("Failed to send command", ex);
            }
        }

        /// <summary>
        /// Send audio device statistics.
        /// </summary>
        /// <param name="jsonData">Audio statistics JSON string</param>
        [ReactMethod]
        public async void SendAudioDeviceStatistics(JObject jsonData)
        {
            try
            {
                // Statistics that cannot be parsed yield null and are dropped without any event.
                // Library errors are only logged.
                var statistics = SerializationHelpers.ParseAudioDeviceStatistics(jsonData);
                if (statistics != null)
                {
                    await mediaClient.SendAudioDeviceStatisticsAsync(statistics).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                logger.Error($"SendAudioDeviceStatistics failed - {ex}");
            }
        }

        /// <summary>
        /// Requests media session statistics - Use MediaSessionStatisticsEvent event to get response data
        /// </summary>
        [ReactMethod]
        public async void RequestMediaSessionStatistics()
        {
            try
            {
                // The statistics are not returned by this call. They arrive through
                // DiagnosticsManager.MediaSessionStatsReceived, which OnMediaSessionStatsReceived
                // forwards to JS.
                await mediaClient.DiagnosticsManager.RequestMediaSessionStatisticsAsync()
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to request media session statistics - {ex}");
            }
        }

        /// <summary>
        /// Requests local media session statistics - Use MediaSessionStatisticsEvent event to get response data
        /// </summary>
        [ReactMethod]
        public async void RequestLocalMediaSessionStatistics()
        {
            try
            {
                // Same delivery as RequestMediaSessionStatistics: the data comes back through the
                // statistics event, and failures are only logged.
                await mediaClient.DiagnosticsManager.RequestLocalMediaSessionStatisticsAsync()
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to request local media session statistics - {ex}");
            }
        }

        /// <summary>
        /// Requests remote media session statistics - Use MediaSessionStatisticsEvent event to get response data
        /// </summary>
        [ReactMethod]
        public async void RequestRemoteMediaSessionStatistics()
        {
            try
            {
                // The remote variant follows the same request-then-event flow, with failures only
                // logged.
                await mediaClient.DiagnosticsManager.RequestRemoteMediaSessionStatisticsAsync()
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to request remote media session statistics - {ex}");
            }
        }

        /// <summary>
        /// Requests media session statistics - Use MediaSessionStatisticsEvent event to get response data
        /// </summary>
        /// <param name="request">The media session statistics request</param>
        [ReactMethod]
        public async void RequestFilteredMediaSessionStatistics(MediaSessionStatsRequest request)
        {
            try
            {
                // A null request falls back to the unfiltered overload.
                if (request != null)
                {
                    await mediaClient.DiagnosticsManager.RequestMediaSessionStatisticsAsync(request)
                        .ConfigureAwait(false);
                }
                else 
                {
                    await mediaClient.DiagnosticsManager.RequestMediaSessionStatisticsAsync()
                        .ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to request media session statistics - {ex}");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Subscribe to MediaClient events.
        /// </summary>
        private void SubscribeToMediaClientEvents()
        {
            // Subscription requires a client. Existing handlers are removed first, because a C#
            // event keeps duplicate subscriptions, and each duplicate would dispatch the same JS
            // event again.
            AssertMediaClient();
            UnsubscribeFromMediaClientEvents();

            // Life-cycle events
            mediaClient.StateChangedEvent += OnMediaClientStateChangedEvent;
            mediaClient.InitializingEvent += OnMediaClientInitializingEvent;
            mediaClient.InitializedEvent += OnMediaClientInitializedEvent;
            mediaClient.DeinitializingEvent += OnMediaClientDeinitializingEvent;
            mediaClient.DeinitializedEvent += OnMediaClientDeinitializedEvent;
            mediaClient.FailedEvent += OnMediaClientFailedEvent;

            // Video capturer events
            mediaClient.CaptureEvent += OnMediaClientCaptureEvent;

            // Media session events
            mediaClient.MediaSessionStateChangedEvent += OnMediaSessionStateChangedEvent;
            mediaClient.ConnectingEvent += OnMediaSessionConnectingEvent;
            mediaClient.ConnectedEvent += OnMediaSessionConnectedEvent;
            mediaClient.DisconnectingEvent += OnMediaSessionDisconnectingEvent;
            mediaClient.DisconnectedEvent += OnMediaSessionDisconnectedEvent;
            mediaClient.MediaDeviceAttachedEvent += OnMediaSessionMediaDeviceAttachedEvent;
            mediaClient.MediaDeviceErrorEvent += OnMediaSessionMediaDeviceErrorEvent;

            // Media flow events
            mediaClient.LocalAudioEvent += OnMediaSessionLocalAudioEvent;
            mediaClient.LocalVideoEvent += OnMediaSessionLocalVideoEvent;
            mediaClient.RemoteAudioEvent += OnMediaSessionRemoteAudioEvent;
            mediaClient.RemoteVideoEvent += OnMediaSessionRemoteVideoEvent;
            mediaClient.ContentStreamEvent += OnMediaSessionContentStreamEvent;
            mediaClient.MediaLostEvent += OnMediaSessionMediaLostEvent;
            mediaClient.MediaRecoveredEvent += OnMediaSessionMediaRecoveredEvent;
            mediaClient.MediaDegradationEvent += OnMediaSessionMediaDegradationEvent;
            mediaClient.VideoResourcesLimitedEvent += OnVideoResourcesLimitedEvent;
            mediaClient.VideoQualityIndexChangedEvent += OnVideoQualityIndexChangedEvent;
            mediaClient.VideoStreamLayoutChangedEvent += OnVideoStreamLayoutChangedEvent;

            // Analytics events
            mediaClient.AnalyticsDataEvent += OnAnalyticsDataEvent;

            // Media streaming/rendering events
            mediaClient.MediaStreamManager.StreamAttachEvent += OnMediaStreamAttachedEvent;
            mediaClient.MediaStreamManager.StreamUpdateEvent += OnMediaStreamUpdateEvent;
            mediaClient.MediaStreamManager.StreamSourceUpdateEvent += OnMediaStreamSourceUpdateEvent;
            mediaClient.MediaStreamManager.StreamDetachEvent += OnMediaStreamDetachEvent;

            // Participant streaming/rendering events
            mediaClient.ParticipantStreamManager.ParticipantStreamAttachEvent += OnParticipantStreamAttachedEvent;
            mediaClient.ParticipantStreamManager.ParticipantStreamUpdateEvent += OnParticipantStreamUpdateEvent;
            mediaClient.ParticipantStreamManager.ParticipantStreamDetachEvent += OnParticipantStreamDetachEvent;

            // Device manager events
            mediaClient.DeviceManager.DeviceChangeEvent += OnMediaDeviceEvent;
            mediaClient.DeviceManager.HardwareAudioMuteEvent += OnHardwareAudioMuteEvent;

            // Content Share events
            mediaClient.ContentShareManager.DisplayDeviceChangeEvent += OnDisplayDeviceEvent;
            mediaClient.ContentShareManager.ContentShareEvent += OnContentShareEvent;
            mediaClient.ContentShareManager.AudioContentShareEvent += OnAudioShareEvent;
            mediaClient.ContentShareManager.CollaborationTokenEvent += OnCollaborationTokenEvent;
            mediaClient.ContentShareManager.CollaborationTokenRevokeCompletedEvent += OnCollaborationTokenRevokeCompletedEvent;

            // Video Share events
            mediaClient.CollaborationManager.RdcManager.SessionUpdated += OnRdcSessionUpdated;
            mediaClient.CollaborationManager.VideoShareSessionManager.Open += OnVideoShareSessionOpen;
            mediaClient.CollaborationManager.VideoShareSessionManager.Close += OnVideoShareSessionClose;
            mediaClient.CollaborationManager.VideoShareSessionManager.Play += OnVideoShareSessionPlay;
            mediaClient.CollaborationManager.VideoShareSessionManager.Pause += OnVideoShareSessionPause;

            // Diagnostics
            if (mediaClient.DiagnosticsManager != null)
            {
                mediaClient.DiagnosticsManager.MediaSessionStatsReceived += OnMediaSessionStatsReceived;
            }

            // The diagnostics, video effects, audio conference and media capture handlers are
            // attached only when their managers are present. The other managers above are
            // dereferenced directly, so a null one makes this method throw.
            if (mediaClient.VideoEffectsManager != null)
            {
                mediaClient.VideoEffectsManager.VideoEffectsEvent += OnVideoEffectsEvent;
            }
            
            if (mediaClient.AudioConferenceManager != null)
            {
                mediaClient.AudioConferenceManager.AudioConferenceEvent += OnAudioConferenceEvent;
            }

            if (mediaClient.MediaCaptureManager != null)
            {
                mediaClient.MediaCaptureManager.PhotoCaptureToFileCompletedEvent += OnPhotoCaptureToFileCompletedEvent;
            }
        }

        /// <summary>
        /// Unsubscribe from MediaClient events
        /// </summary>
        private void UnsubscribeFromMediaClientEvents()
        {
            // Returns at once when there is no client. Both SubscribeToMediaClientEvents, before
            // attaching, and DestroyMediaClient, during teardown, call it.
            if (mediaClient == null)
            {
                return;
            }

            // Life-cycle events
            mediaClient.StateChangedEvent -= OnMediaClientStateChangedEvent;
            mediaClient.InitializingEvent -= OnMediaClientInitializingEvent;
            mediaClient.InitializedEvent -= OnMediaClientInitializedEvent;
            mediaClient.DeinitializingEvent -= OnMediaClientDeinitializingEvent;
            mediaClient.DeinitializedEvent -= OnMediaClientDeinitializedEvent;
            mediaClient.FailedEvent -= OnMediaClientFailedEvent;

            // Video capturer events
            mediaClient.CaptureEvent -= OnMediaClientCaptureEvent;

            // Media session events
            mediaClient.MediaSessionStateChangedEvent -= OnMediaSessionStateChangedEvent;
            mediaClient.ConnectingEvent -= OnMediaSessionConnectingEvent;
            mediaClient.ConnectedEvent -= OnMediaSessionConnectedEvent;
            mediaClient.DisconnectingEvent -= OnMediaSessionDisconnectingEvent;
            mediaClient.DisconnectedEvent -= OnMediaSessionDisconnectedEvent;
            mediaClient.MediaDeviceAttachedEvent -= OnMediaSessionMediaDeviceAttachedEvent;
            mediaClient.MediaDeviceErrorEvent -= OnMediaSessionMediaDeviceErrorEvent;

            // Media flow events
            mediaClient.LocalAudioEvent -= OnMediaSessionLocalAudioEvent;
            mediaClient.LocalVideoEvent -= OnMediaSessionLocalVideoEvent;
            mediaClient.RemoteAudioEvent -= OnMediaSessionRemoteAudioEvent;
            mediaClient.RemoteVideoEvent -= OnMediaSessionRemoteVideoEvent;
            mediaClient.ContentStreamEvent -= OnMediaSessionContentStreamEvent;
            mediaClient.MediaLostEvent -= OnMediaSessionMediaLostEvent;
            mediaClient.MediaRecoveredEvent -= OnMediaSessionMediaRecoveredEvent;
            mediaClient.MediaDegradationEvent -= OnMediaSessionMediaDegradationEvent;
            mediaClient.VideoResourcesLimitedEvent -= OnVideoResourcesLimitedEvent;
            mediaClient.VideoQualityIndexChangedEvent -= OnVideoQualityIndexChangedEvent;
            mediaClient.VideoStreamLayoutChangedEvent -= OnVideoStreamLayoutChangedEvent;

            // Analytics events
            mediaClient.AnalyticsDataEvent -= OnAnalyticsDataEvent;

            // Media streaming/rendering events
            mediaClient.MediaStreamManager.StreamAttachEvent -= OnMediaStreamAttachedEvent;
            mediaClient.MediaStreamManager.StreamUpdateEvent -= OnMediaStreamUpdateEvent;
            mediaClient.MediaStreamManager.StreamSourceUpdateEvent -= OnMediaStreamSourceUpdateEvent;
            mediaClient.MediaStreamManager.StreamDetachEvent -= OnMediaStreamDetachEvent;

            // Participant streaming/rendering events
            mediaClient.ParticipantStreamManager.ParticipantStreamAttachEvent -= OnParticipantStreamAttachedEvent;
            mediaClient.ParticipantStreamManager.ParticipantStreamUpdateEvent -= OnParticipantStreamUpdateEvent;
            mediaClient.ParticipantStreamManager.ParticipantStreamDetachEvent -= OnParticipantStreamDetachEvent;

            // Device manager events
            if (mediaClient.DeviceManager != null)
            {
                mediaClient.DeviceManager.DeviceChangeEvent -= OnMediaDeviceEvent;
                mediaClient.DeviceManager.HardwareAudioMuteEvent -= OnHardwareAudioMuteEvent;
            }

            // Content Share events
            if (mediaClient.ContentShareManager != null)
            {
                mediaClient.ContentShareManager.DisplayDeviceChangeEvent -= OnDisplayDeviceEvent;
                mediaClient.ContentShareManager.ContentShareEvent -= OnContentShareEvent;
                mediaClient.ContentShareManager.AudioContentShareEvent -= OnAudioShareEvent;
                mediaClient.ContentShareManager.CollaborationTokenEvent -= OnCollaborationTokenEvent;
                mediaClient.ContentShareManager.CollaborationTokenRevokeCompletedEvent -= OnCollaborationTokenRevokeCompletedEvent;
            }

            // Video Share events
            if (mediaClient.CollaborationManager != null)
            {
                if (mediaClient.CollaborationManager.RdcManager != null)
                {
                    mediaClient.CollaborationManager.RdcManager.SessionUpdated -= OnRdcSessionUpdated;
                }

                if (mediaClient.CollaborationManager.VideoShareSessionManager != null)
                {
                    mediaClient.CollaborationManager.VideoShareSessionManager.Open -= OnVideoShareSessionOpen;
                    mediaClient.CollaborationManager.VideoShareSessionManager.Close -= OnVideoShareSessionClose;
                    mediaClient.CollaborationManager.VideoShareSessionManager.Play -= OnVideoShareSessionPlay;
                    mediaClient.CollaborationManager.VideoShareSessionManager.Pause -= OnVideoShareSessionPause;
                }
            }

            // Diagnostics
            if (mediaClient.DiagnosticsManager != null)
            {
                mediaClient.DiagnosticsManager.MediaSessionStatsReceived -= OnMediaSessionStatsReceived;
            }

            if (mediaClient.VideoEffectsManager != null)
            {
                mediaClient.VideoEffectsManager.VideoEffectsEvent -= OnVideoEffectsEvent;
            }

            if (mediaClient.AudioConferenceManager != null)
            {
                mediaClient.AudioConferenceManager.AudioConferenceEvent -= OnAudioConferenceEvent;
            }

            // Media capture manager events
            if (mediaClient.MediaCaptureManager != null)
            {
                mediaClient.MediaCaptureManager.PhotoCaptureToFileCompletedEvent -= OnPhotoCaptureToFileCompletedEvent;
            }
        }

        /// <summary>
        /// Dispatches media client state change event
        /// </summary>
        private void OnMediaClientStateChangedEvent(object sender, MediaClientStateChangedEventArgs e)
        {
            // Both states are sent as MediaClientState member names under oldState and newState
            // inside a JSON string.
            var json = new JObject { {"oldState", e.OldValue.ToString() }, {"newState", e.NewValue.ToString()} };

            logger.Info($"EVENT: MEDIA_CLIENT_STATE_CHANGED [{e.OldValue} -> {e.NewValue}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.StateChanged);
            ev.Dispatch(Context, json.ToString());
        }

        /// <summary>
        /// Dispatches media client initializing event
        /// </summary>
        private void OnMediaClientInitializingEvent(object sender, MediaClientInitializingEventArgs e)
        {
            logger.Trace("EVENT: MEDIA_CLIENT_INITIALIZING");
            var ev = new WelvoNorEvent(SeldaNixEventType.Initializing);
            // The Initializing event carries a null payload, whereas Deinitializing sends an empty
            // object.
            ev.Dispatch(Context, null);
        }

        /// <summary>
        /// Dispatches media client initialized event
        /// </summary>
        private void OnMediaClientInitializedEvent(object sender, MediaClientInitializedEventArgs e) 
        {
            // On success, Initialized carries the whole event args object as its payload. The
            // success log shows the result's exception message instead of the facade details when
            // the result carries one.
            if (e.Result.Success)
            {
                // A null facade settings object is replaced with a default one so the log line can
                // read Name and CreateType.
                var facadeSettings = e.MediaClientInfo.MediaFacadeSettings ?? new MediaFacadeSettings();
                logger.Trace(e.Result.Exception == null ? 
                    $"EVENT: MEDIA_CLIENT_INITIALIZED[{facadeSettings.Name}, {facadeSettings.CreateType}]" 
                    : $"EVENT: MEDIA_CLIENT_INITIALIZED [{e.Result.Exception.Message}]");
                var ev = new WelvoNorEvent(SeldaNixEventType.Initialized);
                ev.Dispatch(Context, e);
            }
            else
            {
                var error = e.Result.Exception?.Message ?? "Unknown initialization error";
                logger.Error(e.Result.Exception == null ? 
                    "EVENT: MEDIA_CLIENT_INITIALIZATION_FAILED" : 
                    $"EVENT: MEDIA_CLIENT_INITIALIZATION_FAILED [{error}]");
                // On failure the client is destroyed before JS is notified. By the time
                // InitializationFailed arrives, IsMediaControllerCreated is false and Init can run
                // again.
                DestroyMediaClient();

                var ev = new WelvoNorEvent(SeldaNixEventType.InitializationFailed);
                ev.Dispatch(Context, error);
            }
        }

        /// <summary>
        /// Dispatches media client deinitializing event
        /// </summary>
        private void OnMediaClientDeinitializingEvent(object sender, MediaClientDeinitializingEventArgs e)
        {
            logger.Trace("EVENT: MEDIA_CLIENT_DEINITIALIZING");
            var ev = new WelvoNorEvent(SeldaNixEventType.Deinitializing);
            // The payload is an empty object, matching the other lifecycle events that send no
            // data.
            ev.Dispatch(Context, new object());
        }

        /// <summary>
        /// Dispatches media client deinitialized event
        /// </summary>
        private void OnMediaClientDeinitializedEvent(object sender, MediaClientDeinitializedEventArgs e)
        {
            // Success and failure differ only in what is logged. Both destroy the client and
            // dispatch Deinitialized, so JS receives no separate deinitialization-failure event.
            if (e.Result.Success)
            {
                logger.Trace(e.Result.Exception == null ? 
                    "EVENT: MEDIA_CLIENT_DEINITIALIZED" : 
                    $"EVENT: MEDIA_CLIENT_DEINITIALIZED [{e.Result.Exception.Message}]");
            }
            else
            {
                logger.Trace(e.Result.Exception == null ? 
                    "EVENT: MEDIA_CLIENT_DEINITIALIZATION_FAILED" : 
                    $"EVENT: MEDIA_CLIENT_DEINITIALIZATION_FAILED [{e.Result.Exception.Message}]");
            }

            DestroyMediaClient();

            var ev = new WelvoNorEvent(SeldaNixEventType.Deinitialized);
            ev.Dispatch(Context, new object());
        }

        /// <summary>
        /// Dispatches media client failed event
        /// </summary>
        private void OnMediaClientFailedEvent(object sender, MediaFailedEventArgs e)
        {
            logger.Trace("EVENT: MEDIA_CLIENT_FAILED");
            // The client is torn down before Failed is dispatched, which leaves the module ready
            // for a fresh Init.
            DestroyMediaClient();

            var ev = new WelvoNorEvent(SeldaNixEventType.Failed);
            ev.Dispatch(Context, new object());
        }

        /// <summary>
        /// Dispatches media client capture event
        /// </summary>
        private void OnMediaClientCaptureEvent(object sender, VideoCaptureEventArgs e)
        {
            var captureInfo = e.CaptureInfo;
            // Started, Stopped and Failed each map to their own event, and any other capture state
            // is also reported as CaptureFailed. Every branch sends the full capture info as a
            // JObject.
            switch (captureInfo.CaptureState)
            {
                case VideoCaptureState.Started:
                {
                    logger.Info($"EVENT: CAPTURER_STARTED [{e.CaptureInfo.VideoCaptureFramework}, {e.CaptureInfo.FallbackState}, {e.CaptureInfo.Resolution}, {e.CaptureInfo.DeviceId}]");
                    var ev = new WelvoNorEvent(SeldaNixEventType.CaptureStarted);
                    ev.Dispatch(Context, JObject.FromObject(captureInfo));
                    break;
                }
                case VideoCaptureState.Stopped:
                {
                    logger.Info($"EVENT: CAPTURER_STOPPED [{e.CaptureInfo.DeviceId}]");
                    var ev = new WelvoNorEvent(SeldaNixEventType.CaptureStopped);
                    ev.Dispatch(Context, JObject.FromObject(captureInfo));
                    break;
                }
                case VideoCaptureState.Failed:
                {
                    logger.Info($"EVENT: CAPTURER_FAILED [{e.CaptureInfo.CaptureError}, {e.CaptureInfo.VideoCaptureFramework}, {e.CaptureInfo.Resolution}, {e.CaptureInfo.DeviceId}]]");
                    var ev = new WelvoNorEvent(SeldaNixEventType.CaptureFailed);
                    ev.Dispatch(Context, JObject.FromObject(captureInfo));
                    break;
                }
                default:
                {
                    logger.Info($"EVENT: CAPTURER_UNKNOWN [{e.CaptureInfo.CaptureError}]");
                    var ev = new WelvoNorEvent(SeldaNixEventType.CaptureFailed);
                    ev.Dispatch(Context, JObject.FromObject(captureInfo));
                    break;
                }
            }
        }

        /// <summary>
        /// Dispatches media session state change event
        /// </summary>
        private void OnMediaSessionStateChangedEvent(object sender, MediaSessionStateChangedEventArgs e)
        {
            // Same payload shape as the client state change: oldState and newState
            // MediaSessionState member names in a JSON string.
            var json = new JObject { {"oldState", e.OldValue.ToString() }, {"newState", e.NewValue.ToString()} };

            logger.Info($"EVENT: MEDIA_SESSION_STATE_CHANGED [{e.OldValue} -> {e.NewValue}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.MediaSessionStateChanged);
            ev.Dispatch(Context, json.ToString());
        }

        /// <summary>
        /// Dispatches media session connecting event
        /// </summary>
        private void OnMediaSessionConnectingEvent(object sender, MediaSessionConnectingEventArgs e)
        {
            logger.Trace("EVENT: MEDIA_SESSION_CONNECTING");

            // The connect settings are serialized by SerializationHelpers and sent as JSON text.
            // The Connected handler below sends the same shape.
            JObject json = SerializationHelpers.SerializeMediaSessionConnectSettings(e.Settings); 

            var ev = new WelvoNorEvent(SeldaNixEventType.Connecting);
            ev.Dispatch(Context, json.ToString());
        }

        /// <summary>
        /// Dispatches media session connected event
        /// </summary>
        private void OnMediaSessionConnectedEvent(object sender, MediaSessionConnectedEventArgs e)
        {
            if (e.Result.Success)
            {
                logger.Trace("EVENT: MEDIA_SESSION_CONNECTED");
                JObject json = SerializationHelpers.SerializeMediaSessionConnectSettings(e.Settings);

                var ev = new WelvoNorEvent(SeldaNixEventType.Connected);
                ev.Dispatch(Context, json.ToString());
            }
            else
            {
                var error = e.Result.Exception?.Message ?? "Unknown connection error";
                logger.Trace(e.Result.Exception != null ? 
                    $"EVENT: MEDIA_SESSION_CONNECTED_FAILED - {error}" : 
                    "EVENT: MEDIA_SESSION_CONNECTED_FAILED - Unknown Error");
                // A failed connection clears mediaSession before ConnectionFailed is sent, so
                // StartPresentation refuses to run afterwards. Only the message text is sent, with
                // a fixed fallback when the result has no exception.
                DestroyMediaSession();

                var ev = new WelvoNorEvent(SeldaNixEventType.ConnectionFailed);
                ev.Dispatch(Context, error);
            }
        }

        /// <summary>
        /// Dispatches media session disconnecting event
        /// </summary>
        private void OnMediaSessionDisconnectingEvent(object sender, MediaSessionDisconnectingEventArgs e) 
        {
            logger.Trace("EVENT: MEDIA_SESSION_DISCONNECTING");
            var ev = new WelvoNorEvent(SeldaNixEventType.Disconnecting);
            ev.Dispatch(Context, new object());
        }

        /// <summary>
        /// Dispatches media session disconnected event
        /// </summary>
        private void OnMediaSessionDisconnectedEvent(object sender, MediaSessionDisconnectedEventArgs e) 
        {
            if (e.Result.Success)
            {
                logger.Info("EVENT: MEDIA_SESSION_DISCONNECTED");
                // The direction and reason from DisconnectInfo are sent as enum names inside a
                // JSON string.
                JObject json = new JObject
                {
                    { "direction", e.DisconnectInfo.Direction.ToString() },
                    { "reason", e.DisconnectInfo.Reason.ToString() }
                };

                var ev = new WelvoNorEvent(SeldaNixEventType.Disconnected);
                ev.Dispatch(Context, json.ToString());
            }
            else
            {
                // The message is chosen in steps. A null Result.Message gives "Media session
                // disconnect error". An empty or whitespace message falls through to the
                // exception's message, or to "Unknown Error" when there is no exception. For a
                // Message of "" and an exception whose message is "timeout", JS receives
                // "timeout".
                var errorMessage = e.Result.Message ?? "Media session disconnect error";
                if (string.IsNullOrWhiteSpace(errorMessage))
                {
                    errorMessage = e.Result.Exception?.Message ?? "Unknown Error";
                }
                logger.Info($"EVENT: MEDIA_SESSION_DISCONNECTED - {errorMessage}");
                
                var ev = new WelvoNorEvent(SeldaNixEventType.DisconnectFailed);
                ev.Dispatch(Context, errorMessage);
            }
            // The session reference is cleared whatever the outcome, including a failed
            // disconnect.
            DestroyMediaSession();
        }

        /// <summary>
        /// Dispatches media device attached event during media session
        /// </summary>
        private void OnMediaSessionMediaDeviceAttachedEvent(object sender, MediaDeviceAttachedEventArgs eventArgs)
        {
            // Null args are dropped without an event. Otherwise the args object itself is
            // serialized as the payload.
            if (eventArgs == null)
            {
                return;
            }

            logger.Info($"EVENT: MEDIA_DEVICE_ATTACHED[{eventArgs.DeviceId}, {eventArgs.DeviceType}, {eventArgs.DeviceAttachResult}, {eventArgs.DeviceAttachError}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.MediaDeviceAttached);
            ev.Dispatch(Context, JObject.FromObject(eventArgs));
        }

        /// <summary>
        /// Dispatches media device error during media session event
        /// </summary>
        private void OnMediaSessionMediaDeviceErrorEvent(object sender, MediaDeviceErrorEventArgs eventArgs)
        {
            if (eventArgs == null)
            {
                return;
            }

            logger.Error($"EVENT: MEDIA_DEVICE_ERROR[{eventArgs.DeviceId}, {eventArgs.DeviceName}, {eventArgs.DeviceType}, {eventArgs.DeviceError}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.MediaDeviceError);
            ev.Dispatch(Context, JObject.FromObject(eventArgs));
        }

        /// <summary>
        /// Dispatches media session local audio event
        /// </summary>
        private void OnMediaSessionLocalAudioEvent(object sender, LocalAudioEventArgs e) 
        {
            logger.Info(e.IsMuted ? "EVENT: LOCAL_AUDIO_MUTED" : "EVENT: LOCAL_AUDIO_UNMUTED");
            // Muted and unmuted go to separate event types with an empty-object payload, so JS
            // tells them apart by event name only.
            if (e.IsMuted)
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.AudioMuted);
                ev.Dispatch(Context, new object());
            }
            else 
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.AudioUnmuted);
                ev.Dispatch(Context, new object());
            }
        }

        /// <summary>
        /// Dispatches media session local video event
        /// </summary>
        private void OnMediaSessionLocalVideoEvent(object sender, LocalVideoEventArgs e) 
        {
            logger.Info(e.IsMuted ? "EVENT: LOCAL_VIDEO_MUTED" : "EVENT: LOCAL_VIDEO_UNMUTED");
            if (e.IsMuted)
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.VideoMuted);
                ev.Dispatch(Context, new object());
            }
            else 
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.VideoUnmuted);
                ev.Dispatch(Context, new object());
            }
        }

        /// <summary>
        /// Dispatches media session remote audio event
        /// </summary>
        private void OnMediaSessionRemoteAudioEvent(object sender, RemoteAudioEventArgs e) 
        {
            logger.Info(e.Enabled ? "EVENT: REMOTE_AUDIO_ENABLED" : "EVENT: REMOTE_AUDIO_DISABLED");
            // The remote audio, remote video and content stream handlers send null payloads,
            // whereas the local audio and video handlers send an empty object.
            if (e.Enabled)
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.RemoteAudioEnabled);
                ev.Dispatch(Context, null);
            }
            else 
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.RemoteAudioDisabled);
                ev.Dispatch(Context, null);
            }
        }

        /// <summary>
        /// Dispatches media session remote video event
        /// </summary>
        private void OnMediaSessionRemoteVideoEvent(object sender, RemoteVideoEventArgs e) 
        {
            logger.Info(e.Enabled ? "EVENT: REMOTE_VIDEO_ENABLED" : "EVENT: REMOTE_VIDEO_DISABLED");
            if (e.Enabled)
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.RemoteVideoEnabled);
                ev.Dispatch(Context, null);
            }
            else 
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.RemoteVideoDisabled);
                ev.Dispatch(Context, null);
            }
        }

        /// <summary>
        /// Dispatches media session content share state event
        /// </summary>
        private void OnMediaSessionContentStreamEvent(object sender, ContentStreamEventArgs e)
        {
            logger.Info(e.Enabled ? "EVENT: CONTENT_STREAM_ENABLED" : "EVENT: CONTENT_STREAM_DISABLED");
            if (e.Enabled)
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.ContentStreamEnabled);
                ev.Dispatch(Context, null);
            }
            else
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.ContentStreamDisabled);
                ev.Dispatch(Context, null);
            }
        }

        /// <summary>
        /// Dispatches media session lost media event
        /// </summary>
        private void OnMediaSessionMediaLostEvent(object sender, MediaLostEventArgs e) 
        {
            logger.Info($"EVENT: MEDIA_LOST [{e.EventType}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.MediaLost);
            // The payload is the event type's enum name as a string. The recovered handler below
            // uses the same shape.
            ev.Dispatch(Context, e.EventType.ToString());
        }

        /// <summary>
        /// Dispatches media session recovered media event
        /// </summary>
        private void OnMediaSessionMediaRecoveredEvent(object sender, MediaRecoveredEventArgs e) 
        {
            logger.Info($"EVENT: MEDIA_RECOVERED [{e.EventType}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.MediaRecovered);
            ev.Dispatch(Context, e.EventType.ToString());
        }

        /// <summary>
        /// Dispatches media session media degradation event
        /// </summary>
        private void OnMediaSessionMediaDegradationEvent(object sender, MediaDegradationEventArgs e) 
        {
            // Events with a null or empty degradation list are dropped. Otherwise the whole args
            // object is serialized once and used for both the log line and the payload.
            if (e?.Degradations == null || e.Degradations.Count == 0)
            {
                return;
            }

            var result = JsonConvert.SerializeObject(e);
            logger.Info($"EVENT: MEDIA_DEGRADATION [{result}]");

            var ev = new WelvoNorEvent(SeldaNixEventType.MediaDegradation);
            ev.Dispatch(Context, result);
        }

        /// <summary>
        /// Dispatches when the number of allocated video resources is limited
        /// </summary>
        private void OnVideoResourcesLimitedEvent(object sender, VideoResourcesLimitedEventArgs eventArgs)
        {
            logger.Info($"EVENT: VIDEO_RESOURCES_LIMITED - {eventArgs.LimitReason}");
            var ev = new WelvoNorEvent(SeldaNixEventType.VideoResourcesLimited);
            // The whole args object, including LimitReason, is forwarded as JSON.
            ev.Dispatch(Context, JObject.FromObject(eventArgs));
        }

        /// <summary>
        /// Dispatches when the video quality index is changed
        /// </summary>
        private void OnVideoQualityIndexChangedEvent(object sender, VideoQualityIndexChangedEventArgs e)
        {
            logger.Info($"EVENT: VIDEO_QUALITY_INDEX_CHANGED[{e.NewValue},{e.Reason}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.VideoQualityIndexChangedEvent);
            // The args are forwarded as JSON, including NewValue and Reason, which the log line
            // also shows.
            ev.Dispatch(Context, JObject.FromObject(e));
        }

        /// <summary>
        /// Dispatches when the media video stream layout is changed
        /// </summary>
        private void OnVideoStreamLayoutChangedEvent(object sender, VideoStreamLayoutChangedEventArgs e)
        {
            logger.Info($"EVENT: VIDEO_STREAM_LAYOUT_CHANGED[{e.Settings?.Name},{e.Settings?.VideoQualityIndex}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.VideoStreamLayoutChangedEvent);
            // Null settings are sent as a null payload rather than an empty object.
            ev.Dispatch(Context, e.Settings != null ? JObject.FromObject(e.Settings) : null);
        }

        /// <summary>
        /// Dispatches when analytics data is received
        /// </summary>
        private void OnAnalyticsDataEvent(object sender, AnalyticsDataEventArgs eventArgs)
        {
            logger.Info($"EVENT: ANALYTICS_DATA - {eventArgs.Data}");
            var ev = new WelvoNorEvent(SeldaNixEventType.AnalyticsData);
            // The args are forwarded as JSON, and the Data value is also written to the log.
            ev.Dispatch(Context, JObject.FromObject(eventArgs));
        }

        /// <summary>
        /// Dispatches media stream attach event
        /// </summary>
        private void OnMediaStreamAttachedEvent(object sender, MediaStreamAttachEventArgs e) 
        {
            // Malformed args or a None stream type throw ArgumentException from the handler
            // instead of dispatching. The exception goes back to the code that raised the event,
            // and JS receives nothing. The update and detach handlers apply the same checks.
            if (e?.StreamInfo == null)
            {
                throw new ArgumentException("Media stream attached event received with invalid event arguments...");
            }

            if (e.StreamInfo.MediaStreamType == MediaStreamType.None)
            {
                throw new ArgumentException("Media stream attached event received with None stream type...");
            }

            logger.Info($"EVENT: MEDIA_STREAM_ATTACHED [{e.StreamKey}, {e.SequenceNumber}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.StreamAttached);
            ev.Dispatch(Context, JObject.FromObject(e));
        }

        /// <summary>
        /// Dispatches media stream updated event
        /// </summary>
        private void OnMediaStreamUpdateEvent(object sender, MediaStreamUpdateEventArgs e)
        {
            if (e?.StreamInfo == null)
            {
                throw new ArgumentException("Media stream updated event received with invalid event arguments...");
            }

            if (e.StreamInfo.MediaStreamType == MediaStreamType.None)
            {
                throw new ArgumentException("Media stream updated event received with None stream type...");
            }

            logger.Info($"EVENT: MEDIA_STREAM_UPDATED [{e.StreamKey}, {e.StreamInfo?.ContributingSource}] with Mode=[{e.StreamInfo.MediaStreamingMode}] and Resolution=[{e.StreamInfo?.VideoFrameFormat}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.StreamUpdated);
            ev.Dispatch(Context, JObject.FromObject(e));
        }

        /// <summary>
        /// Dispatches media stream source updated event
        /// </summary>
        private void OnMediaStreamSourceUpdateEvent(object sender, MediaStreamSourceUpdateEventArgs e)
        {
            logger.Info($"EVENT: MEDIA_STREAM_SOURCE_UPDATED [{e.StreamKey}, {e.MediaStreamKey}, {e.OldValue} ==> {e.NewValue}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.StreamSourceUpdated);
            // Forwards the whole args object, including the old and new values that the log shows.
            ev.Dispatch(Context, JObject.FromObject(e));
        }

        /// <summary>
        /// Dispatches media stream detach event
        /// </summary>
        private void OnMediaStreamDetachEvent(object sender, MediaStreamDetachEventArgs e) 
        {
            if (e?.StreamInfo == null)
            {
                throw new ArgumentException("Media stream detached event received with invalid event arguments...");
            }

            if (e.StreamInfo.MediaStreamType == MediaStreamType.None)
            {
                throw new ArgumentException("Media stream detached event received with None stream type...");
            }

            // The log includes last-frame details only when the args carry a LastFrame. The
            // payload is the full args object either way.
            logger.Info(e.LastFrame != null ? 
                $"EVENT: MEDIA_STREAM_DETACHED[{e.StreamKey}, {e.StreamInfo.ContributingSource}, {e.SequenceNumber}] with LastFrame [{e.LastFrame.Timestamp}, {e.LastFrame.ContributingSource}]" :
                $"EVENT: MEDIA_STREAM_DETACHED[{e.StreamKey}, {e.StreamInfo.ContributingSource}, {e.SequenceNumber}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.StreamDetached);
            ev.Dispatch(Context, JObject.FromObject(e));
        }

        /// <summary>
        /// Dispatches participant stream attach event
        /// </summary>
        private void OnParticipantStreamAttachedEvent(object sender, ParticipantStreamAttachEventArgs e)
        {
            logger.Info($"EVENT: PARTICIPANT_STREAM_ATTACHED[{e.StreamKey}, {e.MediaStreamKey}, {e.StreamInfo.VideoFrameFormat}, {e.SequenceNumber}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.ParticipantStreamAttached);
            // Participant stream events are forwarded as JSON of the full args, like the media
            // stream events, but without the StreamInfo validation those handlers perform.
            ev.Dispatch(Context, JObject.FromObject(e));
        }

        /// <summary>
        /// Dispatches participant stream updated event
        /// </summary>
        private void OnParticipantStreamUpdateEvent(object sender, ParticipantStreamUpdateEventArgs e)
        {
            logger.Info($"EVENT: PARTICIPANT_STREAM_UPDATED[{e.StreamKey}, {e.StreamInfo.VideoFrameFormat}, {e.OldValue} ==> {e.NewValue}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.ParticipantStreamUpdated);
            ev.Dispatch(Context, JObject.FromObject(e));
        }

        /// <summary>
        /// Dispatches participant stream detach event
        /// </summary>
        private void OnParticipantStreamDetachEvent(object sender, ParticipantStreamDetachEventArgs e)
        {
            logger.Info($"EVENT: PARTICIPANT_STREAM_DETACHED[{e.StreamKey}, {e.StreamInfo.MediaStreamKey}, {e.SequenceNumber}]");
            var ev = new WelvoNorEvent(SeldaNixEventType.ParticipantStreamDetached);
            ev.Dispatch(Context, JObject.FromObject(e));
        }

        /// <summary>
        /// Dispatches media device change events
        /// </summary>
        private void OnMediaDeviceEvent(object sender, MediaDeviceEventArgs eventArgs)
        {
            logger.Info("EVENT: MEDIA_DEVICE_EVENT");
            var deviceList = eventArgs.Devices;
            // The device list is sent as compact JSON text, while EnumerateDevices resolves an
            // indented string.
            var jsonData = JsonConvert.SerializeObject(deviceList);

            var gevent = new WelvoNorEvent(SeldaNixEventType.MediaDeviceUpdated);
            gevent.Dispatch(Context, jsonData);
        }

        /// <summary>
        /// Dispatches hardware audio mute events
        /// </summary>
        private void OnHardwareAudioMuteEvent(object sender, HardwareAudioMuteEventArgs e)
        {
            logger.Info(e.IsMuted ? "EVENT: HARDWARE_AUDIO_MUTED" : "EVENT: HARDWARE_AUDIO_UNMUTED");
            // Hardware mute changes map to two separate event types with an empty-object payload,
            // like the local audio events.
            if (e.IsMuted)
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.HardwareAudioMuted);
                ev.Dispatch(Context, new object());
            }
            else
            {
                var ev = new WelvoNorEvent(SeldaNixEventType.HardwareAudioUnmuted);
                ev.Dispatch(Context, new object());
            }
        }

        /// <summary>
        /// Dispatches photo capture to file completed events
        /// </summary>
        private void OnPhotoCaptureToFileCompletedEvent(object sender, PhotoCaptureToFileCompletedEventArgs args)
        {
            // No log line is written; the args are forwarded as JSON.
            var ev = new WelvoNorEvent(SeldaNixEventType.PhotoCaptureToFileCompletedEvent);
            ev.Dispatch(Context, JObject.FromObject(args));
        }

        /// <summary>
        /// Dispatches display device change events
        /// </summary>
        private void OnDisplayDeviceEvent(object sender, DisplayDeviceEventArgs e)
        {
            logger.Info("EVENT: DISPLAY_DEVICE_CHANGED");
            // Only the two flags are forwarded, and the payload is the JObject itself rather than
            // its string form.
            JObject json = new JObject
            {
                {"layoutChanged", e.LayoutChanged },
                {"endSharing", e.EndSharing},
            };

            var ev = new WelvoNorEvent(SeldaNixEventType.DesktopDeviceUpdated);
            ev.Dispatch(Context, json);
        }

        /// <summary>
        /// Dispatches content share events
        /// </summary>
        private void OnContentShareEvent(object sender, ContentShareEventArgs e)
        {
            // Several sending outcomes share event types. SendingStopped and SendingHijacked both
            // dispatch ContentShareStopped and are told apart by the payload "Normal" or
            // "Hijacked". SendingFailed reuses ContentShareStartFailed, the same event
            // StartPresentation sends for validation failures. Unknown types are only logged.
            switch (e.EventType)
            {
                case ContentShareEventType.ReceivingStarted:
                    {
                        logger.Info($"EVENT: CONTENT_RECEIVE_STARTED[{e.SequenceNumber}, {e.Participant?.ParticipantId}]");
                        // A missing participant is replaced with an empty info object so the
                        // payload is always an object.
                        var participant = e.Participant ?? new ContentShareParticipantInfo();
                        var ev = new WelvoNorEvent(SeldaNixEventType.ContentStarted);
                        ev.Dispatch(Context, JObject.FromObject(participant));
                        break;
                    }
                case ContentShareEventType.ReceivingStopped:
                    {
                        logger.Info($"EVENT: CONTENT_RECEIVE_STOPPED[{e.SequenceNumber}]");
                        var ev = new WelvoNorEvent(SeldaNixEventType.ContentStopped);
                        ev.Dispatch(Context, new object());
                        break;
                    }
                case ContentShareEventType.SendingStarted:
                    {
                        logger.Info($"EVENT: CONTENT_SENDING_STARTED[{e.SequenceNumber}]");
                        // The share info is sent as compact JSON text, not as a JObject.
                        var jsonData = JsonConvert.SerializeObject(e.ContentShareInfo);
                        var ev = new WelvoNorEvent(SeldaNixEventType.ContentShareStarted);
                        ev.Dispatch(Context, jsonData);
                        break;
                    }
                case ContentShareEventType.SendingUpdated:
                    {
                        logger.Info($"EVENT: CONTENT_SENDING_UPDATED[{e.SequenceNumber}]");
                        var jsonData = JsonConvert.SerializeObject(e.ContentShareInfo);
                        var ev = new WelvoNorEvent(SeldaNixEventType.ContentShareUpdated);
                        ev.Dispatch(Context, jsonData);
                        break;
                    }
                case ContentShareEventType.SendingStopped:
                    {
                        logger.Info($"EVENT: CONTENT_SENDING_STOPPED[{e.SequenceNumber}]");
                        var ev = new WelvoNorEvent(SeldaNixEventType.ContentShareStopped);
                        ev.Dispatch(Context, "Normal");
                        break;
                    }
                case ContentShareEventType.SendingHijacked:
                    {
                        logger.Info($"EVENT: CONTENT_SENDING_STOPPED_HIJACKED[{e.SequenceNumber}]");
                        var ev = new WelvoNorEvent(SeldaNixEventType.ContentShareStopped);
                        ev.Dispatch(Context, "Hijacked");
                        break;
                    }
                case ContentShareEventType.SendingFailed:
                    {
                        logger.Info($"EVENT: CONTENT_SENDING_FAILED[{e.SequenceNumber}]");
                        var ev = new WelvoNorEvent(SeldaNixEventType.ContentShareStartFailed);
                        ev.Dispatch(Context, new object());
                        break;
                    }
                case ContentShareEventType.SendingPaused:
                    {
                        logger.Info($"EVENT: CONTENT_SENDING_PAUSED[{e.SequenceNumber}]");
                        var ev = new WelvoNorEvent(SeldaNixEventType.ContentSharePaused);
                        ev.Dispatch(Context, null);
                        break;
                    }
                case ContentShareEventType.SendingResumed:
                    {
                        logger.Info($"EVENT: CONTENT_SENDING_RESUMED[{e.SequenceNumber}]");
                        var ev = new WelvoNorEvent(SeldaNixEventType.ContentShareResumed);
                        ev.Dispatch(Context, "Normal");
                        break;
                    }
                default:
                    {
                        logger.Info($"EVENT: CONTENT_UNKNOWN[{e.SequenceNumber}]");
                        break;
                    }
            }
        }

        /// <summary>
        /// Logs audio content share events
        /// </summary>
        private void OnAudioShareEvent(object sender, AudioContentShareEventArgs eventArgs)
        {
            // Audio content share events are only logged; nothing is sent to JS.
            switch (eventArgs.EventType)
            {
                case AudioContentShareEventType.Started:
                    logger.Info("EVENT: AUDIO_CONTENT_SENDING_STARTED");
                    break;
                case AudioContentShareEventType.Stopped:
                    logger.Info("EVENT: AUDIO_CONTENT_SENDING_STOPPED");
                    break;
                case AudioContentShareEventType.Failed:
                    logger.Info($"EVENT: AUDIO_CONTENT_SENDING_FAILED[ErrorCode: {eventArgs.ErrorCode}]");
                    break;
                default:
                    logger.Warn("EVENT: AUDIO_CONTENT_SENDING_XXXX");
                    break;
            }
        }

        /// <summary>
        /// Dispatches collaboration token events
        /// </summary>
        private void OnCollaborationTokenEvent(object sender, CollaborationTokenEventArgs eventArgs)
        {
            logger.Info($"EVENT: COLLABORATION_TOKEN_EVENT - {eventArgs.TokenStatus}, {eventArgs.AcquisitionMode}");
            var ev = new WelvoNorEvent(SeldaNixEventType.CollaborationTokenEvent);
            // The token args, including TokenStatus and AcquisitionMode, are forwarded as JSON.
            ev.Dispatch(Context, JObject.FromObject(eventArgs));
        }

        /// <summary>
        /// Dispatches collaboration token revoke complete events
        /// </summary>
        private void OnCollaborationTokenRevokeCompletedEvent(object sender, CollaborationTokenRevokeCompletedEventArgs eventArgs)
        {
            logger.Info("EVENT: COLLABORATION_TOKEN_REVOKE_COMPLETE_EVENT");
            var ev = new WelvoNorEvent(SeldaNixEventType.CollaborationTokenRevokeCompletedEvent);
            // Completion is signalled with a null payload.
            ev.Dispatch(Context, null);
        }

        /// <summary>
        /// Dispatches RDC session update events
        /// </summary>
        private void OnRdcSessionUpdated(object sender, RdcEventArgs e)
        {
            // Each handled message type maps one-to-one to an RDC event carrying e.Data, except
            // RequestTimeout, which sends null. Message types not listed here dispatch nothing.
            switch (e.MessageType)
            {
                case MessageType.Released:
                    {
                        var ev = new WelvoNorEvent(SeldaNixEventType.RdcReleased);
                        ev.Dispatch(Context, e.Data);
                        break;
                    }
                case MessageType.Requested:
                    {
                        var ev = new WelvoNorEvent(SeldaNixEventType.RdcRequested);
                        ev.Dispatch(Context, e.Data);
                        break;
                    }
                case MessageType.StatusGranted:
                    {
                        var ev = new WelvoNorEvent(SeldaNixEventType.RdcStatusGranted);
                        ev.Dispatch(Context, e.Data);
                        break;
                    }
                case MessageType.Indication:
                    {
                        var ev = new WelvoNorEvent(SeldaNixEventType.RdcIndication);
                        ev.Dispatch(Context, e.Data);
                        break;
                    }
                case MessageType.RequestTimeout:
                    {
                        var ev = new WelvoNorEvent(SeldaNixEventType.RdcRequestTimeout);
                        ev.Dispatch(Context, null);
                        break;
                    }
            }
        }

        /// <summary>
        /// Dispatches VSS open events
        /// </summary>
        private void OnVideoShareSessionOpen(object sender, VideoShareSessionOpenEventArgs e)
        {
            logger.Trace("EVENT: VSS_OPEN");
            var ev = new WelvoNorEvent(SeldaNixEventType.VideoShareSessionOpen);
            // Open and close send the whole args object, while the play and pause handlers below
            // send only the Position value.
            ev.Dispatch(Context, e);
        }

        /// <summary>
        /// Dispatches VSS close events
        /// </summary>
        private void OnVideoShareSessionClose(object sender, VideoShareSessionCloseEventArgs e)
        {
            logger.Trace("EVENT: VSS_CLOSE");
            var ev = new WelvoNorEvent(SeldaNixEventType.VideoShareSessionClose);
            ev.Dispatch(Context, e);
        }

        /// <summary>
        /// Dispatches VSS play events
        /// </summary>
        private void OnVideoShareSessionPlay(object sender, VideoShareSessionPlayEventArgs e)
        {
            logger.Trace("EVENT: VSS_PLAY");
            var ev = new WelvoNorEvent(SeldaNixEventType.VideoShareSessionPlay);
            ev.Dispatch(Context, e.Position);
        }

        /// <summary>
        /// Dispatches VSS pause events
        /// </summary>
        private void OnVideoShareSessionPause(object sender, VideoShareSessionPauseEventArgs e)
        {
            logger.Trace("EVENT: VSS_PAUSE");
            var ev = new WelvoNorEvent(SeldaNixEventType.VideoShareSessionPause);
            ev.Dispatch(Context, e.Position);
        }

        /// <summary>
        /// Dispatches media session statistics events
        /// </summary>
        private void OnMediaSessionStatsReceived(object sender, MediaSessionStatisticsEventArgs args)
        {
            var ev = new WelvoNorEvent(SeldaNixEventType.MediaSessionStatisticsEvent);
            ev.Dispatch(Context, JObject.FromObject(args));
        }

        /// <summary>
        /// Video effects and audio conference events are forwarded as JSON without logging. They
        /// are only subscribed when their managers exist.
        /// </summary>
        private void OnVideoEffectsEvent(object sender, VideoEffectsEventArgs args)
        {
            var ev = new WelvoNorEvent(SeldaNixEventType.VideoEffectsEvent);
            ev.Dispatch(Context, JObject.FromObject(args));
        }

        private void OnAudioConferenceEvent(object sender, AudioConferenceEventArgs args)
        {
            var ev = new WelvoNorEvent(SeldaNixEventType.AudioConferenceEvent);
            ev.Dispatch(Context, JObject.FromObject(args));
        }

        /// <summary>
        /// Asserts that there is a valid media client
        /// </summary>
        private void AssertMediaClient()
        {
            // Called at the start of SubscribeToMediaClientEvents, so subscribing without a client
            // fails with this exception instead of a NullReferenceException.
            if (mediaClient == null)
            {
                throw new InvalidOperationException("React native seldanix client is not created");
            }
        }

        /// <summary>
        /// Asserts that the media client is initialized by the caller
        /// </summary>
        private void AssertMediaClientInitialized(string methodName = "")
        {
            AssertMediaClient();
            // When a method name is given, it is inserted into the message. Either form reports
            // the current state, for example "[State: ...]".
            if (mediaClient.State != MediaClientState.Initialized)
            {
                if (string.IsNullOrEmpty(methodName))
                {
                    throw new InvalidOperationException($"Unable to execute method because the media controller is not initialized [State: {mediaClient.State}]");
                }
                throw new InvalidOperationException($"Unable to execute method [{methodName}] because the media controller is not initialized [State: {mediaClient.State}]");
            }
        }

        /// <summary>
        /// Always creates Managers.DisabledDevSupportManager, and disposes the previous manager
        /// first, so repeated resumes leave only one manager alive.
        /// </summary>
        private void CreateDevSupportManager(ReactContext context)
        {
            DisposeDevSupportManager();

            // Create a disabled support manager
            this.devSupportManager = new Managers.DisabledDevSupportManager();
        }

        /// <summary>
        /// Managers that are not IDisposable are simply dropped. The field is set to null either
        /// way, so later calls see no manager.
        /// </summary>
        private void DisposeDevSupportManager()
        {
            (devSupportManager as IDisposable)?.Dispose();
            devSupportManager = null;
        }

        /// <summary>
        /// The window is requested by either the application setting or a true showDevSupportWindow
        /// value in the Init JSON. Both are ignored when no manager exists.
        /// </summary>
        private void ShowDevSupportWindow(JObject jsonSettings)
        {
            if (Properties.Settings.Default.ShowDevSupportWindow || 
                jsonSettings.ValueOrDefault<bool>("showDevSupportWindow"))
            {
                this.devSupportManager?.ShowDevSupportWindow();
            }
        }

        /// <summary>
        /// JS sees Creating before the factory call and Created after it. Returns true on success.
        /// On a MediaClientCreateException it tears down, dispatches InitializationFailed with an
        /// error DTO and returns false. Other exception types are not caught here and propagate to
        /// the awaiting caller.
        /// </summary>
        private async Task<bool> CreateMediaClientAsync(MediaClientSettings mediaClientSettings)
        {
            // Note: Subscribe to event before calling initialize async to be sure to capture all events from now on

            // Holds errors, which would fail the start request. Resetting this reference results in a start success response.
            DTOs.MediaClientInitializeError error = null;
            try
            {
                new WelvoNorEvent(SeldaNixEventType.Creating).Dispatch(Context, null);
                mediaClient = await MediaClientFactory.CreateAsync(mediaClientSettings, loggerFacade)
                    .ConfigureAwait(false);
                new WelvoNorEvent(SeldaNixEventType.Created).Dispatch(Context, null);

                // Subscribe to media client events
                SubscribeToMediaClientEvents();
                return true;
            }
            catch (SeldaNix.MediaClient.Exceptions.MediaClientCreateException ex)
            {
                logger.Error($"Failed to create media client library - {ex}");
                var inner = ex.InnerException;
                // A facade load failure wrapped inside the create exception gets its own code,
                // mediaFacadeLoadException, with the facade settings as context. Any other create
                // failure gets the code MediaClientCreateException.
                if (inner is SeldaNix.MediaClient.Exceptions.MediaFacadeLoadException mediaFacadeLoadException)
                    error = new DTOs.MediaClientInitializeError
                    {
                        ErrorCode = "mediaFacadeLoadException",
                        ErrorMessage = mediaFacadeLoadException.Message,
                        Context = mediaFacadeLoadException.Settings,
                    };
                if (error == null)
                    error = new DTOs.MediaClientInitializeError
                    {
                        ErrorCode = "MediaClientCreateException",
                        ErrorMessage = ex.Message
                    };
            }
            finally
            {
                if (error != null)
                {
                    logger.Error($"Failed to initialize media client library - {error}");
                    // The factory threw before its result could be assigned, so mediaClient is
                    // normally still null and DestroyMediaClient returns at once.
                    DestroyMediaClient();

                    var ev = new WelvoNorEvent(SeldaNixEventType.InitializationFailed);
                    ev.Dispatch(Context, error);
                }
            }

            // Reached only after the catch, because the success path returns inside the try block.
            return false;
        }

        /// <summary>
        /// Returns true once the initialization request is accepted; the real outcome arrives
        /// through InitializedEvent. Any exception from the request destroys the client, reports
        /// InitializationFailed with code MediaClientInitializeException and returns false.
        /// </summary>
        private async Task<bool> InitializeMediaClientAsync(MediaClientInitializationSettings mediaClientInitializationSettings)
        {
            // Holds errors, which would fail the start request. Resetting this reference results in a start success response.
            DTOs.MediaClientInitializeError error = null;
            try
            {
                logger.Info("Initializing media client...");
                await mediaClient.InitializeAsync(mediaClientInitializationSettings)
                    .ConfigureAwait(false);
                logger.Info("Initialize media client requested successfully - Awaiting response...");
                return true;
            }
            catch (Exception ex)
            {
                error = new DTOs.MediaClientInitializeError {ErrorCode = "MediaClientInitializeException", ErrorMessage = ex.Message};
            }
            finally
            {
                if (error != null)
                {
                    logger.Error($"Failed to initialize media client library - {error}");
                    DestroyMediaClient();

                    var ev = new WelvoNorEvent(SeldaNixEventType.InitializationFailed);
                    ev.Dispatch(Context, error);
                }
            }

            return false;
        }

        /// <summary>
        /// Destroys the media client
        /// </summary>
        private void DestroyMediaClient()
        {
            // A second call returns here. The teardown order is session reference first, then
            // event handlers, then Dispose, so no handler of this module remains attached to a
            // disposed client.
            if (mediaClient == null)
            {
                return;
            }

            logger.Info("MediaClient instance is being destroyed...");

            // Ensure media session is destroyed first
            DestroyMediaSession();

            if (mediaClient == null)
            {
                return;
            }

            // Unsubscribe from media client events
            UnsubscribeFromMediaClientEvents();

            // Dispose media client
            mediaClient.Dispose();

            // Clearing the field is what makes IsMediaControllerCreated false and lets Init run
            // again.
            mediaClient = null;
            logger.Info("MediaClient instance has been destroyed...");
        }

        /// <summary>
        /// Destroys the media session
        /// </summary>
        private void DestroyMediaSession()
        {
            // Only the reference is dropped; nothing is disconnected or disposed here.
            mediaSession = null;
        }

        /// <summary>
        /// Gets debug option <see cref="PropertyObject" /> instance
        /// </summary>
        private static PropertyObject GetDebugOptionPropertyObject(JObject options, string keyName, string propertyKey)
        {
            // Returns null for missing inputs, and callers skip a null. Otherwise it wraps the
            // option's boolean in a VariantObject under the given property key name.
            if (options == null || string.IsNullOrWhiteSpace(keyName) || string.IsNullOrWhiteSpace(propertyKey))
            {
                return null;
            }

            // Get the option value
            var optionValue = options.ValueOrDefault(keyName, false);

            // Create the property override
            return new PropertyObject(propertyKey, new VariantObject {BooleanValue = optionValue});
        }

        /// <summary>
        /// Creates media library logging file path
        /// </summary>
        private static string CreateMediaLibraryLogPath(string userAgentMoniker)
        {
            // Builds LocalApplicationData\<userAgent>\Logs and creates the folder if it is
            // missing. A blank moniker falls back to a fixed default name, and a moniker of "
            // Sample " becomes ...\Sample\Logs after trimming. Any failure, such as a character
            // not allowed in paths or denied access, returns an empty string instead of throwing.
            string mediaLibraryLogPath;
            var userAgent = !string.IsNullOrWhiteSpace(userAgentMoniker)
                ? userAgentMoniker.Trim()
                : "ReactNative-SeldaNix";
            try
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), $@"{userAgent}\Logs");
                mediaLibraryLogPath = Path.GetFullPath(path);
                if (!Directory.Exists(mediaLibraryLogPath))
                {
                    Directory.CreateDirectory(mediaLibraryLogPath);
                }
            }
            catch (Exception)
            {
                mediaLibraryLogPath = string.Empty;
            }

            return mediaLibraryLogPath;
        }

        /// <summary>
        /// Gets media client settings from the specified media client settings
        /// </summary>
        private MediaClientSettings GetMediaClientSettings(JObject jsonSettings)
        {
            MediaClientSettings mediaClientSettings;
            try
            {
                // Parsing and adornment happen here, and the log lines read nested settings
                // objects. Any exception, including one from a null nested object, is logged and
                // turned into a null return, which Init reports as InitializationFailed.
                mediaClientSettings = SerializationHelpers.ParseMediaClientSettings(jsonSettings);
                if (mediaClientSettings == null)
                {
                    logger.Error("Failed to parse media client settings");
                    return null;
                }

                AdornMediaClientSettings(mediaClientSettings);

                logger.Info($"ClientPlatformType={mediaClientSettings.MediaPlatformSettings.MediaPlatformType}, UserAgent={mediaClientSettings.MediaPlatformSettings.UserAgent}, AppVersion={mediaClientSettings.MediaPlatformSettings.AppVersion}");
                logger.Info($"ConfigPath={mediaClientSettings.MediaConfigFileSettings.ConfigPath}, LogPath={mediaClientSettings.MediaLogSettings.LogPath}, LogPrefix={mediaClientSettings.MediaLogSettings.LogPrefix}");
                if (mediaClientSettings.CrashHandlerSettings != null)
                {
                    logger.Info($"EnableCrashDumpOutput={mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.EnableCrashDumpGeneration}, CrashDumpOutputPath={mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.CrashDumpOutputPath}");
                    logger.Info($"EnableCrashReporter={mediaClientSettings.CrashHandlerSettings.CrashReporterSettings.EnableCrashReporting}, CrashReporterAppPath={mediaClientSettings.CrashHandlerSettings.CrashReporterSettings.CrashReporterAppPath}");
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to get media client settings - {ex}");
                return null;
            }

            return mediaClientSettings;
        }

        /// <summary>
        /// Adorn media client settings with media library configuration
        /// </summary>
        /// <param name="mediaClientSettings"></param>
        private void AdornMediaClientSettings(MediaClientSettings mediaClientSettings)
        {
            // Without a media library configuration nothing is adorned, not even the crash handler
            // settings, because every fallback here reads that configuration.
            if (mediaClientSettings == null || mediaLibraryConfiguration == null)
            {
                return;
            }

            // Log path precedence is the value from JSON, then the configuration's
            // LoggingOutputDirectory, then a path derived from the user agent. The second check
            // runs after the first assignment, so a blank configured directory still falls through
            // to the derived path, which is empty if it could not be created.
            if (string.IsNullOrWhiteSpace(mediaClientSettings.MediaLogSettings.LogPath)) 
            {
                mediaClientSettings.MediaLogSettings.LogPath = mediaLibraryConfiguration.LoggingOutputDirectory;
                logger.Info($"LogPath set via Media Library Configuration to {mediaClientSettings.MediaLogSettings.LogPath}");
            }

            if (string.IsNullOrWhiteSpace(mediaClientSettings.MediaLogSettings.LogPath)) 
            {
                mediaClientSettings.MediaLogSettings.LogPath = CreateMediaLibraryLogPath(mediaClientSettings.MediaPlatformSettings.UserAgent);
                logger.Info($"LogPath was not specified - Setting LogPath to {mediaClientSettings.MediaLogSettings.LogPath}");
            }

            // The prefix comes only from the JSON or from the configuration; there is no derived
            // default.
            if (string.IsNullOrWhiteSpace(mediaClientSettings.MediaLogSettings.LogPrefix)) 
            {
                mediaClientSettings.MediaLogSettings.LogPrefix = mediaLibraryConfiguration.LogPrefix;
            }
            
            // Configure the crash handler settings
            AdornMediaClientCrashHandlerSettings(mediaClientSettings);
        }

        private void AdornMediaClientCrashHandlerSettings(MediaClientSettings mediaClientSettings)
        {
            // Crash settings supplied in JSON are normalized by AdornCrashDumpOutputSettings. When
            // JSON supplied none, defaults are built from the configuration with mini dumps and a
            // default reporter, without the path checks applied in the other branch.
            if (mediaClientSettings.CrashHandlerSettings != null)
            {
                AdornCrashDumpOutputSettings(mediaClientSettings);
            }
            else
            {
                logger.Info("Crash handler settings will be set via media library configuration...");
                mediaClientSettings.CrashHandlerSettings = new CrashHandlerSettings
                {
                    EnableExceptionHandling = true,
                    CrashDumpSettings = new CrashDumpSettings(mediaLibraryConfiguration.EnableCrashDumpOutput,
                                                                CrashDumpType.Mini,
                                                                mediaLibraryConfiguration.CrashDumpOutputPath),
                    CrashReporterSettings = new CrashReporterSettings()
                };
            }
        }

        private void AdornCrashDumpOutputSettings(MediaClientSettings mediaClientSettings)
        {
            if (mediaClientSettings == null)
            {
                return;
            }

            if (mediaClientSettings.CrashHandlerSettings == null)
            {
                logger.Info("Crash handler settings will be set via media library configuration...");
                mediaClientSettings.CrashHandlerSettings = new CrashHandlerSettings
                {
                    EnableExceptionHandling = true,
                    CrashDumpSettings = new CrashDumpSettings(mediaLibraryConfiguration.EnableCrashDumpOutput,
                                                                CrashDumpType.Mini,
                                                                mediaLibraryConfiguration.CrashDumpOutputPath),
                    CrashReporterSettings = new CrashReporterSettings()
                };
            }

            // Generation is on if either source asks for it. JSON false with configuration true
            // still enables it; only when both are false is it disabled and the path cleared.
            var enableCrashDumpGeneration = mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.EnableCrashDumpGeneration || 
                mediaLibraryConfiguration.EnableCrashDumpOutput;
            
            if (!enableCrashDumpGeneration)
            {
                logger.Info("Crash dump output is not enabled...");
                mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.EnableCrashDumpGeneration = false;
                mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.CrashDumpOutputPath = string.Empty;
            }
            else
            {
                var requiresNormalization = false;
                string crashDumpOutputPath;
                // Path precedence is the JSON path first, then the configuration path.
                // requiresNormalization records that the configuration supplied the path, and only
                // changes the wording of the log messages.
                if (string.IsNullOrWhiteSpace(mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.CrashDumpOutputPath))
                {
                    crashDumpOutputPath = mediaLibraryConfiguration.CrashDumpOutputPath ?? string.Empty;
                    requiresNormalization = true;
                }
                else
                {
                    crashDumpOutputPath = mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.CrashDumpOutputPath;
                }

                // When generation is enabled but no path is available, crash dumps are switched
                // off rather than written to an unspecified location.
                if (string.IsNullOrWhiteSpace(crashDumpOutputPath))
                {
                    logger.Info("Crash dump output path is not specified - Crash dump output support will be disabled...");
                    mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.EnableCrashDumpGeneration = false;
                    mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.CrashDumpOutputPath = string.Empty;
                }
                else
                {
                    // Path.GetInvalidPathChars includes '|' and control characters. A path
                    // containing one disables dumps and returns before the reporter settings are
                    // touched.
                    if (crashDumpOutputPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                    {
                        logger.Error(requiresNormalization
                            ? $"The crash dump output path[{crashDumpOutputPath}] specified via the media library configuration is invalid - Crash dump output support will be disabled..."
                            : $"The crash dump output path[{crashDumpOutputPath}] specified via media client settings is invalid - Crash dump output support will be disabled...");
                        mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.EnableCrashDumpGeneration = false;
                        mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.CrashDumpOutputPath = string.Empty;
                        return;
                    }
                    else
                    {
                        if (!Directory.Exists(crashDumpOutputPath))
                        {
                            // CreateDirectory can throw, for example when access is denied. The
                            // exception escapes to GetMediaClientSettings, which returns null and
                            // so fails Init.
                            Directory.CreateDirectory(crashDumpOutputPath);
                        }
                    }

                    mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.EnableCrashDumpGeneration = true;
                    mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.CrashDumpOutputPath = crashDumpOutputPath;

                    // Crash reporting is reset to off and turned back on only when the
                    // configuration provides all three reporter values, so a reporter setting from
                    // JSON is replaced in both outcomes.
                    mediaClientSettings.CrashHandlerSettings.CrashReporterSettings.EnableCrashReporting = false;
                    if (!string.IsNullOrWhiteSpace(mediaLibraryConfiguration.CrashReporterAppPath) &&
                        !string.IsNullOrWhiteSpace(mediaLibraryConfiguration.CrashReporterAppFileName) && 
                        !string.IsNullOrWhiteSpace(mediaLibraryConfiguration.CrashReporterConfiguration))
                    {
                        mediaClientSettings.CrashHandlerSettings.CrashReporterSettings.EnableCrashReporting = true;
                        mediaClientSettings.CrashHandlerSettings.CrashReporterSettings.CrashReporterAppPath = mediaLibraryConfiguration.CrashReporterAppPath;
                        mediaClientSettings.CrashHandlerSettings.CrashReporterSettings.CrashReporterAppFileName = mediaLibraryConfiguration.CrashReporterAppFileName;
                        mediaClientSettings.CrashHandlerSettings.CrashReporterSettings.CrashReporterConfiguration = mediaLibraryConfiguration.CrashReporterConfiguration;
                    }
                    logger.Info(requiresNormalization
                        ? $"Crash dump output is enable with crash dump output path [{crashDumpOutputPath}] specified via media library configuration"
                        : $"Crash dump output is enable with crash dump output path [{crashDumpOutputPath}] specified via media client settings");
                }
            }
        }

        /// <summary>
        /// Never returns null: a null JSON object, or one the parser cannot use, yields default
        /// initialization settings.
        /// </summary>
        private MediaClientInitializationSettings GetMediaClientInitializationSettings(JObject jsonSettings)
        {
            MediaClientInitializationSettings mediaClientInitializationSettings;
            if (jsonSettings == null)
            {
                mediaClientInitializationSettings = new MediaClientInitializationSettings();
            }
            else
            {
                mediaClientInitializationSettings = SerializationHelpers.ParseMediaClientInitializationSettings(jsonSettings)
                                                    ?? new MediaClientInitializationSettings();
            }

            logger.Info("Parsed MediaClientInitializationSettings -->");
            // The optional sub-settings are logged only when they are present.
            if (mediaClientInitializationSettings.ScreenCaptureSettings != null)
            {
                logger.Info($"CapturerAppPath={mediaClientInitializationSettings.ScreenCaptureSettings.CapturerAppPath}, AvoidWindowFiltering={mediaClientInitializationSettings.ScreenCaptureSettings.AvoidWindowFiltering}");
            }

            if (mediaClientInitializationSettings.VideoRenderSettings != null)
            {
                logger.Info($"RenderCreateMode={mediaClientInitializationSettings.VideoRenderSettings.CreateMode}, RenderDeviceMode={mediaClientInitializationSettings.VideoRenderSettings.DeviceMode}");
            }

            if (mediaClientInitializationSettings.VideoCaptureSettings != null)
            {
                logger.Info($"VideoCaptureFramework={mediaClientInitializationSettings.VideoCaptureSettings.VideoCaptureFramework}; MirrorViewMode={mediaClientInitializationSettings.VideoCaptureSettings.MirrorViewMode}");
            }

            return mediaClientInitializationSettings;
        }

        #endregion
    }
}
