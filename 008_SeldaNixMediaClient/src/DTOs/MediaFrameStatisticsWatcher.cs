namespace SeldaNix.MediaClient.DTOs
{
    using System;
    using System.Timers;

    /// <summary>
    /// Defines the <see cref="MediaFrameStatisticsWatcher"/>
    /// </summary>    
    public class MediaFrameStatisticsWatcher : IDisposable
    {
        /// <summary>
        /// Defines the mediaStatistics
        /// </summary>
        private readonly IMediaFrameStatistics mediaStatistics;

        /// <summary>
        /// Defines the statsTimer
        /// </summary>
        private Timer statsTimer;

        /// <summary>
        /// Defines the totalMinutesElapsed
        /// </summary>
        private int totalMinutesElapsed;

        /// <summary>
        /// Defines the lastMinuteRecorded
        /// </summary>
        private int lastMinuteRecorded;

        /// <summary>
        /// Defines the isFrameRateAvailable
        /// </summary>
        private bool isFrameRateAvailable;

        #region IDisposable Support

        /// <summary>
        /// Defines the disposedValue
        /// </summary>
        private bool disposedValue;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFrameStatisticsWatcher"/> class.
        /// </summary>
        /// <param name="mediaStatistics">The <see cref="IMediaFrameStatistics"/></param>
        public MediaFrameStatisticsWatcher(IMediaFrameStatistics mediaStatistics)
        {
            // A null statistics source fails here because IsTickMarked reads it on every call.
            this.mediaStatistics = mediaStatistics ?? throw new ArgumentNullException(nameof(mediaStatistics), "MediaStatistics argument is required!");
        }

        /// <summary>
        /// The Dispose
        /// </summary>
        /// <param name="disposing">The <see cref="bool"/></param>
        private void Dispose(bool disposing)
        {
            // A second Dispose call, or the finalizer after Dispose, does nothing.
            if (disposedValue) { return; }
            if (statsTimer != null)
            {
                // remove timer elapsed handler before disposing
                statsTimer.Elapsed -= OnTimerElapsed;
                statsTimer.Dispose();
            }

            disposedValue = true;
        }

        /// <summary>
        /// The ~MediaFrameStatisticsWatcher
        /// </summary>
        ~MediaFrameStatisticsWatcher()
        {
            Dispose(false);
        }

        /// <summary>
        /// The Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The StartWatcher
        /// </summary>
        public virtual void StartWatcher()
        {
            // Any earlier timer is torn down first so two timers never count minutes on the same
            // counter.
            this.StopWatcher();

            // reset stats before starting a new timer
            this.totalMinutesElapsed = 0;
            this.lastMinuteRecorded = 0;
            this.isFrameRateAvailable = false;

            // create timer that runs every minute
            this.statsTimer = new Timer(TimeSpan.FromMinutes(1).TotalMilliseconds)
            {
                AutoReset = true,
            };

            this.statsTimer.Elapsed += this.OnTimerElapsed;
            this.statsTimer.Start();
        }

        /// <summary>
        /// The StopWatcher
        /// </summary>
        public virtual void StopWatcher()
        {
            // unsubscribe from timer elapsed event and dispose
            if (this.statsTimer != null)
            {
                this.statsTimer.Elapsed -= this.OnTimerElapsed;
                this.statsTimer.Dispose();
                // Clearing the field lets StopWatcher be called again, and lets StartWatcher run,
                // without touching a disposed timer.
                this.statsTimer = null;
            }
        }

        /// <summary>
        /// The IsTickMarked
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public virtual bool IsTickMarked()
        {
            // should log if this is the first FRAME
            if (this.mediaStatistics.FrameCount == 1)
            {
                // The first frame restarts the timer and resets all counters, so the minute count
                // starts at the first frame.
                this.StartWatcher();
                return true;
            }

            // should log if this is the first time frame rate is available
            if (!this.isFrameRateAvailable && this.mediaStatistics.IsFrameRateAvailable)
            {
                this.isFrameRateAvailable = true;
                return true;
            }

            // should log if this is the first minute
            if (this.totalMinutesElapsed == 1 && this.totalMinutesElapsed != this.lastMinuteRecorded)
            {
                // update last recorded minute
                this.lastMinuteRecorded = this.totalMinutesElapsed;
                return true;
            }

            // should log frame stats every 5 minutes
            if (this.totalMinutesElapsed % 5 == 0 && this.totalMinutesElapsed != this.lastMinuteRecorded)
            {
                // update last recorded minute
                this.lastMinuteRecorded = this.totalMinutesElapsed;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The OnTimerElapsed
        /// </summary>
        /// <param name="sender">The <see cref="object"/></param>
        /// <param name="e">The <see cref="ElapsedEventArgs"/></param>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // This runs on a timer thread while IsTickMarked reads the count on the caller's
            // thread, and nothing is locked.
            this.totalMinutesElapsed++;
        }
    }
}
