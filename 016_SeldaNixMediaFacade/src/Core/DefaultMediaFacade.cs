using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

using SeldaNix.Logging.Interfaces;
using SeldaNix.Logging;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Hardware;
using SeldaNix.MediaClient.Hardware.Hid;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;

using SeldaNix.MediaFacade.Interfaces;
using SeldaNix.MediaFacade.Interop;
using SeldaNix.MediaFacade.Properties;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;
using IMediaEventSource = SeldaNix.MediaFacade.Interfaces.IMediaEventSource;
using IDeviceEventSource = SeldaNix.MediaFacade.Interfaces.IDeviceEventSource;
using IMediaStreamManagerEventSource = SeldaNix.MediaFacade.Interfaces.IMediaStreamManagerEventSource;
using IDiagnosticsEventSource = SeldaNix.MediaFacade.Interfaces.IDiagnosticsEventSource;
using IMediaStreamEventSource = SeldaNix.MediaFacade.Interfaces.IMediaStreamEventSource;

#pragma warning disable CS0067 // The event ... is never used - suppression of false warnings

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// This class encapsulates operations and functionality
    /// for accessing media functionality.
    /// </summary>
    public class DefaultMediaFacade : DisposableObject, IMediaFacade
    {
        private readonly ILogger logger = null;

        private readonly ILoggerFacade loggerFacade = null;

        private readonly MediaFacadeInfo mediaFacadeInfo = null;

        private readonly MediaClientHandle mediaClientHandle = null;

        private readonly MediaEventSource mediaEventSource = null;

        private readonly DeviceEventSource deviceEventSource = null;

        private readonly MediaStreamManagerEventSource mediaStreamManagerEventSource = null;

        private readonly DiagnosticsEventSource diagnosticsEventSource = null;

        private RdcEventSource rdcEventSource = null;

        private readonly MediaStreamEventSourceFactory mediaStreamEventSourceFactory = null;

        private HidDeviceManager hidDeviceManager = null;
        
        private MediaDeviceCollection mediaDeviceCollection = null;

        /// <summary>
        /// Gets the media client handle.
        /// </summary>
        protected MediaClientHandle Handle => GetMediaClientHandle();

        /// <summary>
        /// Initializes a new instance of the DefaultMediaFacade class.
        /// </summary>
        /// <param name="settings">The media client settings.</param>
        public DefaultMediaFacade(MediaClientSettings settings)
            : this(settings, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DefaultMediaFacade class.
        /// </summary>
        /// <param name="settings">The media client settings.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        public DefaultMediaFacade(MediaClientSettings settings, ILoggerFacade loggerFacade)
            : base("MediaFacade[FIBER]")
        {
            // Validate the arguments.
            if (settings == null)
            {
                throw new ArgumentNullException("settings", "Media client settings argument is required!");
            }

            // Create logger object.
            this.logger = new LazyLogger<DefaultMediaFacade>(loggerFacade);
            this.loggerFacade = loggerFacade;

            // Set the media facade information.
            this.mediaFacadeInfo = settings.MediaFacadeSettings.ToMediaFacadeInfo();

            // Create the media client handle.
            this.mediaClientHandle = new MediaClientHandle(settings);

            // Create event sources and pass the media client to them.
            this.mediaEventSource = new MediaEventSource(this.mediaClientHandle, loggerFacade);
            this.deviceEventSource = new DeviceEventSource(this.mediaClientHandle, loggerFacade);
            this.diagnosticsEventSource = new DiagnosticsEventSource(this.mediaClientHandle, loggerFacade);
            this.mediaStreamManagerEventSource = new MediaStreamManagerEventSource(this.mediaClientHandle, loggerFacade);
            this.mediaStreamEventSourceFactory = new MediaStreamEventSourceFactory(this.mediaClientHandle, loggerFacade);
            
            this.logger.Trace("Created");
        }

        /// <summary>
        /// Performs finalization on the class instance.
        /// </summary>
        /// <param name="disposing">Whether called from the Dispose method.</param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose only forwards to the base class, so the event sources and the
            // handle are released just once.
            if (this.CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                this.logger?.Trace("Disposing");
                // IsDisposing is set before teardown so that IsClosed already reports true while
                // resources are being released.
                this.IsDisposing = true;

                if (disposing)
                {
                    // Media is deinitialized first, while the handle is still open.
                    // DeinitializeMedia returns early if the handle is already invalid or closed.
                    this.DeinitializeMedia();

                    // The HID manager is disposed after DeinitializeMedia has detached its event
                    // handlers, so no hardware event reaches a half-disposed instance.
                    this.hidDeviceManager?.Dispose();

                    // Release media event source.
                    this.mediaEventSource?.Dispose();

                    // Release device event source.
                    this.deviceEventSource?.Dispose();

                    // Release media stream manager event source.
                    this.mediaStreamManagerEventSource?.Dispose();

                    // Release rdc event source.
                    this.rdcEventSource?.Dispose();

                    // Release diagnostics event source.
                    this.diagnosticsEventSource?.Dispose();

                    //releasing client handle
                    if (this.mediaClientHandle != null)
                    {
                        // The client handle is released last because every earlier step makes
                        // native calls through it.
                        this.mediaClientHandle.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception during teardown is logged and swallowed. The finally block still
                // marks the base as disposed, and the remaining releases after the failing step
                // are skipped.
                this.logger?.Error($"An exception occurred while disposing component - {e}");
            }
            finally
            {
                this.logger?.Trace("Disposed");
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Occurs when media encountered a failure.
        /// </summary>
        public event EventHandler<MediaFailedEventArgs> FailedEvent;
        
        /// <summary>
        /// Gets a value indicating whether the media component is initialized.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Gets a value indicating whether component is disposed or disposing.
        /// </summary>
        public bool IsClosed => base.IsDisposed || base.IsDisposing;

        /// <summary>
        /// Gets the media facade information.
        /// </summary>
        public MediaFacadeInfo MediaFacadeInfo => this.mediaFacadeInfo.DeepCopy();

        /// <summary>
        /// Gets the media event source.
        /// </summary>
        public IMediaEventSource MediaEventSource => GetMediaEventSource();
        
        /// <summary>
        /// Gets the device event source.
        /// </summary>
        public IDeviceEventSource DeviceEventSource => GetDeviceEventSource();
        
        /// <summary>
        /// Gets the media stream manager event source which fires events related
        /// to media streams created or removed by the Media Service.
        /// </summary>
        public IMediaStreamManagerEventSource MediaStreamManagerEventSource => GetMediaStreamManagerEventSource();

        /// <summary>
        /// Gets the diagnostics event source that captures
        /// data sources that provide information about the health
        /// of the service.
        /// </summary>
        public IDiagnosticsEventSource DiagnosticsEventSource => GetDiagnosticsEventSource();

		/// <summary>
		/// Initializes a instance.
		/// </summary>
		public async Task InitializeAsync()
		{
			// Simulate the operation using the async call.
			await Task.Delay(0).ConfigureAwait(false);

			// Mark service as initialized.
			this.IsInitialized = true;
		}

		/// <summary>
		/// Closes the current instance. It supports Dispose method when called.
		/// </summary>
		public void Close()
		{
			// Clearing the flag first makes the DeinitializeMedia call inside Dispose return
			// early. As a result, Close never calls native Deinitialize or unsubscribes the
			// sources; it only releases them.
			this.IsInitialized = false;
			this.Dispose();
		}

		/// <summary>
		/// Initialize the Media stack (which was started previously via MediaManager.Initialize call) with joinSettings and other settings required to begin a call.
		/// </summary>
		public async Task InitializeMediaAsync(MediaClientInitializationSettings settings)
        {
            // Validate the instance.
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Set initializion related settings.
            this.UnsubscribeFromDeviceEvents();
            this.hidDeviceManager?.Dispose();
            this.hidDeviceManager = new HidDeviceManager(settings.MediaDeviceManagerSettings?.HidDeviceManagerSettings, this.loggerFacade);

            // Make native method call.
            await Task.Run(() =>
            {
                // Subscribe to media events.
                this.mediaEventSource?.Subscribe();

                // Subscribe to device events.
                this.deviceEventSource?.Subscribe();

                // Subscribe to stream manager events.
                this.mediaStreamManagerEventSource?.Subscribe();

                // Subscribe to hid hardware events.
                this.SubscribeToDeviceEvents();

                // InitializeMediaAsync does not set IsInitialized. That flag is set only by
                // InitializeAsync, and DeinitializeMedia does nothing until it is true.
                if (!MediaClientAPI.Initialize(
                    this.Handle.Handle,
                    settings.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("Initialize", $"Native media client method Initialize has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Handlers are removed before they are added, so repeated initialization never attaches
        /// the same handler twice.
        /// </summary>
        private void SubscribeToDeviceEvents()
        {
            // Unsubscribe if previously handlers.
            this.UnsubscribeFromDeviceEvents();

            // Subscribe.
            this.deviceEventSource.MediaDeviceEvent += OnMediaDeviceEvent;
            this.hidDeviceManager.HardwareAudioMuteEvent += OnHardwareAudioMuteEvent;
            this.hidDeviceManager.HardwareAudioOffHookEvent += OnHardwareAudioOffHookEvent;
            this.hidDeviceManager.HidDeviceManagerStateChangedEvent += HidDeviceManagerStateChangedEvent;
        }

        private void UnsubscribeFromDeviceEvents()
        {
            this.deviceEventSource.MediaDeviceEvent -= OnMediaDeviceEvent;
            // The HID manager is null until InitializeMediaAsync has run. The device event source
            // is always created in the constructor.
            if (this.hidDeviceManager != null)
            {
                this.hidDeviceManager.HardwareAudioMuteEvent -= OnHardwareAudioMuteEvent;
                this.hidDeviceManager.HardwareAudioOffHookEvent -= OnHardwareAudioOffHookEvent;
                this.hidDeviceManager.HidDeviceManagerStateChangedEvent -= HidDeviceManagerStateChangedEvent;
            }
        }

        /// <summary>
        /// Deinitialize the Media Stack but keep the connection to Conf Manager open 
        /// leading on to another call within the same conference scope.
        /// </summary>
        public void DeinitializeMedia()
        {
            // Validate the instance.
            if (this.IsDisposed || !this.CheckMediaClientHandle())
            {
                return;
            }

            // Validate the instance.
            if (!this.IsInitialized)
            {
                return;
            }

            // Unsubscribe from the device events.
            this.UnsubscribeFromDeviceEvents();
            
            // Unsubscribe from the media events.
            this.mediaEventSource?.Unsubscribe();

            // Unsubscribe from the device events.
            this.deviceEventSource?.Unsubscribe();

            // Unsubscribe from the stream manager events.
            this.mediaStreamManagerEventSource?.Unsubscribe();

            // Make native method call.
            if (!MediaClientAPI.Deinitialize(this.Handle.Handle))
            {
                // When the native call fails, IsInitialized stays true, so a later call will retry
                // the whole sequence.
                throw new MediaFacadeMethodException("Deinitialize", $"Native media client method Deinitialize has failed!");
            }

            // Mark as not initialized.
            this.IsInitialized = false;
        }

        /// <summary>
        /// Deinitialize the Media Stack but keep the connection to Conf Manager open 
        /// leading on to another call within the same conference scope.
        /// </summary>
        public async Task DeinitializeMediaAsync()
        {
            // Validate the instance.
            if (this.IsDisposed || !this.CheckMediaClientHandle())
            {
                return;
            }

            // Validate the instance.
            if (!this.IsInitialized)
            {
                return;
            }

            // Make native method call.
            await Task.Run(() =>
            {
                // The checks are repeated inside DeinitializeMedia, which covers state that
                // changed before the task ran.
                this.DeinitializeMedia();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the maximum video quality index supported. The index
        /// can be mapped to the video quality as defined in VideoResolution.
        /// </summary>
        public async Task<VideoQualityIndex> GetMaxVideoQualityIndexAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                // The native integer is cast to the enum without validation. Any value that is not
                // a defined member maps to default(VideoQualityIndex), which is 0, instead of
                // passing an undefined enum value on.
                var value = MediaClientAPI.GetMaxVideoQualityIndex(this.Handle.Handle);

                    var typeVal = (VideoQualityIndex)value;
                    if (!Enum.IsDefined(typeof(VideoQualityIndex), typeVal))
                    {
                        typeVal = default(VideoQualityIndex);
                    }

                    return typeVal;
            }).ConfigureAwait(false);

            return result;
            }

        /// <summary>
        /// Returns the currently selected max supported video quality of decided call archtecure passed as input.
        /// </summary>
        /// <param name="mediaArchitecture">The Architecture type whose media constraints should be returned <see cref="MediaArchitectureType"/>.</param>
        /// <returns>Return the Central Architecture(flat/historical) supported Max-Sent, Max-Received and Max-PIP videoresolution</returns>
        public async Task<MediaConstraints> GetMediaConstraintsAsync(MediaArchitectureType mediaArchitecture)
            {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            MediaConstraints mediaConstraints = await Task.Run(() =>
            {
                try
                {
                    var value = MediaClientAPI.GetMediaConstraints(this.Handle.Handle, (int)mediaArchitecture);
                    // An empty or whitespace response is treated as an error, not as "no
                    // constraints". The catch block below wraps it together with JSON failures
                    // into MediaFacadeMethodException.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        throw new GenericDataException("No media constraints data was received from native method.");
                }

                    // The raw JSON is logged before parsing, so malformed responses are visible in
                    // the logs.
                    logger.Info($"MediaConstraints Received: {value}");
                    //Convert the constraints from JSON to MediaConstraints
                    var constraints = JsonConvert.DeserializeObject<MediaConstraints>(value);
                    // DeserializeObject returns null for the JSON literal "null", which is also
                    // rejected here.
                    if (constraints == null)
                    {
                        throw new GenericDataException("No media constraints data was deserialized.");
                    }

                    return constraints;
                }
                catch (Exception e)
                {
                    throw new MediaFacadeMethodException("GetMediaConstraints", $"Native media client method GetMediaConstraints has failed - {e}", e);
                }
            })
            .ConfigureAwait(false);

            return mediaConstraints;
        }
        
        /// <summary>
        /// Sets the media configuration.
        /// </summary>
        /// <param name="mediaConfigSettings">The media configuration settings.</param>
        public async Task<bool> SetMediaConfigurationAsync(MediaConfigSettings mediaConfigSettings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.SetMediaConfiguration(this.Handle.Handle, mediaConfigSettings.ToInteropType());
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Calling reset will discard all the serviceSettings changes and reset back to
        /// the original configuration at the time of MediaManager.Initialize
        /// </summary>
        public async Task ResetMediaConfigurationAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                // The native boolean result is discarded, so a failed reset does not surface to
                // the caller.
                return MediaClientAPI.ResetMediaConfiguration(this.Handle.Handle);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Starts or stops rendering a full screen local video preview.
        /// </summary>
        /// <param name="enable">Whether to enable.</param>
        public async Task ToggleVideoPreviewAsync(bool enable)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.ToggleVideoPreview(this.Handle.Handle, enable))
                {
                    throw new MediaFacadeMethodException("ToggleVideoPreview", $"Native media client method ToggleVideoPreview has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Configures the local video preview mirror mode - flipping left to right or up to down.
        /// Users see themselves in mirror.
        /// </summary>
        /// <param name="mirrorViewMode">The local video preview mirror mode.</param>
        public async Task SetVideoPreviewMirrorModeAsync(MirrorViewMode mirrorViewMode)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.SetVideoPreviewMirrorMode(this.Handle.Handle, (int)mirrorViewMode))
                {
                    throw new MediaFacadeMethodException("SetVideoPreviewMirrorMode", $"Native media client method SetVideoPreviewMirrorMode has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the available media device collection.
        /// </summary>
        public async Task<MediaDeviceCollection> GetMediaDevicesAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Make native method call.
            var result = await Task.Run(() =>
            {
                try
                {
                    var value = MediaClientAPI.GetMediaDevices(this.Handle.Handle);
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        throw new GenericDataException("No media device list data was received from native method.");
                    }

                    // The parsed list is cached in a field. GetAudioInDevice matches against it,
                    // and device-change events overwrite it.
                    this.mediaDeviceCollection = JsonConvert.DeserializeObject<MediaDeviceCollection>(value);
                    if (this.mediaDeviceCollection == null)
                    {
                        throw new GenericDataException("No media device list data was deserialized.");
                    }
                }
                catch (Exception e)
                {
                    // Every failure, including JSON errors, is wrapped once with the inner
                    // exception kept.
                    throw new MediaFacadeMethodException("GetMediaDevices", $"Native media client method GetMediaDevices has failed - {e}", e);
                }

                return this.mediaDeviceCollection;
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Returns the cached input device whose id, name and type all equal the selection. It
        /// returns null when nothing was selected, when the list has not been fetched, or when no
        /// device matches.
        /// </summary>
        private MediaDevice GetAudioInDevice(MediaDeviceSelection mediaDeviceSelection)
        {
            if (mediaDeviceSelection?.AudioIn == null || this.mediaDeviceCollection == null)
            {
                return null;
            }

            foreach (var audioInDevice in this.mediaDeviceCollection.AudioIn)
            {
                if (mediaDeviceSelection.AudioIn.DeviceId != audioInDevice.DeviceId)
                    continue;
                if (mediaDeviceSelection.AudioIn.DeviceName != audioInDevice.DeviceName)
                    continue;
                if (mediaDeviceSelection.AudioIn.DeviceType != audioInDevice.DeviceType)
                    continue;
                
                return audioInDevice;
            }

            return null;
        }

        /// <summary>
        /// Selects the audio/video devices to be used by the media stack.
        /// </summary>
        /// <param name="mediaDeviceSelection">The media device selection.</param>
        public async Task SelectMediaDevicesAsync(MediaDeviceSelection mediaDeviceSelection)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Validate the arguments.
            if (mediaDeviceSelection == null)
            {
                throw new ArgumentNullException("mediaDeviceSelection", "Media device selection argument is required!");
            }

            // Make native method call.
            await Task.Run(() =>
            {
                if (!MediaClientAPI.SelectMediaDevices(this.Handle.Handle, mediaDeviceSelection.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("SelectMediaDevices", $"Native media client method SelectMediaDevices has failed!");
                }
            }).ConfigureAwait(false);

            // A HID selection failure is only logged, because the native device selection above
            // has already succeeded.
            try
            {
                if (this.hidDeviceManager != null)
                {
                    // A null device is passed through when the selection matches no cached device.
                    await this.hidDeviceManager.SelectDeviceAsync(GetAudioInDevice(mediaDeviceSelection)).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                this.logger.Error($"Failed to select HID device - {e}");
            }
        }

        /// <summary>
        /// Gets the available display device collection.
        /// </summary>
        public async Task<DisplayDeviceSet> GetDisplayDevicesAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Make native method call.
            var result = await Task.Run(() =>
            {
                var value = MediaClientAPI.GetDisplayDevices(this.Handle.Handle);
                if (string.IsNullOrWhiteSpace(value))
                {
                    // For this method, an empty response and undeserializable data are reported as
                    // separate method failures rather than GenericDataException.
                    throw new MediaFacadeMethodException("GetDisplayDevices", $"Native media client method GetDisplayDevices has failed!");
                }

                var collection = JsonConvert.DeserializeObject<DisplayDeviceSet>(value);
                if (collection == null)
                {
                    throw new MediaFacadeMethodException("GetDisplayDevices", $"Native media client method GetDisplayDevices returned invalid data!");
                }

                return collection;
            }).ConfigureAwait(false);

            return result;
        }
        
        /// <summary>
        /// Should be used from within the OnHardwareAudioOFfHook event readiness check of Media Service.
        /// Once invoked, all further Mute and AudioOffHook events will flow through HID device.
        /// </summary>
        public async Task ActivateHardwareDeviceAsync(bool muteState)
        {
            // HID errors in this group of methods are logged, not thrown. Without a HID manager,
            // which exists only after InitializeMediaAsync, these calls do nothing.
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            try
            {
                if (this.hidDeviceManager != null)
                {
                    await this.hidDeviceManager.ActivateDeviceAsync(muteState).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                this.logger.Error($"Failed to activate HID device - {e}");
            }
        }

        /// <summary>
        /// Should be used from within the OnHardwareAudioOffHook event readiness check of Media Service.
        /// Once invoked, all further Mute and AudioOffHook events will flow through the media stack.
        /// </summary>
        public async Task DeactivateHardwareDeviceAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            try
            {
                if (this.hidDeviceManager != null)
                {
                    await this.hidDeviceManager.DeactivateDeviceAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                this.logger.Error($"Failed to deactivate HID device - {e}");
            }
        }
        
        /// <summary>
        /// Mutes and unmutes the HID device.
        /// </summary>
        /// <param name="muteState">"true" to mute and "false" to unmute the HID device</param>
        public async Task MuteHardwareDeviceAsync(bool muteState)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            try
            {
                if (this.hidDeviceManager != null)
                {
                    await this.hidDeviceManager.MuteAudioAsync(muteState).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                this.logger.Error($"Failed to change audio mute state for HID device - {e}");
            }
        }
        
        /// <summary>
        /// Gets the timeout.
        /// </summary>
        /// <returns></returns>
        private int GetCameraPhotoCaptureToFileTimeout()
        {
            // Get the system configuration timeout.
            var timeout = (int)Settings.Default.CameraPhotoCaptureTimeoutInMilliseconds;

            // If out of range, set to the expected range
            if (timeout < 1000)
            {
                timeout = 1000;
            }

            // If out of range, set to the expected range
            if (timeout > 10000)
            {
                timeout = 10000;
            }

            return timeout;
        }

        /// <summary>
        /// Captures a photo from the camera device and saves to a file. The capture process is done
        /// off the UI thread. This function can return the response asynchronously using the task or the cancellationToken.
        /// </summary>
        /// <param name="photoCaptureSettings">The photo capture settings.</param>
        /// <param name="saveFileSettings">The file save settings.</param>
        /// <param name="cancellationToken">The cancellation token, maybe default if task cancellation isn't required</param>
        public async Task<IResult<CapturedPhotoFile>> CameraPhotoCaptureToFileAsync(
            PhotoCaptureSettings photoCaptureSettings,
            SaveFileSettings saveFileSettings,
            CancellationToken cancellationToken)
        {
            // Validate the instance.
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // The timeout is clamped to 1000..10000 ms. For example, a configured value of 500
            // becomes 1000, and 30000 becomes 10000.
            var timeout = this.GetCameraPhotoCaptureToFileTimeout();
            // The completion source is filled by whichever comes first: the completed event, the
            // cancel or timeout callback, or a native failure. Each path calls TrySetResult, so a
            // second path firing afterwards is ignored.
            var tcs = new TaskCompletionSource<IResult<CapturedPhotoFile>>();
            // The linked source is cancelled either by the caller's token or by CancelAfter below,
            // and both cases end up in the same "Canceled" result.
            var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            using (cancellationTokenSource)
            {
                EventHandler<PhotoCaptureToFileCompletedEventArgs> completedHandler = (sender, args) =>
                {
                    this.logger.Info("The photo capture to file has succeeded.");
                    var capturedPhotoFile = new CapturedPhotoFile(
                        args.FullPath,
                        args.ImageFormat,
                        args.Height,
                        args.Width);

                    tcs.TrySetResult(new Result<CapturedPhotoFile>(args.Result, args.ErrorMessage ?? string.Empty, capturedPhotoFile));
                };

                // Skipping the timeout under a debugger keeps breakpoints from cancelling an
                // in-flight capture.
                if (!Debugger.IsAttached)
                {
                    if (timeout != Timeout.Infinite)
                    {
                        cancellationTokenSource.CancelAfter(timeout);
                    }
                }

                // The handler is subscribed before the native call so that a completion raised
                // during the call is not missed.
                this.mediaEventSource.PhotoCaptureToFileCompletedEvent += completedHandler;
                try
                {
                    using (cancellationTokenSource.Token.Register(() =>
                    {
                        this.logger.Warn($"The photo capture to file request has timed out. - Response wasn't received within the timeout period of {timeout}ms.");
                        // A timeout is returned as a failed Result with a null file rather than as
                        // an exception, so callers must check the result flag.
                        tcs.TrySetResult(new Result<CapturedPhotoFile>(false, "Canceled", null));
                    }))
                    {
                        // Make native method call.
                        if (!MediaClientAPI.CameraPhotoCaptureToFile(this.Handle.Handle,
                                                                     photoCaptureSettings.ToInteropType(),
                                                                     saveFileSettings.ToInteropType()))
                        {
                            // A native failure completes the task at once, so the await below
                            // returns immediately with that failure result.
                            tcs.TrySetResult(new Result<CapturedPhotoFile>(false, $"Native media client method CameraPhotoCaptureToFile has failed!", null));
                        }

                        return await tcs.Task.ConfigureAwait(false);
                    }
                }
                finally
                {
                    // Un-register from the event handler.
                    this.mediaEventSource.PhotoCaptureToFileCompletedEvent -= completedHandler;
                }
            }
        }

        /// <summary>
        /// Sets the state of a mode for capturing HD quality resolution photos from the camera device. 
        /// </summary>
        /// <param name="enable">Whether to enable.</param>
        public async Task EnableHDCameraCaptureAsync(bool enable)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Make native method call.
            await Task.Run(() =>
            {
                if (!MediaClientAPI.EnableHDCameraCapture(this.Handle.Handle, enable))
                {
                    throw new MediaFacadeMethodException("EnableHDCameraCapture", $"Native media client method EnableHDCameraCapture has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets audio debugging mode
        /// </summary>
        /// <param name="enable">Whether to enable.</param>
        public async Task SetAudioDebuggingModeAsync(bool enable)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Make native method call.
            await Task.Run(() =>
            {
                if (!MediaClientAPI.SetAudioDebuggingMode(this.Handle.Handle, enable))
                {
                    throw new MediaFacadeMethodException("SetAudioDebuggingMode", $"Native media client method SetAudioDebuggingMode has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets audio state dumping mode
        /// </summary>
        /// <param name="enable">Whether to enable.</param>
        public async Task SetAudioStateDumpingModeAsync(bool enable)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Make native method call.
            await Task.Run(() =>
            {
                if (!MediaClientAPI.SetAudioStateDumpingMode(this.Handle.Handle, enable))
                {
                    throw new MediaFacadeMethodException("SetAudioStateDumpingMode", $"Native media client method SetAudioStateDumpingMode has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Specifies whether to capture only active speaker or include all connected participants when the recording is in progress.
        /// </summary>
        /// <param name="audioCaptureMode">The media audio capture mode.</param>
        public async Task SetAudioCaptureModeAsync(AudioCaptureMode audioCaptureMode)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.SetAudioCaptureMode(this.Handle.Handle, (int)audioCaptureMode))
                {
                    throw new MediaFacadeMethodException("SetAudioCaptureMode", $"Native media client method SetAudioCaptureMode has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Starts audio playback of a pre-mixed audio file provided as an input.
        /// </summary>
        /// <param name="settings">The audio file playback settings.</param>
        public async Task StartAudioFilePlaybackAsync(AudioFilePlaybackSettings settings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.StartAudioFilePlayback(this.Handle.Handle, settings.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("StartAudioFilePlayback", $"Native media client method StartAudioFilePlayback has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Stops audio playback.
        /// </summary>
        public async Task StopAudioFilePlaybackAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.StopAudioFilePlayback(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("StopAudioFilePlayback", $"Native media client method StopAudioFilePlayback has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Initializes the video effect pipeline with the specified settings.
        /// </summary>
        /// <param name="settings">The video effects settings.</param>
        public async Task<bool> InitializeVideoEffectsAsync(VideoEffectsSettings settings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.InitializeVideoEffects(this.Handle.Handle, settings.ToInteropType());
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// De-initializes and release videos effect pipeline.
        /// </summary>
        public async Task<bool> DeinitializeVideoEffectsAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.DeinitializeVideoEffects(this.Handle.Handle);
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Enables video effects. This also enables person framing.
        /// </summary>
        public async Task<bool> EnableVideoEffectsAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.EnableVideoEffects(this.Handle.Handle);
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Disables video effects.
        /// </summary>
        public async Task<bool> DisableVideoEffectsAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.DisableVideoEffects(this.Handle.Handle);
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Returns the current video effect type.
        /// </summary>
        public async Task<VideoEffectType> GetVideoEffectTypeAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return (VideoEffectType)MediaClientAPI.GetVideoEffectType(this.Handle.Handle);
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Sets the specified blur video effect.
        /// </summary>
        /// <param name="settings">The video blur effect settings.</param>
        public async Task<bool> SetBlurVideoEffectAsync(VideoBlurEffectSettings settings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.SetBlurVideoEffect(this.Handle.Handle, settings.ToInteropType());
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Sets the specified background image effect.
        /// </summary>
        /// <param name="settings">The background effect settings.</param>
        public async Task<bool> SetBackgroundVideoEffectAsync(VideoBackgroundEffectSettings settings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.SetBackgroundVideoEffect(this.Handle.Handle, settings.ToInteropType());
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Enables the person framing effect.
        /// </summary>
        public async Task<bool> EnablePersonFramingAsync(bool enable)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.EnablePersonFraming(this.Handle.Handle, enable);
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Sets the specified lighting effect.
        /// </summary>
        /// <param name="settings">The video lighting effect settings.</param>
        public async Task<bool> SetLightingVideoEffectAsync(VideoLightingEffectSettings settings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.SetLightingVideoEffect(this.Handle.Handle, settings.ToInteropType());
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// To establish the connection with the SeldaNix conference,
        /// using the conference or group id
        /// </summary>
        /// <param name="settings">The media bring up object.</param>
        public async Task ConnectAsync(MediaSessionConnectSettings settings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.Connect(this.Handle.Handle, settings.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("Connect", $"Native media client method Connect has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Terminate the service connection allowing the service to delete ongoing conferences.
        /// </summary>
        public void Disconnect()
        {
            // Validate the instance.
            if (this.IsDisposed || !this.CheckMediaClientHandle())
            {
                return;
            }

            // Make native method call.
            if (!MediaClientAPI.Disconnect(this.Handle.Handle))
            {
                throw new MediaFacadeMethodException(nameof(this.Disconnect), $"Native media client method Disconnect has failed!");
            }
        }

        /// <summary>
        /// Terminate the service connection allowing the service to delete ongoing conferences.
        /// </summary>
        public async Task DisconnectAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                this.Disconnect();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Updates the media flow state, this call can only mute the audio and/or video input streams.
        /// </summary>
        /// <param name="mediaFlowState">The media flow state.</param>
        public async Task UpdateMediaFlowStateAsync(MediaFlowState mediaFlowState)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Validate the arguments.
            if (mediaFlowState == null)
            {
                throw new ArgumentNullException("mediaFlowState", "MediaFlowState argument is required!");
            }

            await Task.Run(() =>
            {
                if (!MediaClientAPI.UpdateMediaFlowState(this.Handle.Handle, mediaFlowState.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("UpdateMediaFlowState", $"Native media client method UpdateMediaFlowState has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Mutes or un-mutes the self audio.
        /// </summary>
        /// <param name="muteState">Whether to enable mute (false when un-muting audio).</param>
        public async Task MuteAudioAsync(bool muteState)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.MuteAudio(this.Handle.Handle, muteState))
                {
                    throw new MediaFacadeMethodException("MuteAudio", $"Native media client method MuteAudio has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Mutes or un-mutes the self video.
        /// </summary>
        /// <param name="muteState">Whether to enable mute (false when un-muting video).</param>
        public async Task MuteVideoAsync(bool muteState)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.MuteVideo(this.Handle.Handle, muteState))
                {
                    throw new MediaFacadeMethodException("MuteVideo", $"Native media client method MuteVideo has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the microphone level of the recording device.
        /// </summary>
        /// <returns>The microphone level.</returns>
        public uint GetMicrophoneLevel()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Retrieve the microphone level.
            return MediaClientAPI.GetMicrophoneLevel(this.Handle.Handle);
        }

        /// <summary>
        /// Sets the video receive mode.
        /// </summary>
        /// <param name="quality">The video quality index.</param>
        public async Task SetVideoReceiveQualityAsync(VideoQuality quality)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            this.logger.Info($"Set video receive quality to: {quality}");
            await Task.Run(() =>
            {
                // A failed native call is only logged here, so callers never see this failure.
                var success = MediaClientAPI.SetVideoReceiveQuality(this.Handle.Handle, (int)quality);
                if (!success)
                {
                    this.logger.Error("Operation failed");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Updates video stream layout settings at runtime.
        /// </summary>
        /// <param name="settings">The video stream layout settings.</param>
        public async Task UpdateVideoStreamLayoutSettingsAsync(VideoStreamLayoutSettings settings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.UpdateVideoStreamLayoutSettings(this.Handle.Handle, settings.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("UpdateVideoStreamLayoutSettings", $"Native media client method UpdateVideoStreamLayoutSettings has failed!");
                }

                // The layout-changed event is raised only after the native update succeeds. It
                // carries a deep copy, so later changes to the caller's settings object do not
                // alter the event data.
                this.mediaEventSource.RaiseVideoStreamLayoutChangedEvent(
                    new VideoStreamLayoutChangedEventArgs(settings.DeepCopy()),
                    true);
            }).ConfigureAwait(false);
        }
    
        /// <summary>
        /// Creates or gets media stream event source.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key.</param>
        public IMediaStreamEventSource GetMediaStreamEventSource(MediaStreamKey mediaStreamKey)
        {
            // This method has no disposed or handle check; only the key is validated.
            if (!mediaStreamKey.IsValid())
            {
                throw new ArgumentException("Value should be valid.", nameof(mediaStreamKey));
            }

            return this.mediaStreamEventSourceFactory.Create(mediaStreamKey);
        }
            
        /// <summary>
        /// Resets a media stream as specified.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key.</param>
        public async Task ResetStreamAsync(MediaStreamKey mediaStreamKey)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            if (!mediaStreamKey.IsValid())
            {
                throw new ArgumentException("Invalid stream key", nameof(mediaStreamKey));
            }

            await Task.Run(() =>
            {
                // Make native method call.
                var streamType = mediaStreamKey.StreamType.ToInteropType();
                var streamIndex = mediaStreamKey.StreamIndex;
                if (!MediaClientAPI.ResetMediaStream(this.Handle.Handle,
                                                     streamType,
                                                     streamIndex))
                {
                    throw new MediaFacadeMethodException("ResetMediaStream", $"Native media client method ResetMediaStream has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Resets all media streams.
        /// </summary>
        public async Task ResetAllStreamsAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Make native method call.
            await Task.Run(() =>
            {
                if (!MediaClientAPI.ResetAllMediaStreams(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("ResetAllMediaStreams", $"Native media client method ResetAllMediaStreams has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Selects the conference request.
        /// </summary>
        /// <param name="request">The conference request.</param>
        public async Task<bool> SelectAudioConferenceAsync(AudioConferenceRequest request)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            return await Task.Run(() =>
            {
                return MediaClientAPI.SelectAudioConference(this.Handle.Handle, request.ToInteropType());
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Updates the video frame cache settings.
        /// </summary>
        /// <param name="videoFrameCacheSettings">The video frame cache settings.</param>
        public async Task UpdateVideoFrameCacheSettingsAsync(VideoFrameCacheSettings videoFrameCacheSettings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.UpdateVideoFrameCacheSettings(this.Handle.Handle,
                                                                  videoFrameCacheSettings.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("UpdateVideoFrameCacheSettings", $"Native media client method UpdateVideoFrameCacheSettings has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the last cached video frame for specified media stream.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key.</param>
        public VideoFrameData GetLastFrameForMediaStream(MediaStreamKey mediaStreamKey)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            try
            {
                var streamType = mediaStreamKey.StreamType.ToInteropType();
                var streamIndex = mediaStreamKey.StreamIndex;
                var value = MediaClientAPI.GetLastFrameForMediaStream(this.Handle.Handle, streamType, streamIndex);
                // An empty response means no cached frame and returns null. JSON that deserializes
                // to null is an error instead.
                if (string.IsNullOrWhiteSpace(value))
                {
                    return null;
                }

                var videoFrameData = JsonConvert.DeserializeObject<VideoFrameData>(value);
                if (videoFrameData == null)
                {
                    throw new GenericDataException("No video frame data was deserialized.");
                }

                return videoFrameData;
            }
            catch (Exception e)
            {
                // The GenericDataException above is caught here too and is wrapped in
                // MediaFacadeMethodException.
                throw new MediaFacadeMethodException(nameof(this.GetLastFrameForMediaStream), $"Native media client method {nameof(this.GetLastFrameForMediaStream)} has failed - {e}", e);
            }
        }

        /// <summary>
        /// Gets the last cached video frame for specified media stream.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key.</param>
        public async Task<VideoFrameData> GetLastFrameForMediaStreamAsync(MediaStreamKey mediaStreamKey)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Unlike the other wrappers, this await captures the context because it has no
            // ConfigureAwait(false).
            var result = await Task.Run(() =>
            {
                return this.GetLastFrameForMediaStream(mediaStreamKey);
            });

            return result;
        }

        /// <summary>
        /// Gets the last cached video frame for specified participant (remote only).
        /// </summary>
        /// <param name="participantKey">The media stream key.</param>
        public VideoFrameData GetLastFrameForParticipant(CSRCKey participantKey)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            try
            {
                var value = MediaClientAPI.GetLastFrameForParticipant(this.Handle.Handle, participantKey.Value);
                if (string.IsNullOrWhiteSpace(value))
                {
                    return null;
                }

                var videoFrameData = JsonConvert.DeserializeObject<VideoFrameData>(value);
                if (videoFrameData == null)
                {
                    throw new GenericDataException("No video frame data was deserialized.");
                }

                return videoFrameData;
            }
            catch (Exception e)
            {
                throw new MediaFacadeMethodException(nameof(this.GetLastFrameForParticipant), $"Native media client method {nameof(this.GetLastFrameForParticipant)} has failed - {e}", e);
            }
        }

        /// <summary>
        /// Gets the last cached video frame for specified participant (remote only).
        /// </summary>
        /// <param name="participantKey">The media stream key.</param>
        public async Task<VideoFrameData> GetLastFrameForParticipantAsync(CSRCKey participantKey)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return this.GetLastFrameForParticipant(participantKey);
            });

            return result;
        }

        /// <summary>
        /// Clears the video frame cache.
        /// </summary>
        public async Task ClearVideoFrameCacheAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.ClearVideoFrameCache(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("ClearVideoFrameCache", $"Native media client method ClearVideoFrameCache has failed!");
                }
            }).ConfigureAwait(false);
        }
    
        /// <summary>
        /// Starts presenting content. Could be specific website, document and/or desktop .
        /// </summary>
        public async Task<ContentShareInfo> StartContentShareAsync(ContentShareSettings settings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Validate the arguments.
            if (settings == null)
            {
                throw new ArgumentNullException("settings", "Settings argument is required!");
            }

            await Task.Run(() =>
            {
                if (!MediaClientAPI.StartContentShare(this.Handle.Handle, settings.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("StartContentShare", $"Native media client method StartContentShare has failed!");
                }
            }).ConfigureAwait(false);

            // The returned info is built from the caller's settings, not from native data.
            return settings.ToContentShareInfo();
        }

        /// <summary>
        /// Stops the content presentation.
        /// </summary>
        public async Task StopContentShareAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.StopContentShare(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("StopContentShare", $"Native media client method StopContentShare has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Pauses the content presentation.
        /// </summary>
        public async Task PauseContentShareAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.PauseContentShare(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("PauseContentShare", $"Native media client method PauseContentShare has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Resumes the content presentation after being paused with pauseContentShare().
        /// </summary>
        public async Task ResumeContentShareAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.ResumeContentShare(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("ResumeContentShare", $"Native media client method ResumeContentShare has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the timeout.
        /// </summary>
        /// <returns></returns>
        private int GetAcquireCollaborationTokenTimeout()
        {
            // Get the system configuration timeout.
            var timeout = (int)Settings.Default.AcquireCollaborationTokenTimeoutInMilliseconds;

            // If out of range, set to the expected range
            if (timeout < 1000)
            {
                timeout = 1000;
            }

            // If out of range, set to the expected range
            if (timeout > 10000)
            {
                timeout = 10000;
            }

            return timeout;
        }

        /// <summary>
        /// Starts a native token request and waits for the first of three outcomes: the
        /// CollaborationTokenEvent result, a NullParameter result when the native call returns
        /// false, or an EmptyResult when the caller cancels or the clamped timeout expires. Each
        /// outcome calls TrySetResult on the same completion source, so a second outcome arriving
        /// after the first is ignored.
        /// </summary>
        public async Task<CollaborationTokenAcquisitionResult> AcquireCollaborationTokenAsync(CollaborationTokenAcquisitionSettings settings, CancellationToken cancellationToken)
        {
            // Validate the instance.
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var timeout = this.GetAcquireCollaborationTokenTimeout();
            var tcs = new TaskCompletionSource<CollaborationTokenAcquisitionResult>();
            var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            using (cancellationTokenSource)
            {
                EventHandler<CollaborationTokenEventArgs> completedHandler = (sender, args) =>
                {
                    var collaborationTokenAcquisitionResult =
                        new CollaborationTokenAcquisitionResult(
                            args.TokenStatus,
                            args.Context);

                    tcs.TrySetResult(collaborationTokenAcquisitionResult);
                };

                // With a debugger attached no timeout is armed, so the request waits until the
                // event arrives or the caller's token is cancelled. This keeps a breakpoint from
                // turning a slow response into an EmptyResult.
                if (!Debugger.IsAttached)
                {
                    if (timeout != Timeout.Infinite)
                    {
                        cancellationTokenSource.CancelAfter(timeout);
                    }
                }

                // The handler is attached before the native call so that a completion raised
                // synchronously during the call is still seen. The finally block detaches it on
                // every exit path, including exceptions.
                this.mediaEventSource.CollaborationTokenEvent += completedHandler;
                try
                {
                    // Disposing the registration at the end of the using block stops a later
                    // cancel or timeout from completing the task after the method has returned.
                    using (cancellationTokenSource.Token.Register(() =>
                    {
                        // The caller's context is echoed back in the result so the caller can
                        // match the empty result to its request. The null-conditional operator
                        // allows settings to be null here.
                        tcs.TrySetResult(new CollaborationTokenAcquisitionResult(
                            CollaborationTokenStatus.EmptyResult,
                            settings?.Context));
                        this.logger.Warn($"The acquire collaboration token request has timed out. - Reponse wasn't received within the timeout period of {timeout}ms.");
                    }))
                    {
                        // Make native method call.
                        if (!MediaClientAPI.AcquireCollaborationToken(
                                this.Handle.Handle,
                                settings.ToInteropType()))
                        {
                            // A false return from the native call is reported as a NullParameter
                            // status rather than thrown. The method still awaits the task below,
                            // and that task is already complete at this point.
                            tcs.TrySetResult(new CollaborationTokenAcquisitionResult(
                                CollaborationTokenStatus.NullParameter,
                                settings?.Context));
                        }

                        return await tcs.Task.ConfigureAwait(false);
                    }
                }
                finally
                {
                    // Un-register from the event handler.
                    this.mediaEventSource.CollaborationTokenEvent -= completedHandler;
                }
            }
        }

        /// <summary>
        /// Releases collobration token session based on the token.
        /// </summary>
        public async Task ReleaseCollaborationTokenAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.ReleaseCollaborationToken(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("ReleaseCollaborationToken", $"Native media client method ReleaseCollaborationToken has failed!");
                }
            }).ConfigureAwait(false);
        }

        public async Task<bool> RevokeCollaborationTokenAsync()
        {
            // Validate the instance.
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // The stopwatch times the whole revoke round trip. The time is logged in finally
            // whether the revoke succeeds, fails or throws.
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            var tcs = new TaskCompletionSource<bool>();
            // This source is linked only to a default token and is cancelled after 2000ms, so
            // completion comes from the revoke event, a native failure or the timeout callback.
            var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(new CancellationToken());
            using (cancellationTokenSource)
            {
                cancellationTokenSource.CancelAfter(2000);
                EventHandler<CollaborationTokenRevokeCompletedEventArgs> completedHandler = (sender, args) =>
                {
                    this.logger.Info("The release collaboration token request has succeeded.");
                    // The task completes with true only when the native layer reports that the
                    // revoke completed.
                    tcs.TrySetResult(true);
                };

                this.mediaEventSource.CollaborationTokenRevokeCompletedEvent += completedHandler;
                try
                {
                    using (cancellationTokenSource.Token.Register(() =>
                    {
                        tcs.TrySetResult(false);
                        this.logger.Warn("The release collaboration token request has timed out. - Reponse wasn't received within the timeout period of 2000ms.");
                    }))
                    {
                        // Make native method call.
                        if (!MediaClientAPI.RevokeCollaborationToken(this.Handle.Handle))
                        {
                            // A native failure faults the task, so the await below rethrows
                            // MediaFacadeMethodException instead of returning false.
                            tcs.TrySetException(new MediaFacadeMethodException("RevokeCollaborationToken", "Native media client method RevokeCollaborationToken has failed!"));
                        }

                        return await tcs.Task.ConfigureAwait(false);
                    }
                }
                finally
                {
                    // Un-register from the event handler.
                    this.mediaEventSource.CollaborationTokenRevokeCompletedEvent -= completedHandler;
                    stopWatch.Stop();
                    logger.Info($"RevokeCollaborationTokenAsync took {stopWatch.ElapsedMilliseconds}");
                }
            }
        }

        /// <summary>
        /// To start the content share share for the local media.
        /// </summary>
        public async Task StartContentShareReflectionAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.StartContentShareReflection(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("StartContentShareReflection", $"Native media client method StartContentShareReflection has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// To stop the content share share for the local media.
        /// </summary>
        public async Task StopContentShareReflectionAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.StopContentShareReflection(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("StopContentShareReflection", $"Native media client method StopContentShareReflection has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// To start the audio content share for the remote(on-prem) endpoints.
        /// </summary>
        /// <param name="settings">The audio content share settings.</param>
        public async Task StartAudioContentShareAsync(AudioContentShareSettings settings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Validate the arguments.
            if (settings == null)
            {
                throw new ArgumentNullException("settings", "Settings argument is required!");
            }

            await Task.Run(() =>
            {
                if (!MediaClientAPI.StartAudioContentShare(this.Handle.Handle, settings.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("StartAudioContentShare", $"Native media client method StartAudioContentShare has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// To stop the audio content share for the remote(on-prem) endpoints.
        /// </summary>
        public async Task StopAudioContentShareAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.StopAudioContentShare(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("StopAudioContentShare", $"Native media client method StopAudioContentShare has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Initializes the rdc session with the user callback
        /// This is mandatory to initialize the Remote Desktop
        /// Control(RDC) session.
        /// </summary>
        /// <param name="callback">The rdc callback.</param>
        public IntPtr InitializeRdcSession(Action<int, string> callback)
        {
            // A second call replaces the RDC event source without disposing the previous one.
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            // Trace out the current state in logs
            this.logger.Trace("RDC Initialize called");

            // Setup native callback to our rdc event
            this.rdcEventSource = new RdcEventSource
            {
                RdcEventCallback = callback
            };

            // Subscribe to native specific callback for rdc events.
            this.rdcEventSource.Subscribe();

            // Return the rdc api initalize to the user.
            return MediaClientRdcApi.Initialize(this.Handle.Handle, this.rdcEventSource.FiberCallback);
        }

        /// <summary>
        /// De-initializes the previously setup rdc session.
        /// This is mandatory to De-initialize the Remote Desktop
        /// Control(RDC) session when stopping/clossing the call 
        /// to avoid performance leaks. Otherwise if same rdc initialize is
        /// called again it will initialize the whole stack again creating 
        /// more performance problems.
        /// </summary>
        /// <param name="handle">The RDC session handle.</param>
        public void DeinitializeRdcSession(IntPtr handle)
        {
            // Trace out the current state in logs
            this.logger.Trace("RDC Deinitialize called");

            // Stop monitoring the native rdc callback.
            this.rdcEventSource?.Dispose();
            // The field is cleared so that Dispose does not dispose this source a second time.
            this.rdcEventSource = null;

            // Deinitialize the native rdc session.
            MediaClientRdcApi.Deinitialize(handle);
        }

        /// <summary>
        /// When the remote user supplied event is not in
        /// correct format but it causes rdc session to be
        /// stuck in an indefinate pending state this
        /// method can be called to release the session
        /// by guid.
        /// </summary>
        /// <param name="handle">The RDC session handle.</param>
        /// <param name="guid">The rdc request guid when the call failed with an message.</param>
        public void RdcRelease(IntPtr handle, string guid)
        {
            // Trace out the current state in logs
            this.logger.Trace($"RDC Release called with guid:[{guid}]");

            // Make native method call.
            if (!MediaClientRdcApi.Release(handle, guid))
            {
                throw new MediaFacadeMethodException("Release", $"Native media client method Release has failed!");
            }
        }

        /// <summary>
        /// Requests the rdc session. After user has accepted the authorization request natively. 
        /// Once accepted, the communicated remote user will get the authorization response via
        /// MEDIA_EVENT_RDC_REQUEST and can send events to this session.
        /// </summary>
        /// <param name="handle">The RDC session handle.</param>
        /// <param name="settings">The rdc request settings.</param>
        public void RdcRequest(IntPtr handle, RdcRequestSettings settings)
        {
            // Trace out the current state in logs
            this.logger.Trace($"RDC Request called to [{settings.Guid}]  | Clipboard Access: {settings.ClipboardAccess}");

            // Make native method call.
            if (!MediaClientRdcApi.Request(handle, settings.ToInteropType()))
            {
                throw new MediaFacadeMethodException("Request", $"Native media client method Request has failed!");
            }
        }

        /// <summary>
        /// Sends the GrantStatus. Before a navite RdC session can send mouse and keyboard events to shared screen, 
        /// the native user must acknowledge/approve or reject the session explicitly.
        /// </summary>
        /// <param name="handle">The RDC session handle.</param>
        /// <param name="settings">The rdc grant settings.</param>
        public void RdcGrantStatus(IntPtr handle, RdcGrantSettings settings)
        {
            // Trace out the current state in logs
            this.logger.Trace($"RDC GrantStatus called for {settings.Guid} | status: {settings.Status} | clipboardStatus: {settings.ClipboardStatus} | downloadUrl: {settings.DownloadUrl} | uploadUrl: {settings.UploadUrl}");

            // Make native method call.
            if (!MediaClientRdcApi.GrantStatus(handle, settings.ToInteropType()))
            {
                throw new MediaFacadeMethodException("GrantStatus", $"Native media client method GrantStatus has failed!");
            }
        }

        /// <summary>
        /// Sends the keyboard and mouse events to the remote user.
        /// </summary>
        /// <param name="handle">The RDC session handle.</param>
        /// <param name="collaborationObjects">The collaboration objects.</param>
        public void SendCollaborationEvents(IntPtr handle, Collection<CollaborationObject> collaborationObjects)
        {
            // Each object is converted before the call, and the array length is passed alongside
            // the array for the native side.
            var events = collaborationObjects.Select(x => MediaClientInteropAdapters.Convert(x)).ToArray();
            
            this.logger.Trace("Sending mouse and keyboard events...");
            MediaClientRdcApi.SendEvent(handle, events, events.Length);
        }
        
        /// <summary>
        /// Enables mouse and keyboard event based on viewport area and remote user will receive
        /// normalized coordinates.
        /// </summary>
        /// <param name="handle">The RDC session handle.</param>
        /// <param name="convertionParams">The conversion params.</param>
        public void RdcEnableMouseCoordinatesConvertion(IntPtr handle, CoordinateConvertionParameters convertionParams)
        {
            this.logger.Info("Enabling mouse coordinate convertion...");
            MediaClientRdcApi.EnableMouseCoordinatesConvertion(handle, convertionParams);
        }
        
        /// <summary>
        /// Subscribe to the remote shared media of video. When subscribed you will receive RDC State 
        /// MEDIA_SHARE_STARTED_AND_RAN with a stream type. Initially this stream will be paused you will not
        /// receive any video until you play the stream by invoking play.
        ///  
        /// Fetch the stream data using the following APIs.
        /// 
        /// To control stream play/pause: MediaClientAPI.SetStreamUpdateMediaAction
        /// To get video frame: MediaClientAPI.GetLastFrameForMediaStream or MediaClientAPI.GetLastFrameForParticipant
        /// To get video stream info: MediaClientAPI.GetStreamProperties
        /// 
        /// NOTE GetLastFrameForMediaStream/GetLastFrameForParticipant are based on value of videoStreamFormat: RawVideoFormat (default) or RGBA32VideoFormat
        /// </summary>
        public async Task SubscribeToVideoShareSessionAsync()
        {
            // Validate the instance.
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            this.logger.Trace("Subscribing to the video share session...");

            // Make native method call.
            await Task.Run(() =>
            {
                if (!MediaClientAPI.SubscribeToVideoShareSession(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("SubscribeToVideoShareSession", $"Native media client method SubscribeToVideoShareSession has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Unsubscribe from the remote shared media of video.
        /// </summary>
        public async Task UnsubscribeFromVideoShareSessionAsync()
        {
            // Validate the instance.
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            this.logger.Trace("Unsubscribe from the video share session...");

            // Make native method call.
            await Task.Run(() =>
            {
                if (!MediaClientAPI.UnsubscribeFromVideoShareSession(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("UnsubscribeFromVideoShareSession", $"Native media client method UnsubscribeFromVideoShareSession has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets the stream property.
        /// This is used internally either by MEDIAAPI_COMMAND_UPDATEMEDIA or MEDIA_COMMAND_VIDEO_PLAY/MEDIA_COMMAND_VIDEO_PAUSE messages.
        /// 
        /// Currently supported property values are:
        /// 
        /// MEDIASTATS_KEY_UPDATEVIDEOACTION_PTR -> if system property is true, then stream is played. If its false, then stream is paused.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key.</param>
        /// <param name="propertyObject">The property object.</param>
        public async Task<bool> SetStreamPropertyAsync(MediaStreamKey mediaStreamKey, PropertyObject propertyObject)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            if (!mediaStreamKey.IsValid())
            {
                throw new ArgumentException("Invalid stream key", nameof(mediaStreamKey));
            }

            if (propertyObject == null)
            {
                throw new ArgumentNullException("propertyObject", "Property argument is required!");
            }

            if (string.IsNullOrWhiteSpace(propertyObject.Key))
            {
                throw new ArgumentException("An invalid property key was specified!", nameof(propertyObject));
            }

            // The stream type is converted on the caller's thread, before the task starts.
            var streamType = mediaStreamKey.StreamType.ToInteropType();
            var result = await Task.Run(() =>
            {
                return MediaClientAPI.SetStreamProperty(this.Handle.Handle, streamType, mediaStreamKey.StreamIndex, propertyObject.ToInteropType());
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Sets the value of the specified media given a key as defined by MEDIASTATS_KEY_* in mediastatskeys.h.
        /// 
        /// Supported keys are MEDIA_COMMAND_XXX
        ///
        /// e.g. BJNMediaKeyBluetoothMacAddress SetPropertyAPI key is MEDIACMD_SETBLUETOOTHMACADDRESS_PTR="SetBluetoothMacAddress_PTR"
        ///      or Client video frame rate should be updated as SetPropertyAPI key MEDIAAPI_COMMAND_OUTGOINGFRAMERATE = "OutgoingFrameRate"
        ///      This property can be changed anytime in the meeting for non-BrightLine clients.
        /// </summary>
        /// <param name="propertyObject">The property object.</param>
        public async Task<bool> SetPropertyAsync(PropertyObject propertyObject)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            if (propertyObject == null)
            {
                throw new ArgumentNullException("propertyObject", "Property argument is required!");
            }

            if (string.IsNullOrWhiteSpace(propertyObject.Key))
            {
                throw new ArgumentException("An invalid property key was specified!", nameof(propertyObject));
            }

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.SetProperty(this.Handle.Handle, propertyObject.ToInteropType());
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Sends the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="commandParameter">The command parameter.</param>
        public async Task<bool> SendCommandAsync(string command, VariantObject commandParameter)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            var result = await Task.Run(() =>
            {
                return MediaClientAPI.SendCommand(this.Handle.Handle, command, commandParameter.ToInteropType());
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Requests all media session statistics data.
        /// </summary>
        public async Task RequestMediaSessionStatisticsAsync()
        {
            // The statistics methods check the handle but not the disposed state.
            AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.RequestAllMediaSessionStatistics(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("RequestAllMediaSessionStatistics", $"Native media client method RequestAllMediaSessionStatistics has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Requests specific media session statistics data based on request.
        /// </summary>
        /// <param name="request">The media session stats request.</param>
        public async Task RequestMediaSessionStatisticsAsync(MediaSessionStatsRequest request)
        {
            AssertMediaClientHandle();

            if (request == null)
            {
                throw new ArgumentNullException("request", "Media session stats request argument is required!");
            }

            await Task.Run(() =>
            {
                if (!MediaClientAPI.RequestMediaSessionStatistics(this.Handle.Handle, request.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("RequestMediaSessionStatistics", $"Native media client method RequestMediaSessionStatistics has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the audio device statistics.
        /// </summary>
        /// <param name="stats">The audio device stats.</param>
        public async Task SendAudioDeviceStatisticsAsync(AudioDeviceStats stats)
        {
            AssertMediaClientHandle();

            // Validate the arguments.
            if (stats == null)
            {
                throw new ArgumentNullException("stats", "Stats argument is required!");
            }

            await Task.Run(() =>
            {
                if (!MediaClientAPI.SendAudioDeviceStats(this.Handle.Handle, stats.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("SendAudioDeviceStats", $"Native media client method SendAudioDeviceStats has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Start Video Composition.
        /// </summary>
        /// <param name="videoCompositionMode"> VideoComposition mode - Mosaic/Cube.</param>
        /// <param name="videoCompositionSettings"> VideoComposition settings - Box Diagonal, alignment, borderColor, borderwidth, speaker Colour.</param>
        public async Task StartVideoCompositionAsync(VideoCompositionMode videoCompositionMode, VideoCompositionSettings videoCompositionSettings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.StartVideoComposition(this.Handle.Handle, (int)videoCompositionMode, videoCompositionSettings.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("StartVideoComposition", $"Native media client method StartVideoComposition has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Stop Video Composition.
        /// </summary>
        public async Task StopVideoCompositionAsync()
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.StopVideoComposition(this.Handle.Handle))
                {
                    throw new MediaFacadeMethodException("StopVideoComposition", $"Native media client method StopVideoComposition has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Updates the Video Composition Settings.
        /// </summary>
        /// <param name="videoCompositionSettings"> VideoComposition settings - Box Diagonal, alignment, borderColor, borderwidth, speaker Colour.</param>
        public async Task UpdateVideoCompositionSettingsAsync(VideoCompositionSettings videoCompositionSettings)
        {
            this.AssertDisposed();
            this.AssertMediaClientHandle();

            await Task.Run(() =>
            {
                if (!MediaClientAPI.UpdateVideoCompositionSettings(this.Handle.Handle, videoCompositionSettings.ToInteropType()))
                {
                    throw new MediaFacadeMethodException("UpdateVideoCompositionSettings", $"Native media client method UpdateVideoCompositionSettings has failed!");
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Asserts the media client handle.
        /// </summary>
        protected void AssertMediaClientHandle()
        {
            // Handle returns null when the wrapper is missing or not valid, so this first check
            // covers both cases.
            if (this.Handle == null)
            {
                throw new MediaClientHandleException("Media client handle is not set");
            }

            if (this.Handle.Handle == null)
            {
                throw new MediaClientHandleException("Media client handle is null");
            }

            if (this.Handle.Handle.IsInvalid)
            {
                throw new MediaClientHandleException("Media client handle is invalid");
            }
            
            if (this.Handle.Handle.IsClosed)
            {
                throw new MediaClientHandleException("Media client handle is closed");
            }
        }

        /// <summary>
        /// This is the non-throwing form of the assertion, for teardown paths that must return
        /// quietly.
        /// </summary>
        protected bool CheckMediaClientHandle()
        {
            if (this.Handle?.Handle == null)
            {
                return false;
            }

            if (this.Handle.Handle.IsInvalid)
            {
                return false;
            }

            if (this.Handle.Handle.IsClosed)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returning null for an invalid wrapper makes all handle checks fail in the same way.
        /// </summary>
        private MediaClientHandle GetMediaClientHandle()
        {
            if (this.mediaClientHandle == null
            ||  !this.mediaClientHandle.IsValid)
            {
                return null;
            }

            return this.mediaClientHandle;
        }

        /// <summary>
        /// Getting an event source subscribes it on demand, unless it is already subscribed or a
        /// subscribe or unsubscribe is in progress. A closed source yields null.
        /// </summary>
        private MediaEventSource GetMediaEventSource()
        {
            if (this.mediaEventSource == null || this.mediaEventSource.IsClosed)
            {
                return null;
            }

            // Check and subscribe.
            if (!this.mediaEventSource.IsSubscribed
            &&  !this.mediaEventSource.IsSubscribing
            &&  !this.mediaEventSource.IsUnsubscribing)
            {
                this.mediaEventSource.Subscribe();
            }

            return this.mediaEventSource;
        }

        private DeviceEventSource GetDeviceEventSource()
        {
            if (this.deviceEventSource == null || this.deviceEventSource.IsClosed)
            {
                return null;
            }

            // Check and subscribe.
            if (!this.deviceEventSource.IsSubscribed
            &&  !this.deviceEventSource.IsSubscribing
            &&  !this.deviceEventSource.IsUnsubscribing)
            {
                this.deviceEventSource.Subscribe();
            }

            return this.deviceEventSource;
        }

        private MediaStreamManagerEventSource GetMediaStreamManagerEventSource()
        {
            if (this.mediaStreamManagerEventSource == null || this.mediaStreamManagerEventSource.IsClosed)
            {
                return null;
            }

            // Check and subscribe.
            if (!this.mediaStreamManagerEventSource.IsSubscribed
            &&  !this.mediaStreamManagerEventSource.IsSubscribing
            &&  !this.mediaStreamManagerEventSource.IsUnsubscribing)
            {
                this.mediaStreamManagerEventSource.Subscribe();
            }

            return this.mediaStreamManagerEventSource;
        }

        private DiagnosticsEventSource GetDiagnosticsEventSource()
        {
            if (this.diagnosticsEventSource == null || this.diagnosticsEventSource.IsClosed)
            {
                return null;
            }

            // Check and subscribe.
            if (!this.diagnosticsEventSource.IsSubscribed
            &&  !this.diagnosticsEventSource.IsSubscribing
            &&  !this.diagnosticsEventSource.IsUnsubscribing)
            {
                this.diagnosticsEventSource.Subscribe();
            }

            return this.diagnosticsEventSource;
        }

        private void RaiseFailedEvent()
        {
            this.FailedEvent?.Invoke(this, new MediaFailedEventArgs());
        }

        /// <summary>
        /// A disposed instance throws from inside the event callback, before the cache is touched.
        /// </summary>
        private void OnMediaDeviceEvent(object sender, MediaDeviceEventArgs e)
        {
            // Validate the instance.
            this.AssertDisposed();

            try
            {
                // A deep copy is stored so that later changes to the event data do not alter the
                // cache.
                this.mediaDeviceCollection = e.Devices.DeepCopy();
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to handle media device changed event - {ex}");
            }
        }

        private void OnHardwareAudioOffHookEvent(object sender, HardwareAudioOffHookEventArgs e)
        {
            // Validate the object.
            this.AssertDisposed();

            // Get/subscribe device event source.
            var deviceEventSource = this.GetDeviceEventSource();

            // Raise the event.
            deviceEventSource.RaiseHardwareAudioOffHookEvent(e);
        }

        private void OnHardwareAudioMuteEvent(object sender, HardwareAudioMuteEventArgs e)
        {
            // Validate the object.
            this.AssertDisposed();

            // Get/subscribe device event source.
            var deviceEventSource = this.GetDeviceEventSource();

            // Raise the event.
            deviceEventSource.RaiseHardwareAudioMuteEvent(e);
        }

        private void HidDeviceManagerStateChangedEvent(object sender, HidDeviceManagerStateChangedEventArgs e)
        {
            this.AssertDisposed();
            var deviceEventSource = this.GetDeviceEventSource();
            deviceEventSource.RaiseHidDeviceManagerStateChangedEvent(e);
        }
    }
}
