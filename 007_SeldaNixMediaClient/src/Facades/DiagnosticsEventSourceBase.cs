/*
 * Turns a statistics string into one event for subscribers. The JSON is deserialized into
 * MediaSessionStatistics, while an error flag or any exception during parsing produces error-form
 * event args instead. Each raise takes a number from a per-instance sequence generator, and the
 * finally block fires the event on every path.
 */
namespace SeldaNix.MediaClient.Facades
{
    #region using

    using System;
    using SeldaNix.MediaClient.Core;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Events;
    using SeldaNix.MediaClient.Interfaces;
    using Newtonsoft.Json;

    #endregion

    public class DiagnosticsEventSourceBase : EventSourceBase, IDiagnosticsEventSource
    {
        #region Private Members

        protected SequenceNumberGenerator SequenceNumberGenerator { get; } = new SequenceNumberGenerator();

        #endregion

        #region Constructor / Destructor

        protected DiagnosticsEventSourceBase()
        {

        }

        #endregion

        #region Overrides

        protected override void OnSubscribe()
        {
        }

        protected override void OnUnsubscribe()
        {
        }

        #endregion

        #region IDiagnosticsEventSource

        public event EventHandler<MediaSessionStatisticsEventArgs> MediaSessionStatsReceived;

        public virtual void RaiseMediaSessionStatisticsReceivedEvent(string statistics, bool hasError)
        {
            // Returning before the try means that with no handlers, neither parsing nor a sequence
            // number is spent.
            if (MediaSessionStatsReceived == null)
            {
                return;
            }

            MediaSessionStatisticsEventArgs eventArgs = null;

            try
            {
                if (hasError)
                {
                    eventArgs = new MediaSessionStatisticsEventArgs(true, SequenceNumberGenerator.GetNext());
                    // This return still runs the finally block, so the error event is raised.
                    return;
                }

                var meetingConnectionStatistics = JsonConvert.DeserializeObject<MediaSessionStatistics>(statistics);
                eventArgs = new MediaSessionStatisticsEventArgs(meetingConnectionStatistics, SequenceNumberGenerator.GetNext());
            }
            catch
            {
                // A JSON parse failure is reported to subscribers as an error event rather than
                // propagating.
                eventArgs = new MediaSessionStatisticsEventArgs(true, SequenceNumberGenerator.GetNext());
            }
            finally
            {
                // Runs for the error, exception and success paths alike.
                MediaSessionStatsReceived(this, eventArgs);
            }
        }

        #endregion
    }
}
