using SeldaNix.MediaClient.Server.Configuration;

namespace SeldaNix.MediaClient.Server.Interfaces
{
    /// <summary>
    /// Applicaton service.
    /// </summary>
    public interface IApplicationService
    {
        /// <summary>
        /// Application manager.
        /// </summary>
        IApplicationManager ApplicationManager { get; }

        /// <summary>
        /// Application details.
        /// </summary>
        IApplicationDetailsRepository ApplicationDetails { get; }

        /// <summary>
        /// Application configuration.
        /// </summary>
        IApplicationConfiguration ApplicationConfiguration { get; }

        /// <summary>
        /// Shuts down the application with the specified exit code.
        /// </summary>
        /// <param name="exitCode">Exit code.</param>
        void Shutdown(int exitCode);
    }
}
