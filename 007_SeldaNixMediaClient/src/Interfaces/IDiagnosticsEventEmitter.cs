/*
 * Lets code publish media session statistics as a string, together with a flag marking errors.
 */
namespace SeldaNix.MediaClient.Interfaces
{
    public interface IDiagnosticsEventEmitter
    {
        void RaiseMediaSessionStatisticsReceivedEvent(string statistics, bool hasError);
    }
}
