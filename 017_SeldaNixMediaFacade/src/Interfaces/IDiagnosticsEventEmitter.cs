/*
 * Raises media session statistics, either from ready arguments or from raw text plus an error
 * flag.
 */
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaFacade.Interfaces {
    public interface IDiagnosticsEventEmitter {

        void RaiseMediaSessionStatisticsReceivedEvent(MediaSessionStatisticsEventArgs args);

        void RaiseMediaSessionStatisticsReceivedEvent(string statistics, bool hasError);
    }
}
