/*
 * Polls the media client's diagnostics manager for session statistics and exposes each answer as
 * bindable properties. A one-shot timer fires OnTime, which sends a stats request tagged with this
 * class name and then re-arms the timer by setting its interval. The answer arrives separately
 * through the MediaSessionStatsReceived event, where OnDiagnosticsReceived ignores answers with
 * other tags and copies the rest into the properties and child view models on a thread-pool task.
 * Dispose stops the timer, and OnTime checks the disposed flag so a tick that is already queued
 * does nothing.
 */
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using Prism.Mvvm;
using System;
using System.Timers;

using SeldaNix.Logging;
using System.Threading.Tasks;
using SeldaNix.MediaClient.Events;
using System.Net.NetworkInformation;

namespace SeldaNix.AppUI.ViewModels.Diagnostics
{
    public sealed class DiagnosticsViewModel : BindableBase, IDisposable
    {

        readonly ILogger logger = new LazyLogger<DiagnosticsViewModel>();

        /// <summary>
        /// Delay between ticks. It starts at one second and is replaced whenever RefreshRate is
        /// set, but it is read only when a tick re-arms the timer, so a change takes effect from
        /// the next cycle.
        /// </summary>
        TimeSpan poolingInterval = new TimeSpan(0, 0, 1);
        readonly Timer timer;
        readonly IDiagnosticsManager diagnosticsManager;

        /// <summary>
        /// UserData carries the class name so OnDiagnosticsReceived can recognise replies to its
        /// own requests.
        /// </summary>
        public MediaSessionStatsRequest StatsRequest { get; private set; } = new MediaSessionStatsRequest(new MediaSessionStatsFilter(), nameof(DiagnosticsViewModel));

        public DiagnosticsViewModel(IMediaClientLocator mediaClientLocator)
        {
            // Throws ArgumentNullException when the locator, its media client or the client's
            // DiagnosticsManager is null, not only when the locator itself is null.
            diagnosticsManager = mediaClientLocator?.GetMediaClient()?.DiagnosticsManager ?? throw new ArgumentNullException(nameof(mediaClientLocator));
            diagnosticsManager.MediaSessionStatsReceived += this.OnDiagnosticsReceived;

            timer =  new Timer(poolingInterval.TotalMilliseconds);
            timer.Elapsed += this.OnTime;
            // With AutoReset off the timer fires once per start, and OnTime re-arms it only after
            // the request has completed, so a slow request delays the next tick instead of
            // overlapping with it.
            timer.AutoReset = false;
            timer.Start();

            logger.Info("Created");
        }

        #region IDisposable Support
        bool disposedValue = false; 

        /// <summary>
        /// Only the first call does any work; the flag is set whatever disposing is, so later calls
        /// return at once.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    timer.Stop();
                    timer.Dispose();

                    logger.Info("Disposed.");
                }

                disposedValue = true;
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        private string status;
        public string Status
        {
            get { return status; }
            set { SetProperty(ref status, value, nameof(Status)); }
        }

        private uint frame;
        /// <summary>
        /// Sequence number of the last statistics event that was applied.
        /// </summary>
        public uint Frame
        {
            get { return frame; }
            set { SetProperty(ref frame, value, nameof(Frame)); }
        }
        
        private int cpuLoad;
        public int CpuLoad
        {
            get { return cpuLoad; }
            set { SetProperty(ref cpuLoad, value, nameof(CpuLoad)); }
        }

        private int processLoad;
        public int ProcessLoad
        {
            get { return processLoad; }
            set { SetProperty(ref processLoad, value, nameof(ProcessLoad)); }
        }

        private double outboundInstantaneousLoss;
        public double OutboundInstantaneousLoss
        {
            get { return outboundInstantaneousLoss; }
            set { SetProperty(ref outboundInstantaneousLoss, value, nameof(OutboundInstantaneousLoss)); }
        }

        private double inboundInstantaneousLoss;
        public double InboundInstantaneousLoss
        {
            get { return inboundInstantaneousLoss; }
            set { SetProperty(ref inboundInstantaneousLoss, value, nameof(InboundInstantaneousLoss)); }
        }

        private int totalOutboundBps;
        public int TotalOutboundBps
        {
            get { return totalOutboundBps; }
            set { SetProperty(ref totalOutboundBps, value, nameof(TotalOutboundBps)); }
        }

        private int totalInboundBps;
        public int TotalInboundBps
        {
            get { return totalInboundBps; }
            set { SetProperty(ref totalInboundBps, value, nameof(TotalInboundBps)); }
        }



        private int sendTmmbrBps;
        public int SendTmmbrBps
        {
            get { return sendTmmbrBps; }
            set { SetProperty(ref sendTmmbrBps, value, nameof(SendTmmbrBps)); }
        }

        private int outboundBweBps;
        public int OutboundBweBps
        {
            get { return outboundBweBps; }
            set { SetProperty(ref outboundBweBps, value, nameof(OutboundBweBps)); }
        }

        private int inboundBweBps;
        public int InboundBweBps
        {
            get { return inboundBweBps; }
            set { SetProperty(ref inboundBweBps, value, nameof(InboundBweBps)); }
        }

        private VideoDiagnosticsViewModel videoReceiveDiagnostics = new VideoDiagnosticsViewModel("Video Receive Statistics");
        public VideoDiagnosticsViewModel VideoReceiveDiagnostics
        {
            get { return this.videoReceiveDiagnostics; }
            set { SetProperty(ref this.videoReceiveDiagnostics, value, nameof(VideoReceiveDiagnostics)); }
        }

        private VideoDiagnosticsViewModel videoTransmitDiagnostics = new VideoDiagnosticsViewModel("Video Transmit Statistics");
        public VideoDiagnosticsViewModel VideoTransmitDiagnostics
        {
            get { return this.videoTransmitDiagnostics; }
            set { SetProperty(ref this.videoTransmitDiagnostics, value, nameof(VideoTransmitDiagnostics)); }
        }

        private AudioDiagnosticsViewModel audioDiagnostics = new AudioDiagnosticsViewModel();
        public AudioDiagnosticsViewModel AudioDiagnostics
        {
            get { return this.audioDiagnostics; }
            set { SetProperty(ref this.audioDiagnostics, value, nameof(AudioDiagnostics)); }
        }

        private int refreshRate = 1;
        public int RefreshRate
        {
            get { return this.refreshRate; }
            set
            {
                // The value is in whole seconds, so 5 becomes 5000 ms at the next re-arm. It must
                // be positive, because the timer rejects an interval of zero or less when OnTime
                // assigns it.
                this.poolingInterval = new TimeSpan(0, 0, value);
                SetProperty(ref this.refreshRate, value, nameof(RefreshRate));
            }
        }

        private async void OnTime(object sender, ElapsedEventArgs e)
        {
            // A tick that was already queued when Dispose ran returns here, before requesting
            // stats or touching the disposed timer.
            if (disposedValue) return;

            try
            {
                // we'll use the result when we get the event,
                // so just discard the result here.
                // We care about exceptions 
                await diagnosticsManager.RequestMediaSessionStatisticsAsync(this.StatsRequest);
            }
            catch (Exception ex)
            {
                logger.Error($"Cannot request diagnostics: {ex}");
            }

            // Setting Interval on a stopped timer with AutoReset off starts it again, so this line
            // schedules the next tick with the latest RefreshRate. It runs whether or not the
            // request failed.
            timer.Interval = poolingInterval.TotalMilliseconds;
        }

        private void OnDiagnosticsReceived(object sender, MediaSessionStatisticsEventArgs e)
        {
            // since many diagnostics viewmodel instances may exist at the same time
            // consider UserData to filter out statistics not initiated by this viewmodel
            if (e?.Statistics?.Request is null
                || e.Statistics.Request.UserData != nameof(DiagnosticsViewModel))
            {
                return;
            }

            // no need for this to be synchronized async, since 
            // the e.Stats instance is created just for us.
            MediaSessionStatistics stats = e.Statistics;

            // The handler returns at once, and the properties raise their change notifications
            // from a thread-pool thread. Any exception inside, including one from missing
            // VideoStats, is logged and reported through Status.
            _ = Task.Run(() =>
            {
                try
                {
                    Frame = e.SequenceNumber;
                    // Missing system or bandwidth sections become zeros rather than keeping the
                    // previous values.
                    CpuLoad = stats.SystemStats?.CpuLoad ?? 0;
                    ProcessLoad = stats.SystemStats?.ProcessLoad ?? 0;
                    OutboundInstantaneousLoss = stats.BandwidthStats?.OutboundInstantaneousLoss ?? 0;
                    InboundInstantaneousLoss = stats.BandwidthStats?.InboundInstantaneousLoss ?? 0;
                    TotalOutboundBps = stats.BandwidthStats?.TotalOutboundBps ?? 0;
                    TotalInboundBps = stats.BandwidthStats?.TotalInboundBps ?? 0;
                    SendTmmbrBps = stats.BandwidthStats?.SendTmmbrBps ?? 0;
                    OutboundBweBps = stats.BandwidthStats?.OutboundBweBps ?? 0;
                    InboundBweBps = stats.BandwidthStats?.InboundBweBps ?? 0;

                    // Audio text is rebuilt as a new child view model each time, while the two
                    // video child view models are kept and updated in place.
                    AudioDiagnostics = new AudioDiagnosticsViewModel(stats.AudioStats);
                    VideoReceiveDiagnostics.Update(stats.VideoStats.VideoReceiveStats);
                    VideoTransmitDiagnostics.Update(stats.VideoStats.VideoTransmitStats);
                    Status = "Updated";
                }
                catch (Exception ex)
                {
                    logger.Error($"Cannot update stats, {ex}");
                    Status = $"Cannot update statistics, see log for details.";
                }
            });
        }
    }
}
