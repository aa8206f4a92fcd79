/*
 * Shows one titled block of per-stream video statistics as text. Update walks the streams in the
 * given set through the nested VideoStreams wrapper and rebuilds the whole text on each call,
 * replacing what was shown before.
 */
using SeldaNix.MediaClient.DTOs;
using Prism.Mvvm;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SeldaNix.AppUI.ViewModels.Diagnostics
{
    public sealed class VideoDiagnosticsViewModel : BindableBase
    {
        string title;
        string videoStatistics;

        public VideoDiagnosticsViewModel(string title)
        {
            this.Title = title;
        }

        public string Title
        {
            get { return this.title; }
            set { SetProperty(ref this.title, value, nameof(Title)); }
        }

        public string VideoStatistics
        {
            get
            {
                return this.videoStatistics;
            }
            set
            {
                this.SetProperty(ref this.videoStatistics, value, nameof(this.VideoStatistics));
            }
        }

        internal void Update(VideoStreamStatsSet stats)
        {
            StringBuilder sb = new StringBuilder();
            int index = 0;
            // The streams come from a HashSet, so their order, and with it the numbering, may
            // change between calls; an empty set gives empty text.
            foreach(var stream in new VideoStreams(stats))
            {
                // Screen-share lines include the participant key, and every other stream type
                // shows N/A in that column. For example, the first stream at 1280x720 and 30 fps
                // starts with "0." and shows "1280x720@30".
                sb.AppendLine(stream.MediaStreamKey.StreamType == MediaStreamType.ScreenShare
                        ? $"{index++}. {stream.MediaStreamKey}\t{stream.ParticipantKey}\t{stream.Width}x{stream.Height}@{stream.FrameRate}\t{stream.TotalBitRate}bps\tLoss: {stream.CumulativeLost} [{stream.InstantaneousLoss}%]"
                        : $"{index++}. {stream.MediaStreamKey}\tN/A\t{stream.Width}x{stream.Height}@{stream.FrameRate}\t{stream.TotalBitRate}bps\tLoss: {stream.CumulativeLost} [{stream.InstantaneousLoss}%]");

            }

            this.VideoStatistics = sb.ToString();
        }

        /// <summary>
        /// Enumerable over the wrapped set; both enumerators hand back the set's own enumerator.
        /// </summary>
        class VideoStreams : IEnumerable<VideoStreamStats>
        {
            readonly System.Collections.Generic.HashSet<VideoStreamStats> streams;
            public VideoStreams(System.Collections.Generic.HashSet<VideoStreamStats> s)
            {
                this.streams = s;
            }

            public IEnumerator<VideoStreamStats> GetEnumerator()
            {
                return this.streams.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.streams.GetEnumerator();
            }
        }
    }
}
