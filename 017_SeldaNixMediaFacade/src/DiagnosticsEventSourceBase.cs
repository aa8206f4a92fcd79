using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaFacade.Interfaces;
using Newtonsoft.Json;
using System;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    /// Defines the base diagnostics event source class.
    /// </summary>
    public class DiagnosticsEventSourceBase : EventSourceBase, IDiagnosticsEventSource
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticsEventSourceBase"/> class.
        /// </summary>
        protected DiagnosticsEventSourceBase()
        {
        }
        
        #endregion

        #region Properties
        /// <summary>
        /// Gets the sequence number generator instance.
        /// </summary>
        protected SequenceNumberGenerator SequenceNumberGenerator { get; } = new SequenceNumberGenerator();

        #endregion

        #region IDiagnosticEventEmitter
        
        /// <summary>
        /// Media session statistics event.
        /// </summary>
        /// <value>
        /// Arg: <see cref="MediaSessionStatisticsEventArgs"/>
        /// </value>
        public event EventHandler<MediaSessionStatisticsEventArgs> MediaSessionStatsReceived;

        /// <summary>
        /// Raises the <see cref="MediaSessionStatsReceived" /> event.
        /// </summary>
        /// <param name="args">The <see cref="MediaSessionStatisticsEventArgs" /> event data.</param>
        public virtual void RaiseMediaSessionStatisticsReceivedEvent(MediaSessionStatisticsEventArgs args)
        {
            // This overload calls handlers directly, outside RaiseEvent, so it ignores the
            // subscription state and handler exceptions reach the caller.
            MediaSessionStatsReceived?.Invoke(this, args);            
        }

        /// <summary>
        /// Raises the <see cref="MediaSessionStatsReceived" /> event.
        /// </summary>
        /// <param name="statistics">The <see cref="MediaSessionStatsReceived" /> event data.</param>
        /// <param name="hasError">Whether an error occurred while obtaining the statistics.</param>
        public virtual void RaiseMediaSessionStatisticsReceivedEvent(string statistics, bool hasError)
        {
            // With no handlers attached, the JSON is never parsed and no sequence number is used.
            if (MediaSessionStatsReceived == null)
            {
                return;
            }

            MediaSessionStatisticsEventArgs statsArgs = null;
            try
            {
                if (hasError)
                {
                    // Error results still take a sequence number, so every notification has its
                    // own number.
                    statsArgs = new MediaSessionStatisticsEventArgs(true, SequenceNumberGenerator.GetNext());
                }
                else
                {                    
                    MediaSessionStatistics stats = JsonConvert.DeserializeObject<MediaSessionStatistics>(statistics);
                    statsArgs = new MediaSessionStatisticsEventArgs(stats, SequenceNumberGenerator.GetNext());
                }
            }
            catch
            {
                // A parse failure is reported as an error result instead of being thrown.
                statsArgs = new MediaSessionStatisticsEventArgs(true, SequenceNumberGenerator.GetNext());
            }
            finally
            {
                // Handlers are called exactly once per call with non-null args, whether parsing
                // succeeded or failed. Handler exceptions are not caught.
                MediaSessionStatsReceived.Invoke(this, statsArgs);
            }
        }


        #endregion

        #region IEventSource

        /// <inheritdoc />
        protected override void OnSubscribe()
        {
        }

        /// <inheritdoc />
        protected override void OnUnsubscribe()
        {
        }

        #endregion
    }
}
