namespace SeldaNix.MediaClient.Core
{
    using System;
    using Newtonsoft.Json;
    using SeldaNix.MediaClient.Events;

    /// <summary>
    /// One stream event as the stream event log keeps it: its code, the time it was recorded and the
    /// event arguments (the verbose log's "EventText"). <see cref="ToString"/> is the simple log's line.
    /// </summary>
    public sealed class MediaStreamEventRecord
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamEventRecord"/> class.
        /// </summary>
        /// <param name="args">The stream event's arguments.</param>
        public MediaStreamEventRecord(EventArgs args)
        {
            Timestamp = DateTime.UtcNow;
            EventText = args;
            switch (args)
            {
                case MediaStreamAttachEventArgs e:
                    Set("MC_MEDIA_STREAM_ATTACH", e.SequenceNumber, $"R{e.MediaStreamKey.StreamIndex} => {e.StreamInfo?.ContributingSource}");
                    break;
                case MediaStreamDetachEventArgs e:
                    Set("MC_MEDIA_STREAM_DETACH", e.SequenceNumber, $"R{e.MediaStreamKey.StreamIndex} => {e.StreamInfo?.ContributingSource}");
                    break;
                case MediaStreamUpdateEventArgs e:
                    Set("MC_MEDIA_STREAM_UPDATE", e.SequenceNumber, $"R{e.MediaStreamKey.StreamIndex} => {e.StreamInfo?.ContributingSource}");
                    break;
                case MediaStreamSourceUpdateEventArgs e:
                    Set("MC_VIDEO_STREAM_SOURCE_UPDATED", e.SequenceNumber, $"R{e.MediaStreamKey.StreamIndex}: {e.OldValue} => {e.NewValue}");
                    break;
                case ParticipantStreamAttachEventArgs e:
                    Set("MC_PARTICIPANT_STREAM_ATTACH", e.SequenceNumber, $"{e.ParticipantKey} => R{e.MediaStreamKey.StreamIndex}");
                    break;
                case ParticipantStreamUpdateEventArgs e:
                    Set("MC_PARTICIPANT_STREAM_UPDATE", e.SequenceNumber, $"{e.ParticipantKey}: R{e.OldValue.StreamIndex} => R{e.NewValue.StreamIndex}");
                    break;
                case ParticipantStreamDetachEventArgs e:
                    Set("MC_PARTICIPANT_STREAM_DETACH", e.SequenceNumber, $"{e.ParticipantKey}");
                    break;
                default:
                    Set(args?.GetType().Name ?? string.Empty, 0, string.Empty);
                    break;
            }
        }

        /// <summary>
        /// Gets the event code (MC_MEDIA_STREAM_ATTACH, MC_PARTICIPANT_STREAM_DETACH...).
        /// </summary>
        public string EventCode { get; private set; }

        /// <summary>
        /// Gets the time (UTC) the event was recorded.
        /// </summary>
        public DateTime Timestamp { get; }

        /// <summary>
        /// Gets the event's arguments.
        /// </summary>
        public object EventText { get; }

        /// <summary>
        /// Gets the event's sequence number.
        /// </summary>
        [JsonIgnore]
        public uint SequenceNumber { get; private set; }

        /// <summary>
        /// Gets the short text of the event's streams for the simple log.
        /// </summary>
        [JsonIgnore]
        public string Summary { get; private set; }

        /// <summary>
        /// The simple log's line, in the columns of its stream summary lines.
        /// </summary>
        public override string ToString() => $"{Timestamp:HH:mm:ss:ffff} | {EventCode,-30} | {SequenceNumber,-6} | {Summary}";

        private void Set(string eventCode, uint sequenceNumber, string summary)
        {
            EventCode = eventCode;
            SequenceNumber = sequenceNumber;
            Summary = summary;
        }
    }
}
