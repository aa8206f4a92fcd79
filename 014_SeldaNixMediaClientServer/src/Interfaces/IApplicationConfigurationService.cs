using SeldaNix.MediaClient.Server.Configuration;
using SeldaNix.MediaClient.Server.DTOs;

namespace SeldaNix.MediaClient.Server.Interfaces
{
    /// <summary>
    /// Configuration service.
    /// </summary>
    public interface IApplicationConfigurationService
    {
        /// <summary>
        /// Application configuration.
        /// </summary>
        IApplicationConfiguration ApplicationConfiguration { get; }

        /// <summary>
        /// Application command line.
        /// </summary>
        IApplicationCommandLine ApplicationCommandLine { get; }

        /// <summary>
        /// Port used by server.
        /// </summary>
        int ServerPort { get; }

        /// <summary>
        /// Remoting client mode.
        /// </summary>
        RemotingClientMode RemotingClientMode { get; }
    }
}
