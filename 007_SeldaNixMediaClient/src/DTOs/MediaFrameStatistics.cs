/*
 * Counts frames and frame errors with interlocked increments, stamps the time of the first frame,
 * and reports a frame rate as frames over whole elapsed seconds once at least ten seconds have
 * passed since that first frame.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaFrameStatistics
    {
        /// <summary>
        /// Frame rates measured over shorter spans are reported as unavailable.
        /// </summary>
        private const int FrameRateMinimumTimeElapsedInSeconds = 10;

        public uint FrameCount => (uint)this.frameCount;

        public uint FrameErrorCount => (uint)this.frameErrorCount;

        public bool IsFrameRateAvailable => this.GetIsFrameRateAvailable();

        public MediaRatio FrameRate => this.CalculateFrameRate();

        public DateTime FirstTick { get; private set; }

        private int frameCount;
        private int frameErrorCount;

        public int Tick()
        {
            // Only the first call after construction or Reset stamps the start time, so Reset also
            // restarts the timing window.
            if (this.FirstTick == default(DateTime)) this.FirstTick = DateTime.Now;

            System.Threading.Interlocked.Increment(ref this.frameCount);
            return this.frameCount;
        }

        public int FrameError()
        {
            System.Threading.Interlocked.Increment(ref this.frameErrorCount);
            return this.frameErrorCount;
        }

        public void Reset()
        {
            this.frameCount = 0;
            this.frameErrorCount = 0;
            this.FirstTick = default(DateTime);
        }

        public void ResetFrameErrorCount()
        {
            this.frameErrorCount = 0;
        }

        private MediaRatio CalculateFrameRate()
        {
            // Before ten seconds have passed, or before any Tick, an empty MediaRatio is returned.
            if (!this.IsFrameRateAvailable || this.FirstTick == default(DateTime))
                return new MediaRatio();

            uint fps = (uint)this.frameCount;
            // Elapsed seconds are truncated: 300 frames over 12.7 seconds gives 300/12.
            uint elapsedSeconds = (uint)(DateTime.Now - this.FirstTick).TotalSeconds;
            return new MediaRatio(fps, elapsedSeconds);
        }

        private bool GetIsFrameRateAvailable()
        {
            uint elapsedSeconds = (uint)(DateTime.Now - this.FirstTick).TotalSeconds;
            return elapsedSeconds >= FrameRateMinimumTimeElapsedInSeconds; 
        }
    }
}
