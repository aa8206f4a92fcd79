/*
 * Counts delivered frames and frame errors, and derives an average frame rate from the frame count
 * and the whole seconds elapsed since the first counted frame. Tick records the wall-clock time of
 * the first tick and then increments the frame counter, while FrameError increments only the error
 * counter. FrameRate is reported only after the ten-second minimum has passed; before that it
 * returns a default MediaRatio. Reset clears both counters and the first-tick time together, so
 * the next Tick starts a new measuring window.
 */
using System;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;


namespace SeldaNix.MediaClient.DTOs
{

    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaFrameStatistics : IMediaFrameStatistics
    {
        #region Constants
        /// <summary>
        /// Minimum whole seconds since FirstTick before GetIsFrameRateAvailable reports true.
        /// </summary>
        private const int FrameRateMinimumTimeElapsedInSeconds = 10;
        #endregion


        #region Member Variables
        private int frameCount = 0;
        private int frameErrorCount = 0;
        #endregion


        #region Properties
        public uint FrameCount => (uint)frameCount;

        public uint FrameErrorCount => (uint)frameErrorCount;

        /// <summary>
        /// A default value means no frame has been counted since construction or the last Reset.
        /// </summary>
        public DateTime FirstTick { get; private set; } = default(DateTime);

        public bool IsFrameRateAvailable => GetIsFrameRateAvailable();

        public MediaRatio FrameRate => CalculateFrameRate();
        #endregion


        #region Public API
        public int Tick()
        {
            // Init first tick.
            if (FirstTick == default(DateTime))
            {
                FirstTick = DateTime.Now;
            }

            // The counter is incremented atomically, and the value is then read back in a separate
            // step for the return.
            Interlocked.Increment(ref frameCount);

            return frameCount;
        }

        public int FrameError()
        {
            Interlocked.Increment(ref frameErrorCount);

            return frameErrorCount;
        }

        public void Reset()
        {
            frameCount = 0;
            frameErrorCount = 0;
            FirstTick = default(DateTime);
        }

        public bool ResetFrameErrorCount()
        {
            // Reports whether any errors were counted before the counter is zeroed.
            int temp = frameErrorCount;
            frameErrorCount = 0;
            return temp > 0;
        }
        #endregion


        #region Private Methods
        private MediaRatio CalculateFrameRate()
        {
            if (!IsFrameRateAvailable || FirstTick == default(DateTime))
            {
                return new MediaRatio();
            }

            uint numerator = (uint)frameCount;
            // The cast truncates fractional seconds, so 300 frames after 12.7 seconds gives the
            // ratio 300/12.
            uint denominator = (uint)(DateTime.Now - FirstTick).TotalSeconds;
            return new MediaRatio(numerator: numerator, denominator: denominator);
        }

        private bool GetIsFrameRateAvailable()
        {
            // The elapsed time is truncated to whole seconds before it is compared with the
            // minimum.
            uint totalSeconds = (uint)(DateTime.Now - FirstTick).TotalSeconds;
            return totalSeconds >= FrameRateMinimumTimeElapsedInSeconds;
        }
        #endregion

    }


}
