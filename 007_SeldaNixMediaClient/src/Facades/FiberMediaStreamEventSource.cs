/*
 * Bridges the native per-stream listeners for one media stream to managed callbacks. Subscribe
 * resets and starts the frame statistics watcher, points the native delegate fields at the
 * instance handlers, then registers them with FiberNativeAPI for the stream type and index in
 * StreamKey. UnsubscribeInternal undoes this and is shared by Unsubscribe, Dispose and a failed
 * Subscribe. Each arriving frame is written into a pooled VideoFrame, counted in the statistics
 * and handed to FrameArrivedCallback. Size changes and stream errors go to their own callbacks.
 */
using System;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Interop;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.MediaClient.Exceptions;

namespace SeldaNix.MediaClient.Facades
{
    internal class FiberMediaStreamEventSource : FiberContextHost, IMediaStreamEventSource
    {
        #region fields

        /// <summary>
        /// Capacity handed to the VideoFrame pool. Between frame events this class keeps only one
        /// pooled frame out of the pool, latestVideoFrame.
        /// </summary>
        private const int VideoFramePoolCapacity = 30;
        private readonly ILogger logger;
        private readonly ObjectPool<VideoFrame> videoFrameObjectPool;
        private readonly MediaFrameStatistics mediaStatistics;
        private readonly MediaFrameStatisticsWatcher mediaStatisticsWatcher;
        /// <summary>
        /// Frame last passed to FrameArrivedCallback. It goes back to the pool when the next frame
        /// arrives, so a consumer that keeps the reference may see the object reused.
        /// </summary>
        private VideoFrame latestVideoFrame;
        private readonly object callbackLocker = new object();
        private readonly object statisticsWatcherLocker = new object();
        /// <summary>
        /// These fields keep the delegates given to native code referenced by this object, so the
        /// garbage collector does not reclaim a delegate that native code may still call. They
        /// start as no-op lambdas and return to no-ops after every unsubscribe.
        /// </summary>
        private FrameArrivedCallback nativeFrameArrivedCallback = (d, e, p, r) => { };
        private FrameSizeChangedCallback nativeFrameSizeChangedCallback = (d, e, p) => { };
        private StreamErrorCallback nativeStreamErrorCallback = (d, e) => { };

        #endregion fields

        #region constructors/destructor

        public FiberMediaStreamEventSource(FiberContext fiberContext, MediaStreamKey streamKey)
            : this(fiberContext, streamKey, null)
        { }

        public FiberMediaStreamEventSource(FiberContext fiberContext, MediaStreamKey streamKey, ILoggerFacade loggerFacade)
            : base(fiberContext)
        {
            // Checked before the pool, statistics or logger are built, so an invalid key fails
            // construction without creating them.
            if (!streamKey.IsValid())
            {
                throw new ArgumentException("Value should be valid.", nameof(streamKey));
            }

            StreamKey = streamKey;
            videoFrameObjectPool = new ObjectPool<VideoFrame>(
                () => new VideoFrame(MediaFacadeConstants.SourceKind),
                VideoFramePoolCapacity);

            ObjectName = $"MediaStreamEventSource[{StreamKey}-{ObjectId}]";

            mediaStatistics = new MediaFrameStatistics();
            mediaStatisticsWatcher = new MediaFrameStatisticsWatcher(mediaStatistics);

            // Built after ObjectName because the logger name is taken from it, so every later log
            // line carries the stream key and object id.
            logger = new LazyLogger(ObjectName, loggerFacade);
            logger.Trace("Created");
        }

        /// <summary>
        /// Shared by Dispose and the finalizer. Only the explicit path disposes the statistics
        /// watcher, but both paths unregister the native listeners. Because IsDisposing is true
        /// meanwhile, UnsubscribeInternal logs a failure instead of rethrowing it. The finally
        /// block marks the object disposed even if that cleanup fails.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                IsDisposing = true;

                if (disposing)
                {
                    lock (statisticsWatcherLocker)
                    {
                        mediaStatisticsWatcher.Dispose();
                    }
                }

                UnsubscribeInternal();
            }
            finally
            {
                IsSubscribed = false;
                IsDisposing = false;
                IsDisposed = true;
            }
        }

        ~FiberMediaStreamEventSource()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion constructors/destructor

        #region methods

        #region IEventSource

        public bool IsSubscribed { get; private set; }

        public bool IsClosed { get; private set; }

        /// <summary>
        /// Subscribe and Unsubscribe finish before they return, so no transition is ever pending.
        /// </summary>
        public bool IsSubscribing => false;

        public bool IsUnsubscribing => false;

        /// <summary>
        /// Closes the event source: the native listeners are unregistered for good.
        /// </summary>
        public void Close()
        {
            // IsClosed is set only once Unsubscribe returns. If Unsubscribe throws, the flag stays
            // false.
            Unsubscribe();
            IsClosed = true;
        }

        public void Subscribe()
        {
            AssertDisposed();
            AssertFiberContext();

            try
            {
                // Order matters here: the handler fields must point at the instance methods before
                // RegisterStreamListeners receives them. Otherwise native code would be handed the
                // no-op lambdas.
                StartStatisticsWatcher();
                SetNativeCallbacks();

                var convertedStreamType = FiberInteropHelpers.ConvertStreamType(StreamKey.StreamType);
                if (!FiberNativeAPI.RegisterStreamListeners(
                    FiberContext.Handle,
                    convertedStreamType,
                    StreamKey.StreamIndex,
                    nativeFrameArrivedCallback,
                    nativeFrameSizeChangedCallback,
                    nativeStreamErrorCallback))
                {
                    logger.Error($"Failed to register listeners for native media stream events.");

                    throw new MediaFacadeMethodException(
                        nameof(FiberNativeAPI.RegisterStreamListeners),
                        $"Native fiberclient method {nameof(FiberNativeAPI.RegisterStreamListeners)} has failed!");
                }

                logger.Info("Native media stream event listeners have been successfully registered.");

                IsSubscribed = true;
                logger.Info("Subscribed");
            }
            catch (Exception ex)
            {
                // Any failure, including a false return turned into MediaFacadeMethodException,
                // first unregisters and resets the handlers, then is wrapped in
                // ComponentInitializeException.
                UnsubscribeInternal();
                logger.Error($"Failed to subscribe to media stream notifications - {ex}");

                throw new ComponentInitializeException(
                    nameof(FiberMediaStreamEventSource),
                    "Failed to subscribe to media stream notifications",
                    ex);
            }
        }

        public void Unsubscribe()
        {
            // When CheckDisposed or CheckFiberContext returns true, no native call is made and
            // only the subscribed flag is cleared.
            if (CheckDisposed() || CheckFiberContext())
            {
                IsSubscribed = false;
                return;
            }

            UnsubscribeInternal();
        }

        #endregion IEventSource

        #region IMediaStreamEventSource

        public MediaStreamKey StreamKey { get; }
        public Action<VideoFrame> FrameArrivedCallback { get; set; }
        public Action<VideoFrame> FrameSizeChangedCallback { get; set; }
        public Action<int, string> StreamErrorCallback { get; set; }

        #endregion IMediaStreamEventSource

        #region private methods

        /// <summary>
        /// Runs for each native frame. A frame is dropped after disposal or while no
        /// FrameArrivedCallback is set, and in that case latestVideoFrame is left unchanged.
        /// </summary>
        private void OnFrameArrivedCallback(IntPtr surface, int width, int height, uint csrc)
        {
            if (CheckDisposed())
            {
                return;
            }

            // Copied to a local so that setting the property to null between the check and the
            // call cannot cause a NullReferenceException.
            var frameArrivedCallback = FrameArrivedCallback;
            if (frameArrivedCallback == null)
            {
                return;
            }

            var oldVideoFrame = latestVideoFrame;

            // The new frame is taken before the old one is released. While Get runs, the old frame
            // is still out of the pool and cannot be handed back as the new one.
            var newVideoFrame = videoFrameObjectPool.Get();
            if (oldVideoFrame != null)
            {
                videoFrameObjectPool.Release(oldVideoFrame);
            }

            // The pooled object is refilled with this event's native surface pointer, width,
            // height and csrc.
            newVideoFrame.Update(surface, width, height, csrc);
            latestVideoFrame = newVideoFrame;

            UpdateStatistics(latestVideoFrame);

            frameArrivedCallback(latestVideoFrame);
        }

        private void OnFrameSizeChangedCallback(IntPtr surface, int width, int height)
        {
            if (CheckDisposed())
            {
                return;
            }

            var frameSizeChangedCallback = FrameSizeChangedCallback;
            if (frameSizeChangedCallback == null)
            {
                return;
            }

            // A fresh VideoFrame is built here rather than taken from the pool, so a size change
            // never touches latestVideoFrame or the pool.
            var direct3DSurface = new Direct3DSurface(surface, width, height);
            var videoFrameFormat = new VideoFrameFormat(width, height);

            var videoFrame = new VideoFrame(direct3DSurface, videoFrameFormat, MediaFacadeConstants.SourceKind);
            frameSizeChangedCallback(videoFrame);
        }

        private void OnStreamErrorCallback(int errorCode, string errorMessage)
        {
            if (CheckDisposed())
            {
                return;
            }

            StreamErrorCallback?.Invoke(errorCode, errorMessage);
        }

        /// <summary>
        /// Stops the watcher first, then unregisters only if the fiber context exists and is valid.
        /// Errors are logged and rethrown unless the object is disposing. Whatever happens, the
        /// finally block clears IsSubscribed and swaps the handler fields back to no-ops.
        /// </summary>
        private void UnsubscribeInternal()
        {
            try
            {
                StopStatisticsWatcher();

                if (FiberContext != null && FiberContext.IsValid)
                {
                    var convertedStreamType = FiberInteropHelpers.ConvertStreamType(StreamKey.StreamType);
                    FiberNativeAPI.UnregisterStreamListeners(FiberContext.Handle, convertedStreamType, StreamKey.StreamIndex);

                    logger.Trace("The native media stream event callbacks have been unregistered.");
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to unsubscribe the media stream event callbacks - {ex}");

                if (IsDisposing == false)
                {
                    throw;
                }
            }
            finally
            {
                IsSubscribed = false;
                ResetNativeCallbacks();

                logger.Info("Unsubscribed");
            }
        }

        /// <summary>
        /// Every frame is counted. The frame log line is written only when the watcher reports the
        /// current tick as marked, so not every frame is logged.
        /// </summary>
        private void UpdateStatistics(VideoFrame videoFrame)
        {
            mediaStatistics.Tick();

            if (!mediaStatisticsWatcher.IsTickMarked())
            {
                return;
            }

            MediaFrameLoggerHelper.LogFrameReceived(logger, mediaStatistics, videoFrame);
        }

        private void ResetStatistics()
        {
            mediaStatistics.Reset();
        }

        #endregion private methods

        #region StatisticsHelper methods

        /// <summary>
        /// Counters are reset before the watcher starts, so a new subscription's statistics do not
        /// include frames from an earlier one.
        /// </summary>
        private void StartStatisticsWatcher()
        {
            ResetStatistics();

            lock (statisticsWatcherLocker)
            {
                mediaStatisticsWatcher?.StartWatcher();
            }
        }

        private void StopStatisticsWatcher()
        {
            lock (statisticsWatcherLocker)
            {
                mediaStatisticsWatcher?.StopWatcher();
            }
        }

        #endregion StatisticsHelper methods

        #region callbacks (setters/resetters) methods

        /// <summary>
        /// Both this and ResetNativeCallbacks take callbackLocker, so the three fields are swapped
        /// together relative to any other code holding that lock.
        /// </summary>
        private void SetNativeCallbacks()
        {
            lock (callbackLocker)
            {
                nativeFrameArrivedCallback = OnFrameArrivedCallback;
                nativeFrameSizeChangedCallback = OnFrameSizeChangedCallback;
                nativeStreamErrorCallback = OnStreamErrorCallback;
            }
        }

        private void ResetNativeCallbacks()
        {
            lock (callbackLocker)
            {
                nativeFrameArrivedCallback = (d, e, p, r) => { };
                nativeFrameSizeChangedCallback = (d, e, p) => { };
                nativeStreamErrorCallback = (d, e) => { };
            }
        }

        #endregion callbacks (setters/resetters) methods

        #endregion methods
    }
}
