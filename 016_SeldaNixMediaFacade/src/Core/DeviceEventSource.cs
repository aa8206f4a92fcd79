using System;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaFacade.Interop;
using Newtonsoft.Json;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// Represents a device event source
    /// </summary>
    [Logger(Name = "DeviceEventSource")]    
    internal class DeviceEventSource : DeviceEventSourceBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceEventSource" /> class.
        /// </summary>
        /// <param name="mediaClientHandle">The media client handle source.</param>
        /// <exception cref="ArgumentNullException">mediaClientHandle</exception>
        public DeviceEventSource(MediaClientHandle mediaClientHandle) : this(mediaClientHandle, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceEventSource" /> class.
        /// </summary>
        /// <param name="mediaClientHandle">The media client handle.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        /// <exception cref="ArgumentNullException">mediaClientHandle</exception>
        public DeviceEventSource(MediaClientHandle mediaClientHandle, ILoggerFacade loggerFacade)
        {
            if (mediaClientHandle == null)
                throw new ArgumentNullException(nameof(mediaClientHandle)) ;

            Handle = mediaClientHandle;

            mediaDeviceEventCallback = new MediaDeviceEventCallback(OnMediaDeviceEvent);
            displayDeviceEventCallback = new DisplayDeviceEventCallback(OnDisplayDeviceEvent);

            Logger = new SeldaNix.Logging.LazyLogger<DeviceEventSource>(loggerFacade);

            Logger.Trace("Created");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the media client handle.
        /// </summary>
        /// <value>
        /// The media client handle.
        /// </value>
        protected MediaClientHandle Handle { get; set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called when [subscribe].
        /// </summary>
        protected override void OnSubscribe()
        {
            // The handle is checked first, then the media device listener is registered, then the
            // display listener; if the second registration throws, the first stays registered.
            AssertMediaClientHandle();

            RegisterMediaDeviceEventListener();

            RegisterDisplayDeviceEventListener();
        }

        /// <summary>
        /// Called when [unsubscribe].
        /// </summary>
        protected override void OnUnsubscribe()
        {
            // Unregistration is skipped after dispose or when the handle can no longer be used.
            if (this.IsDisposed || !CheckMediaClientHandle())
                return;

            UnregisterMediaDeviceEventListener();
            UnregisterDisplayDeviceEventListener();
        }

        /// <summary>
        /// Asserts the media client handle.
        /// </summary>
        /// <exception cref="MediaClientHandleException"></exception>
        protected void AssertMediaClientHandle()
        {
            if (Handle == null)
                throw new MediaClientHandleException(@"Media client handle is not set");

            if (Handle.Handle == null)
                throw new MediaClientHandleException(@"Media client handle is null");

            if (Handle.Handle.IsInvalid)
                throw new MediaClientHandleException(@"Media client handle is invalid");

            if (Handle.Handle.IsClosed)
                throw new MediaClientHandleException(@"Media client handle is closed");
        }

        /// <summary>
        /// Checks the media client handle.
        /// </summary>
        /// <returns>
        /// A boolean value that indicates whether the media client handle is valid.
        /// </returns>
        protected bool CheckMediaClientHandle()
        {
            return Handle?.Handle != null
                && !Handle.Handle.IsInvalid
                && !Handle.Handle.IsClosed;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Registers the media device event listener.
        /// </summary>
        /// <exception cref="SeldaNix.MediaClient.Exceptions.MediaFacadeMethodException">RegisterMediaDeviceEventListener - Native media client method RegisterMediaDeviceEventListener has failed!</exception>
        private void RegisterMediaDeviceEventListener()
        {
            if (!MediaClientAPI.RegisterMediaDeviceEventListener(Handle.Handle, mediaDeviceEventCallback))
            {
                throw new MediaFacadeMethodException(@"RegisterMediaDeviceEventListener",
                    @"Native media client method RegisterMediaDeviceEventListener has failed!");
            }
            Logger.Trace("The native media device event callback has been registered.");
        }

        /// <summary>
        /// Unregisters the media device event listener.
        /// </summary>
        private void UnregisterMediaDeviceEventListener()
        {
            try
            {
                if (Handle != null && Handle.IsValid)
                    MediaClientAPI.UnregisterMediaDeviceEventListener(Handle.Handle);
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to unsubscribe the native media device event callback - {ex}");
            }
            finally
            {
                Logger.Trace("The native media device event callback has been unregistered.");
            }
        }

        /// <summary>
        /// Called when [media device event].
        /// </summary>
        /// <param name="jsonData">The json data.</param>
        private void OnMediaDeviceEvent(string jsonData)
        {
            HandleMediaDeviceEvent(jsonData);
        }

        /// <summary>
        /// Handles the media device event.
        /// </summary>
        /// <param name="jsonData">The json data.</param>
        private void HandleMediaDeviceEvent(string jsonData)
        {
            // Events that race with unsubscribe or dispose are logged and dropped rather than
            // raised.
            if (CheckDisposed() || !IsSubscribed || IsUnsubscribing)
            {
                Logger.Warn("Media device event has been ignored because object is either disposed or has been unsubscribed.");
                return;
            }

            MediaDeviceCollection devices = null;
            Exception error = null;

            try
            {
                // Null data is treated as an empty string, which deserializes to null and takes
                // the error branch below.
                devices = JsonConvert.DeserializeObject<MediaDeviceCollection>(jsonData ?? string.Empty);
                if (devices == null)
                {
                    // An empty collection is supplied so subscribers never receive null devices
                    // for this result.
                    devices = new MediaDeviceCollection();
                    Logger.Error($"Failed to handle media device changed event - Unexpected deserialization result");
                    error = new MediaDeviceChangeException("Unexpected deserialization result");
                }
            }
            catch (Exception exception)
            {
                Logger.Error($"Failed to handle media device changed event - {exception}");
                // When deserialization throws, devices stays null and only the error is set.
                error = new MediaDeviceChangeException("Unexpected error", exception);
            }
            finally
            {
                // The event is raised in finally, so subscribers always get either the device list
                // or an error.
                RaiseMediaDeviceEvent(new MediaDeviceEventArgs
                {
                    Devices = devices,
                    Error = error
                });
            }
        }

        /// <summary>
        /// Registers the display device event listener.
        /// </summary>
        /// <exception cref="SeldaNix.MediaClient.Exceptions.MediaFacadeMethodException">RegisterDisplayDeviceEventListener - Native media client method RegisterDisplayDeviceEventListener has failed!</exception>
        private void RegisterDisplayDeviceEventListener()
        {
            // A false return throws, which ends subscribe with the media device listener already
            // registered.
            if (!MediaClientAPI.RegisterDisplayDeviceEventListener(Handle.Handle, displayDeviceEventCallback))
            {
                throw new MediaFacadeMethodException(@"RegisterDisplayDeviceEventListener",
                    @"Native media client method RegisterDisplayDeviceEventListener has failed!");
            }
            Logger.Trace("The native display device event callback has been registered.");
        }

        /// <summary>
        /// Unregisters the display device event listener.
        /// </summary>
        private void UnregisterDisplayDeviceEventListener()
        {
            try
            {
                if (Handle != null && Handle.IsValid)
                    MediaClientAPI.UnregisterDisplayDeviceEventListener(Handle.Handle);
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to unregister the native display device event callback - {ex}");
            }
            finally
            {
                Logger.Trace("The native display device event callback has been unregistered.");
            }
        }

        /// <summary>
        /// Called when [display device event].
        /// </summary>
        /// <param name="layoutChanged">if set to <c>true</c> [layout changed].</param>
        /// <param name="endSharing">if set to <c>true</c> [end sharing].</param>
        private void OnDisplayDeviceEvent(bool layoutChanged, bool endSharing)
        {
            HandleDisplayDeviceEvent(layoutChanged, endSharing);
        }

        /// <summary>
        /// Handles the display device event.
        /// </summary>
        /// <param name="layoutChanged">if set to <c>true</c> [layout changed].</param>
        /// <param name="endSharing">if set to <c>true</c> [end sharing].</param>
        private void HandleDisplayDeviceEvent(bool layoutChanged, bool endSharing)
        {
            // Display events are dropped silently after unsubscribe or dispose, with no warning
            // logged.
            if (CheckDisposed() || !IsSubscribed || IsUnsubscribing)
                return;

            RaiseDisplayDeviceEvent(new DisplayDeviceEventArgs
            {
                LayoutChanged = layoutChanged,
                EndSharing = endSharing
            });
        }

        #endregion

        #region Fields

        /// <summary>
        /// The media device event callback.
        /// </summary>
        private readonly MediaDeviceEventCallback mediaDeviceEventCallback;

        /// <summary>
        /// The display device event callback.
        /// </summary>
        private readonly DisplayDeviceEventCallback displayDeviceEventCallback;

        #endregion

    }
}
