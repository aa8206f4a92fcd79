using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace SeldaNix.VideoShare.Player
{
    /// <summary>
    /// Controls video resource qualityby current bandwidth.
    /// It uses <see cref="Proxy"/> to read data from network and
    /// set necessary resource <see cref="VideoFileInfo"/>
    /// </summary>
    /// <remarks>
    /// When watcher joins the conference the starting resource
    /// index is set by the server. This class change resource
    /// in case of bandwidth can be not enough.
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Uses reactive.")]
    internal sealed class BandwidthController : IDisposable
    {
        /// <summary>
        /// This is added to every file's video bitrate so the required figure also covers the
        /// audio. For example, a 1,000,000 file needs 1,256,000.
        /// </summary>
        private const int AudioBitrateMax = 256 * 1000;
        /// <summary>
        /// This is also the minimum gap that GetResourceIndex requires between two decisions.
        /// </summary>
        private static readonly TimeSpan SynchronizationInterval = new TimeSpan(0, 0, 8); // 8s.
        private readonly ILogger logger;
        private readonly Timer timer = new Timer();
        private readonly Proxy proxy;

        private readonly int lowestIndex;
        private readonly bool enableUpscaling;
        /// <summary>
        /// An upshift needs the measured bitrate to be at least 1.6 times the candidate's
        /// requirement. For example, a 1,256,000 entry needs a reading of 2,009,600.
        /// </summary>
        private const double UncertaintyMargin = 1.6;
        /// <summary>
        /// Index 0 is the highest quality and the last index is the lowest. The list is assumed to
        /// be ordered from the highest bitrate to the lowest.
        /// </summary>
        private const int HighestIndex = 0;

        private bool isRunning;
        private DateTime lastCheck;
        private bool shouldCheckUpshift;
        private long totalLoadedBytes;
        private uint bitrate;
        private List<int> bitrates;
        private int resourceIndex;

        public event EventHandler<int> BandwidthIncreased;

        /// <summary>
        /// Creates an instance of controller.
        /// </summary>
        /// <param name="proxy">
        /// Proxy instance which reads data from network to calculate
        /// bandwidth.
        /// </param>
        /// <param name="videoFiles">
        /// List of resolutions for client.
        /// Client is able to use any resolution up to MAXIMAL one.
        /// </param>
        /// <param name="resourceIdx">
        /// Starting resource index.
        /// </param>
        internal BandwidthController(Proxy proxy, List<VideoFileInfo> videoFiles, int resourceIdx)
        {
            this.logger = new LazyLogger<BandwidthController>("VSS:Player:BandwidthCtl");
            this.proxy = proxy;
            this.timer.Interval = BandwidthController.SynchronizationInterval.TotalMilliseconds;
            this.timer.Elapsed += this.OnTimer;
            // The timer fires once per start. OnTimer restarts it after its work, so two ticks
            // never run at the same time.
            this.timer.AutoReset = false;

            resourceIndex = resourceIdx;
            // The entries keep the same order and indices as videoFiles.
            bitrates = videoFiles.Select(file => file.BitRate + AudioBitrateMax).ToList();
            lowestIndex = bitrates.Count - 1;

            logger.Info("Created");
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            logger.Trace("Disposing");

            Stop();

            timer.Dispose();
        }

        /// <summary>
        /// Starts controller.
        /// </summary>
        internal void Start()
        {
            logger.Info("Start watching");

            totalLoadedBytes = 0;
            timer.Start();
            // Resetting lastCheck here makes GetResourceIndex throw until a full interval has
            // passed since Start.
            lastCheck = DateTime.Now;
            isRunning = true;
        }

        /// <summary>
        /// Stops controller.
        /// </summary>
        internal void Stop()
        {
            logger.Info("Stop watching");

            isRunning = false;
            timer.Stop();
        }

        /// <summary>
        /// Returns proper resource index.
        /// </summary>
        /// <returns>Index of proper <see cref="VideoFileInfo"/>.</returns>
        /// <exception cref="InvalidOperationException">
        /// Thrown when this method is called too soon, right after reinitialization,
        /// when data is not collected so far.
        /// </exception>
        internal int GetResourceIndex()
        {
            // This refuses to decide on a bitrate that has not yet been measured over a full
            // interval.
            if (DateTime.Now - lastCheck < SynchronizationInterval)
            {
                throw new InvalidOperationException("Due to reinitialization, data has not been collected.");
            }

            lastCheck = DateTime.Now;
            
            var currentBitrate = bitrates[resourceIndex];
            logger.Info($"required bitrate: {currentBitrate / 1000} kbps, real bitrate: {bitrate / 1000} kbps");

            // A requirement equal to the measured bitrate counts as enough and goes to the upscale
            // path.
            resourceIndex = currentBitrate > bitrate ? GetDownscaleIndex() : GetUpscaleIndex();

            logger.Info($"Recommended index {resourceIndex}");

            return resourceIndex;
        }

        private int GetDownscaleIndex()
        {
            logger.Info("Downscale calculation...");
            // This finds the first entry the measured bitrate strictly exceeds. With descending
            // order, that is the best quality that fits.
            var index = bitrates.FindIndex(b => bitrate > b);
            if (index == -1)
            {
                logger.Info("The lowest resolution is used.");
                return lowestIndex;
            }

            if (index == resourceIndex && index > lowestIndex)
            {
                logger.Info("Recommended resolution is used, downscale by 1");
                return index - 1;
            }

            logger.Info($"Downscaling [{resourceIndex} > {index}] is recommended");
            return index;
        }

        private int GetUpscaleIndex()
        {
            logger.Info("Upscale calculation...");
            if (resourceIndex == HighestIndex)
            {
                logger.Trace("The higest resolution is used already");
                return HighestIndex;
            }

            // This finds the best quality whose requirement, with the margin applied, still fits
            // the measurement.
            var index = bitrates.FindIndex(b => b * UncertaintyMargin <= bitrate);

            if (index == -1 || index > resourceIndex)
            {
                logger.Trace("No higher resolution can be used");
                // The current index is kept. A drop in quality only ever comes from
                // GetDownscaleIndex.
                return resourceIndex;
            }

            logger.Trace($"Upscaling [{resourceIndex} > {index}] is recommended");
            return index;
        }

        private void OnTimer(object sender, ElapsedEventArgs e)
        {
            // A tick already queued when Stop ran ends here. It does not read the proxy or restart
            // the timer.
            if (!isRunning)
            {
                return;
            }

            // The proxy counter is reset on each read, so every reading covers one interval.
            var loadedBytes = proxy.GetDownloadedBytesAndReset();
            // Convert.ToUInt32 throws OverflowException for values above uint.MaxValue.
            bitrate = Convert.ToUInt32(loadedBytes);
            totalLoadedBytes += loadedBytes;
            logger.Trace($"Download: {loadedBytes / 1024} of {totalLoadedBytes / 1024} kb by {SynchronizationInterval} " +
                $"[bitrate: {bitrate / 1000} kbps]");

            if (enableUpscaling && shouldCheckUpshift && (resourceIndex != HighestIndex))
            {
                var currentIndex = resourceIndex;
                var recommendedIndex = GetUpscaleIndex();

                // A lower index means higher quality, so the event is raised only for a real
                // upscale.
                if (recommendedIndex < currentIndex)
                {
                    resourceIndex = recommendedIndex;

                    // Handlers run on the thread pool so they cannot delay the timer restart. They
                    // receive resourceIndex as read when the task runs.
                    Task.Run(() =>
                    {
                        logger.Info($"Download: {totalLoadedBytes / 1024} kb [bitrate: {bitrate / 1000} kbps]");
                        this.BandwidthIncreased?.Invoke(this, resourceIndex);
                    });
                }
            }

            // This timer is set every 8s by default.
            // Bandwidth state should be checked every 16s in a case of Upscale,
            // that will increase possible video duration to 16s.
            // But we should check the bandwidth state every 8s in a case of Downscale
            // to make faster reaction to bandwidth dropping.
            shouldCheckUpshift = !shouldCheckUpshift;

            timer.Start();
        }
    }
}
