using SeldaNix.Logging.Core;
using System.Threading.Tasks;

namespace SeldaNix.Diagnostics.Interfaces
{
    /// <summary>
    /// A redux recorder manager interface
    /// </summary>
    public interface IReduxRecorderManager
    {
        /// <summary>
        /// Gets the Configuration.
        /// </summary>
        /// <value>The configuration.</value>
        LoggingConfiguration Configuration { get; }

        /// <summary>
        /// Record async
        /// </summary>
        /// <param name="record">Record</param>
        /// <returns>Async task</returns>
        Task RecordAsync(string record);

        /// <summary>
        /// Close
        /// </summary>
        void Close();

        /// <summary>
        /// Close async
        /// </summary>
        /// <returns>Async task</returns>
        Task CloseAsync();
    }
}
