/*
 * Extends the subscribable event source with an event that delivers media session statistics.
 */
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Events;
using System;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IDiagnosticsEventSource : IEventSource
    {
       event EventHandler<MediaSessionStatisticsEventArgs> MediaSessionStatsReceived;
    }
}
