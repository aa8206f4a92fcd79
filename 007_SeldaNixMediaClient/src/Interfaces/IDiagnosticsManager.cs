/*
 * Requests media session statistics asynchronously; the results arrive through
 * MediaSessionStatsReceived, and IsInitialized reports readiness.
 */
using SeldaNix.MediaClient.Events;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IDiagnosticsManager
    {
        event EventHandler<MediaSessionStatisticsEventArgs> MediaSessionStatsReceived;

        bool IsInitialized { get; }

        Task RequestMediaSessionStatisticsAsync();

    }
}
