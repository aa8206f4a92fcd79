using System;

namespace SeldaNix.MediaClient.Server.Interfaces
{
    /// <summary>
    /// Provides access to diagnostic methods.
    /// </summary>
    internal interface IDiagnosticService
    {
        /// <summary>
        /// Log an exception.
        /// </summary>
        /// <param name="ex">Exception.</param>
        void HandleException(Exception ex);
    }
}
