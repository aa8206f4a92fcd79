/*
 * Forwards native stream-manager notifications about streams being attached and detached to
 * managed callbacks. Subscribe points the two delegate fields at the instance handlers and
 * registers them with FiberNativeAPI for the fiber context. Unsubscribe unregisters them and puts
 * no-op lambdas back. Each notification becomes a MediaStreamInfo, and a notification whose type
 * converts to None or whose index is negative is dropped. Start, Stop and IsStarted are aliases of
 * Subscribe, Unsubscribe and IsSubscribed.
 */
using System;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Interop;

namespace SeldaNix.MediaClient.Facades
{
    internal class FiberMediaStreamManagerEventSource : FiberContextHost, Interfaces.IMediaStreamManagerEventSource
    {
        #region constructors/destructor

        /// <summary>
        /// Chains to the main constructor with no logger facade.
        /// </summary>
        public FiberMediaStreamManagerEventSource(FiberContext fiberContext)
            : this(fiberContext, null)
        { }

        #endregion constructors/destructor

        #region fields

        private readonly ILogger logger;

        /// <summary>
        /// Hold the delegates passed to native code. They start and end as no-op lambdas and point
        /// at the instance handlers only from Subscribe until the next unsubscribe or a failed
        /// registration.
        /// </summary>
        private MediaStreamAttachedCallback streamAttachedCallback = (d, e) => { };
        private MediaStreamDetachedCallback streamDetachedCallback = (d, e) => { };

        #endregion fields

        #region constructors/destructor

        public FiberMediaStreamManagerEventSource(FiberContext fiberContext, ILoggerFacade loggerFacade)
            : base(fiberContext)
        {
            logger = new LazyLogger<FiberMediaStreamManagerEventSource>(loggerFacade);

            logger.Trace("Created");
        }

        /// <summary>
        /// Only the explicit Dispose path unregisters; the finalizer just marks the object
        /// disposed. IsDisposing makes Unsubscribe log rather than rethrow. Any other exception
        /// from this cleanup is logged here and not rethrown.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                logger.Trace("Disposing...");

                IsDisposing = true;
                if (disposing)
                {
                    Unsubscribe();
                }
            }
            catch (Exception ex)
            {
                logger.Error($"An exception occurred while disposing component - {ex}");
            }
            finally
            {
                logger.Trace("Disposed");

                IsSubscribed = false;
                IsDisposing = false;
                IsDisposed = true;
            }
        }

        ~FiberMediaStreamManagerEventSource()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion constructors/destructor

        #region IEventSource

        public bool IsSubscribed { get; private set; }

        public void Subscribe()
        {
            AssertDisposed();
            AssertFiberContext();

            try
            {
                // Assigned before registration so native code receives the real handlers. The
                // catch block puts the no-ops back if registration returns false or throws.
                streamAttachedCallback = OnStreamAttachedCallback;
                streamDetachedCallback = OnStreamDetachedCallback;

                if (!FiberNativeAPI.RegisterStreamManagerCallbacks(
                    FiberContext.Handle,
                    streamAttachedCallback,
                    streamDetachedCallback))
                {
                    throw new MediaFacadeMethodException(
                        nameof(FiberNativeAPI.RegisterStreamManagerCallbacks),
                        $"Native fiberclient method {nameof(FiberNativeAPI.RegisterStreamManagerCallbacks)} has failed!");
                }

                IsSubscribed = true;

                logger.Info("The media stream manager event callbacks have been registered.");
                logger.Info("Subscribed");
            }
            catch (Exception ex)
            {
                streamAttachedCallback = (d, e) => { };
                streamDetachedCallback = (d, e) => { };

                logger.Error($"Failed to subscribe to media stream manager notifications - {ex}");

                throw new ComponentInitializeException(
                    nameof(FiberMediaStreamManagerEventSource),
                    "Failed to subscribe to media stream manager notifications",
                    ex);
            }
        }

        public void Unsubscribe()
        {
            // A disposed object, or one where CheckFiberContext returns true, skips the native
            // call and only clears the flag.
            if (CheckDisposed() || CheckFiberContext())
            {
                IsSubscribed = false;
                return;
            }

            try
            {
                // Unregistering is skipped for a null or invalid context, yet the success trace
                // and the finally reset still run.
                if (FiberContext != null && FiberContext.IsValid)
                {
                    FiberNativeAPI.UnregisterStreamManagerCallbacks(FiberContext.Handle);
                }

                logger.Trace("The media stream manager event callbacks have been unregistered.");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to unsubscribe the media stream manager event callbacks - {ex}");

                if (IsDisposing == false)
                {
                    throw;
                }
            }
            finally
            {
                // Runs even when the error is rethrown, so the object always ends unsubscribed
                // with no-op handlers.
                IsSubscribed = false;
                streamAttachedCallback = (d, e) => { };
                streamDetachedCallback = (d, e) => { };

                logger.Info("Unsubscribed");
            }
        }

        #endregion IEventSource

        #region IMediaStreamManagerEventSource

        public Action<MediaStreamInfo> StreamAttachCallback { get; set; }
        public Action<MediaStreamInfo> StreamDetachCallback { get; set; }

        public bool IsStarted => IsSubscribed;

        public void Start() => Subscribe();

        public void Stop() => Unsubscribe();

        #endregion IMediaStreamManagerEventSource

        #region private methods

        /// <summary>
        /// Notifications are ignored after disposal or while no attach consumer is set.
        /// </summary>
        private void OnStreamAttachedCallback(int streamType, int streamIndex)
        {
            if (CheckDisposed())
            {
                return;
            }

            if (StreamAttachCallback == null)
            {
                return;
            }

            var mediaStreamInfo = CreateMediaStreamInfo(streamType, streamIndex);
            if (mediaStreamInfo != null)
            {
                StreamAttachCallback(mediaStreamInfo);
            }
        }

        private void OnStreamDetachedCallback(int streamType, int streamIndex)
        {
            if (CheckDisposed())
            {
                return;
            }

            if (StreamDetachCallback == null)
            {
                return;
            }

            var mediaStreamInfo = CreateMediaStreamInfo(streamType, streamIndex);
            if (mediaStreamInfo != null)
            {
                StreamDetachCallback(mediaStreamInfo);
            }
        }

        /// <summary>
        /// Converts the native stream type and index into a MediaStreamInfo, or returns null when
        /// they are invalid. For example, an index of -1, or a type that ConvertStreamType maps to
        /// None, yields null, and the consumer callback is not invoked.
        /// </summary>
        private static MediaStreamInfo CreateMediaStreamInfo(int streamType, int streamIndex)
        {
            var convertedStreamtype = FiberInteropHelpers.ConvertStreamType(streamType);
            if (convertedStreamtype == MediaStreamType.None || streamIndex < 0)
            {
                return null;
            }

            var mediaStreamKey = new MediaStreamKey(convertedStreamtype, streamIndex);
            return new MediaStreamInfo(mediaStreamKey, MediaFacadeConstants.SourceKind);
        }

        #endregion private methods
    }
}
