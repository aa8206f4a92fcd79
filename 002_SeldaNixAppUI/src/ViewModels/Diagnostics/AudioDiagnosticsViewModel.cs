/*
 * Turns one media session audio statistics snapshot into a single multi-line text block for
 * display. A new instance is built for each snapshot: the statistics constructor formats the text
 * at once, while the parameterless constructor shows a placeholder until the first snapshot
 * arrives.
 */
using SeldaNix.MediaClient.DTOs;
using Prism.Mvvm;

namespace SeldaNix.AppUI.ViewModels.Diagnostics
{
    public sealed class AudioDiagnosticsViewModel : BindableBase
    {
        private string audioStatistics;

        public AudioDiagnosticsViewModel(MediaSessionAudioStatistics statistics)
        {
            this.AudioStatistics = AudioStatisticsToString(statistics);
        }

        public AudioDiagnosticsViewModel()
        {
            this.AudioStatistics = "Not Initialized";
        }

        public string AudioStatistics
        {
            get
            {
                return this.audioStatistics;
            }
            set
            {
                SetProperty(ref this.audioStatistics, value, nameof(this.AudioStatistics));
            }
        }

        /// <summary>
        /// Builds three tab-separated lines of levels, bitrates and DNR values, then one line each
        /// for uplink and downlink packet loss, jitter, payload bytes and corrected packets. Both
        /// stat and stat.AudioStreamStats are read without null checks, so they must be present.
        /// </summary>
        private static string AudioStatisticsToString(MediaSessionAudioStatistics stat)
        {
            return
                    $"Transmit Level: {stat.TransmitLevel}\t"
                  + $"Output Level: {stat.OutputLevel}\t"
                  + $"Signal/Noise: {stat.SignalToNoiseRatio}\n"
                  + $"Inbound bitrate: {stat.InboundBitrate}\t"
                  + $"Outbound bitrate: {stat.OutboundBitrate}\n"
                  + $"DNR status: {stat.DnrStatus}\t"
                  + $"DNR noise removal: {stat.DnrNoiseRemoval}\t"
                  + $"DNR suppression gain: {stat.DnrSuppressionGain}\n"
                  + $"Up Link>\t" + $"Packet Loss: {stat.AudioStreamStats.UpLinkPacketLossCount},\t" + $"Jitter: {stat.AudioStreamStats.UpLinkJitter},\t" + $"Payload: {stat.AudioStreamStats.UpLinkPayloadBytes} b,\t" + $"Packet Corrected: {stat.AudioStreamStats.UpLinkPacketCorrectedCount}\n"
                  + $"Down Link>\t" + $"Packet Loss: {stat.AudioStreamStats.DownLinkPacketLossCount},\t" + $"Jitter: {stat.AudioStreamStats.DownLinkJitter},\t" + $"Payload: {stat.AudioStreamStats.DownLinkPayloadBytes} b,\t" + $"Packet Corrected: {stat.AudioStreamStats.DownLinkPacketCorrectedCount}\n";
        }

    }
}
