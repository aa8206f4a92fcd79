using System;
using SeldaNix.Logging;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaFacade.Events;
using SeldaNix.MediaFacade.Interop;
using Newtonsoft.Json;

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// The event source for receiving native events from media stream manager.
    /// </summary>
    [Logger(Name="MediaStreamManagerEventSource")]
    internal class MediaStreamManagerEventSource : MediaStreamManagerEventSourceBase
    {
        /// <summary>
        /// The native callback handler for the media stream attached callback.
        /// </summary>
        private readonly MediaStreamAttachedCallback mediaStreamAttachedCallback;

        /// <summary>
        /// The native callback handler for the media stream detached callback.
        /// </summary>
        private readonly MediaStreamDetachedCallback mediaStreamDetachedCallback;

        /// <summary>
        /// Gets/sets the media client handle.
        /// </summary>
        protected MediaClientHandle Handle { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamManagerEventSource"/> class.
        /// </summary>
        /// <param name="mediaClientHandle">The media client handle.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the media client handle is null.</exception>
        public MediaStreamManagerEventSource(MediaClientHandle mediaClientHandle)
            : this(mediaClientHandle, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamManagerEventSource"/> class.
        /// </summary>
        /// <param name="mediaClientHandle">The media client handle.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the media client handle is null.</exception>
        public MediaStreamManagerEventSource(MediaClientHandle mediaClientHandle, ILoggerFacade loggerFacade)
        {
            Handle = mediaClientHandle ?? throw new ArgumentNullException("mediaClientHandle");

            // Cache the native listener callbacks
            this.mediaStreamAttachedCallback = new MediaStreamAttachedCallback(this.OnMediaStreamAttachedCallback);
            // The delegates are kept in readonly fields so they stay reachable for as long as this
            // object lives; native code holds only function pointers, and a delegate collected
            // while still registered would leave it calling freed code.
            this.mediaStreamDetachedCallback = new MediaStreamDetachedCallback(this.OnMediaStreamDetachedCallback);
            this.Logger = new LazyLogger<MediaStreamManagerEventSource>(loggerFacade);
            this.Logger.Trace("Created");
        }

        /// <summary>
        /// Handles the OnSubscribe event of the base event source object.
        /// </summary>
        protected override void OnSubscribe()
        {
            // Checked before registering so that a missing, invalid or closed handle throws a
            // MediaClientHandleException instead of being passed to native code.
            AssertMediaClientHandle();
            RegisterMediaStreamManagerListeners();
        }

        /// <summary>
        /// Handles the OnUnsubscribe event of the base event source object.
        /// </summary>
        protected override void OnUnsubscribe()
        {
            // Unsubscribe never throws: after disposal or with a missing, invalid or closed handle
            // it does nothing, because the native listeners cannot be reached through that handle
            // anyway.
            if (this.IsDisposed || !CheckMediaClientHandle())
            {
                return;
            }

            UnregisterMediaStreamManagerListeners();
        }

        /// <summary>
        /// Assert the media client handle.
        /// </summary>
        /// <exception cref="SeldaNix.MediaFacade.Interop.MediaClientHandleException">Occurs when the media client handle is invalid.</exception>
        protected void AssertMediaClientHandle()
        {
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
        /// Checks the media client handle.
        /// </summary>
        /// <returns>True if the media client handle is valid, otherwise is not.</returns>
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
        /// Registers the native media stream manager listener callbacks.
        /// </summary>
        private void RegisterMediaStreamManagerListeners()
        {
            // A false return from the native registration becomes an exception, so a failed
            // subscribe is reported to the caller rather than leaving it silently without events.
            if (!MediaClientAPI.RegisterMediaStreamManagerListeners(this.Handle.Handle, this.mediaStreamAttachedCallback, this.mediaStreamDetachedCallback))
            {
                throw new MediaFacadeMethodException("RegisterMediaStreamManagerListeners", "Native media client method RegisterMediaStreamManagerListeners has failed!");
            }

            // Log the registration
            this.Logger.Trace("The native media stream manager event callbacks have been registered.");
        }

        /// <summary>
        /// Unregisters the native media stream manager listener callbacks.
        /// </summary>
        private void UnregisterMediaStreamManagerListeners()
        {
            // Failures are logged and swallowed so that unsubscribing and disposal can always
            // finish; the trace in finally is written even when unregistering failed.
            try
            {
                // Unregister the media stream manager callbacks
                if (this.Handle != null && this.Handle.IsValid)
                {
                    MediaClientAPI.UnregisterMediaStreamManagerListeners(this.Handle.Handle);
                }
            }
            catch (Exception exception)
            {
                // Log it and swallow it
                this.Logger.Error($"Failed to unsubscribe the native media stream manager event callbacks - {exception}");
            }
            finally
            {
                // Log the trace
                this.Logger.Trace("The native media stream manager event callbacks have been unregistered.");
            }
        }

        /// <summary>
        /// Handles the native media stream attached callback.
        /// </summary>
        /// <param name="streamType">Type of the stream.</param>
        /// <param name="streamIndex">Index of the stream.</param>
        private void OnMediaStreamAttachedCallback(int streamType, int streamIndex)
        {
            // Native callbacks can still arrive while unsubscribing or after disposal, so they are
            // dropped here rather than raised to listeners that are being removed.
            if (this.CheckDisposed() || !this.IsSubscribed || this.IsUnsubscribing)
            {
                this.Logger.Warn("Media stream attached event has been ignored because object is either disposed or has been unsubscribed.");
                return;
            }

            // This may be null when the stream type maps to Undefined or the index is negative;
            // the attach event is raised with it regardless.
            MediaStreamSettings eventArgsMediaStreamSettings = CreateMediaStreamSettings(streamType, streamIndex);
            this.RaiseStreamAttachEvent(new MediaStreamAttachEventArgs(eventArgsMediaStreamSettings), false);
        }

        /// <summary>
        /// Handles the native media stream detached callback.
        /// </summary>
        /// <param name="streamType">Type of the stream.</param>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <param name="lastFrame">The last video frame.</param>
        private void OnMediaStreamDetachedCallback(int streamType, int streamIndex, string lastFrame)
        {
            // The same guard as the attached callback, so a detach arriving during or after
            // unsubscribe is dropped.
            if (this.CheckDisposed() || !this.IsSubscribed || this.IsUnsubscribing)
            {
                this.Logger.Warn("Media stream detached event has been ignored because object is either disposed or has been unsubscribed.");
                return;
            }

            // A bad type or a negative index yields MediaStreamKey.Invalid instead of throwing, so
            // the detach event is raised with that key.
            MediaStreamKey eventArgsMediaStreamKey = MediaStreamManagerEventSource.CreateMediaStreamKey(streamType, streamIndex);
            MediaStreamDetachEventArgs eventArgs = new MediaStreamDetachEventArgs(eventArgsMediaStreamKey);

            // A null or blank frame string leaves LastFrame unset, and a string that fails to
            // deserialize is logged and likewise leaves it unset; in both cases the detach event
            // is still raised.
            if (!string.IsNullOrWhiteSpace(lastFrame))
            {
                try
                {
                    eventArgs.LastFrame = JsonConvert.DeserializeObject<VideoFrameData>(lastFrame);
                }
                catch (Exception exception)
                {
                    this.Logger.Error($"Failed to deserialize video frame data in media stream detach event - {exception}");
                }
            }

            this.RaiseStreamDetachEvent(eventArgs, false);
        }

        /// <summary>
        /// Creates the media stream key.
        /// </summary>
        /// <param name="streamType">Type of the interop stream.</param>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>The media stream key. Notes that it might be invalid if the arguments are bad.</returns>
        private static MediaStreamKey CreateMediaStreamKey(int streamType, int streamIndex)
        {
            MediaStreamType streamMediaStreamType = MediaClientInteropAdapters.ToModelType(streamType);

            // Fill the event argument's media stream key
            if (streamMediaStreamType == MediaStreamType.Undefined || streamIndex < 0)
            {
                return MediaStreamKey.Invalid;
            }

            return new MediaStreamKey(streamMediaStreamType, streamIndex);
        }

        /// <summary>
        /// Creates the media stream settings given the native media stream arguments.
        /// </summary>
        /// <param name="streamType">Type of the stream.</param>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>The media stream settings. Notes that null is returned if the arguments are bad.</returns>
        private static MediaStreamSettings CreateMediaStreamSettings(int streamType, int streamIndex)
        {
            // Fill the event argument's media stream key
            MediaStreamKey streamMediaStreamKey = MediaStreamManagerEventSource.CreateMediaStreamKey(streamType, streamIndex);
            // Make sure the stream media stream key is valid (error check)
            if (!streamMediaStreamKey.IsValid())
            {
                return null;
            }

            // The connection type is always FIBER
            return new MediaStreamSettings(streamMediaStreamKey, MediaFacadeConstants.SourceKind);
        }
    }
}
