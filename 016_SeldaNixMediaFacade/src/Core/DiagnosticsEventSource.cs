using System;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaFacade.Interop;

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// Represents a diagnostics event source
    /// </summary>
    [Logger(Name = "DiagnosticsEventSource")]    
    internal class DiagnosticsEventSource : DiagnosticsEventSourceBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticsEventSource" /> class.
        /// </summary>
        /// <param name="mediaClientHandle">The media client handle source.</param>
        /// <exception cref="ArgumentNullException">mediaClientHandle</exception>
        public DiagnosticsEventSource(MediaClientHandle mediaClientHandle)
            : this(mediaClientHandle, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticsEventSource" /> class.
        /// </summary>
        /// <param name="mediaClientHandle">The media client handle or null.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        /// <exception cref="ArgumentNullException">mediaClientHandle</exception>
        public DiagnosticsEventSource(MediaClientHandle mediaClientHandle, ILoggerFacade loggerFacade)
        {
            // A null handle is rejected here; invalid or closed handles are only detected later,
            // when subscribing.
            if (mediaClientHandle == null)
                throw new ArgumentNullException(nameof(mediaClientHandle));

            Handle = mediaClientHandle;

            // The delegate is stored in a readonly field so it stays reachable for as long as
            // native code may invoke it; passing a temporary delegate would let it be collected
            // while still registered.
            mediaSessionStatsReceivedCallback = new MediaSessionStatsReceivedCallback(OnMediaSessionStatsReceivedCallback);

            Logger = new SeldaNix.Logging.LazyLogger<DiagnosticsEventSource>(loggerFacade);

            Logger.Trace("Created");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the media client handle.
        /// </summary>
        /// <value>
        /// The handle.
        /// </value>
        protected MediaClientHandle Handle { get; set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called when a media object is subscribed.
        /// </summary>
        protected override void OnSubscribe()
        {
            // Subscribing throws MediaClientHandleException on a missing, invalid or closed
            // handle, so no native registration is attempted with a bad handle.
            AssertMediaClientHandle();

            RegisterMediaSessionStatisticsListener();
        }

        /// <summary>
        /// Called when a media object is unsubscribed.
        /// </summary>
        protected override void OnUnsubscribe()
        {
            // Unsubscribing never throws: after dispose, or with a handle that is no longer
            // usable, there is nothing native to unregister.
            if (this.IsDisposed || !CheckMediaClientHandle())
                return;

            UnregisterMediaSessionStatisticsListener();
        }

        /// <summary>
        /// Asserts the status of media client handle.
        /// </summary>
        /// <exception cref="MediaClientHandleException">
        /// Media client handle is not set
        /// or
        /// Media client handle is null
        /// or
        /// Media client handle is invalid
        /// or
        /// Media client handle is closed
        /// </exception>
        protected void AssertMediaClientHandle()
        {
            // The checks run in this order so each one can safely dereference what the previous
            // one proved is not null.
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
        /// Checks the status of media client handle.
        /// </summary>
        /// <returns>
        /// A boolean value that indicates whether the media client is valid
        /// </returns>
        protected bool CheckMediaClientHandle()
        {
            // Non-throwing counterpart of AssertMediaClientHandle, used on paths that must not
            // fail.
            return Handle?.Handle != null
                && !Handle.Handle.IsInvalid
                && !Handle.Handle.IsClosed;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Registers the media session statistics listener.
        /// </summary>
        /// <exception cref="MediaFacadeMethodException">RegisterMediaSessionStatisticsListener - Native media client method RegisterMediaSessionStatisticsListener has failed!</exception>
        private void RegisterMediaSessionStatisticsListener()
        {
            // A false return from the native registration is turned into an exception, so the
            // caller's subscribe fails rather than silently receiving no statistics.
            if (!MediaClientAPI.RegisterMediaSessionStatisticsListener(Handle.Handle, mediaSessionStatsReceivedCallback))
            {
                Logger.Error("Failed to register the native media session statistics listerner.");

                throw new MediaFacadeMethodException(@"RegisterMediaSessionStatisticsListener",
                    @"Native media client method RegisterMediaSessionStatisticsListener has failed!");
            }
            Logger.Trace("The native media session statistics listener have been registered.");
        }

        /// <summary>
        /// Unregisters the media session statistics listener.
        /// </summary>
        private void UnregisterMediaSessionStatisticsListener()
        {
            // Unregistration failures are logged and swallowed so that teardown always completes.
            try
            {
                if (Handle != null && Handle.IsValid)
                    MediaClientAPI.UnregisterMediaSessionStatisticsListener(Handle.Handle);
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to unsubscribe the media session statistics listener - {ex}");
            }
            finally
            {
                // This trace is written even when the call was skipped or failed.
                Logger.Trace("The native media session statistics listener has been unregistered.");
            }
        }

        /// <summary>
        /// Callback invoked to process media session statistics
        /// </summary>
        /// <param name="statistics">The media session statistics.</param>
        /// <param name="error">If it is an error.</param>
        private void OnMediaSessionStatsReceivedCallback(string statistics, bool error)
        {
            // Statistics that arrive after unsubscribe or dispose are dropped.
            if (!this.CanRaiseEvent())
                return;
            
            RaiseMediaSessionStatisticsReceivedEvent(statistics, error);
        }

        #endregion

        #region Fields

        /// <summary>
        /// The media session statistics received callback.
        /// </summary>
        private readonly MediaSessionStatsReceivedCallback mediaSessionStatsReceivedCallback;

        #endregion
    }
}
