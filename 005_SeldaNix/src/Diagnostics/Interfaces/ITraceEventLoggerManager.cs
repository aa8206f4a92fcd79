/*
 * Declares a trace-event log writer that holds a configuration and file settings. It writes either
 * a single record or a collection, can clear the file, and closes synchronously or asynchronously;
 * TraceEventLoggerManager implements it.
 */
using System.Threading.Tasks;

using SeldaNix.Diagnostics.DTOs;
using SeldaNix.Logging.Core;

namespace SeldaNix.Diagnostics.Interfaces
{
    public interface ITraceEventLoggerManager
    {
        #region Properties

        LoggingConfiguration       Configuration        { get; }

        TraceEventLogSettings      TraceSettings        { get; set; }
        #endregion

        #region Methods

        void Clear();

        Task WriteAsync(string record);
        Task WriteAsync(TraceEventCollection eventCollection);

        void Close();
        Task CloseAsync();
        #endregion
    }
}
