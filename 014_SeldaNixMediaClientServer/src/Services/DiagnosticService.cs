/*
 * Concrete diagnostic service that adds its own fatal log line to the shared exception handling in
 * DiagnosticServiceBase.
 */
using System;

using SeldaNix.Logging.Attributes;

namespace SeldaNix.MediaClient.Server.Services
{
    /// <summary>
    /// Sets the logger name for this service through the logging library's attribute.
    /// </summary>
    [LoggerAttribute(Name = nameof(DiagnosticService))]
    internal class DiagnosticService : DiagnosticServiceBase
    {
        public DiagnosticService(Logging.Interfaces.ILoggerFacade loggerFacade)
            : base(loggerFacade)
        {
        }

        #region Overrides

        /// <summary>
        /// Handle the exception
        /// </summary>
        public override void HandleException(Exception ex)
        {
            // Logs first. The base call then logs again and either breaks into the debugger or
            // runs the configured action.
            this.Logger.Fatal($"Unhandled exception[Generic]: {ex}");

            base.HandleException(ex);
        }

        #endregion Overrides
    }
}
