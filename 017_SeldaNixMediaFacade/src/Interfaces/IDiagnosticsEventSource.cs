/*
 * Exposes session statistics as one event, under the subscribe and close lifecycle of
 * IEventSource.
 */
using System;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaFacade.Interfaces {
    public interface IDiagnosticsEventSource : IEventSource {

        event EventHandler<MediaSessionStatisticsEventArgs> MediaSessionStatsReceived;
    }
}
