/*
 * Reads the server port and the remoting client mode from the command line once, during
 * construction, and exposes them next to the configuration object it is given. A null command line
 * is replaced with one built from an empty argument array. A value that cannot be read is logged
 * as an error, and its property keeps the type's default.
 */
using System;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Server.Arguments;
using SeldaNix.MediaClient.Server.Configuration;
using SeldaNix.MediaClient.Server.DTOs;
using SeldaNix.MediaClient.Server.Interfaces;

namespace SeldaNix.MediaClient.Server.Services
{
    /// <summary>
    /// The Application Configuration Service
    /// </summary>
    internal sealed class ApplicationConfigurationService : IApplicationConfigurationService
    {
        #region Instance Data

        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger logger;

        #endregion

        /// <summary>
        /// The configuration is required. The command line is optional. The logger must be assigned
        /// before the command line is parsed, because parsing reports failures through it.
        /// </summary>
        public ApplicationConfigurationService(IApplicationConfiguration applicationConfiguration,
                                               IApplicationCommandLine applicationCommandLine,
                                               ILoggerFacade loggerFacade)
        {
            this.ApplicationConfiguration = applicationConfiguration ?? throw new ArgumentNullException(nameof(applicationConfiguration), "Application configuration argument is required!");
            // Substituting an empty command line keeps the property non-null, so the parsing below
            // can call it without a null check.
            this.ApplicationCommandLine = applicationCommandLine ?? new ApplicationCommandLine(new string[0]);

            this.logger = new LazyLogger<ApplicationConfigurationService>(loggerFacade);

            // Parsing runs only here, so ServerPort and RemotingClientMode are fixed once the
            // object exists. Their setters are private.
            ParseCommandLine();
        }
        /// <summary>
        /// Gets the application configuration
        /// </summary>
        public IApplicationConfiguration ApplicationConfiguration { get; }

        /// <summary>
        /// Gets the application command line
        /// </summary>
        public IApplicationCommandLine ApplicationCommandLine { get; }

        /// <summary>
        /// Gets the server port
        /// </summary>
        public int ServerPort { get; private set; }

        /// <summary>
        /// Gets the remoting client mode
        /// </summary>
        public RemotingClientMode RemotingClientMode { get; private set; }

        #region Private Methods

        /// <summary>
        /// Parse the command line
        /// </summary>
        private void ParseCommandLine()
        {
            // Asks for the argument by the character 'p' and the name "port" as an int. On success
            // the value is stored as given, without a range check.
            if (this.ApplicationCommandLine.TryGetArgument('p', "port", out int serverPort))
            {
                this.ServerPort = serverPort;
            }
            else
            {
                // On failure ServerPort stays 0. Construction continues rather than throwing.
                this.logger.Error("Failed to parse the server port from the command line");
            }

            // Reads the mode as a RemotingClientMode value, using 'm' and "mode" in the same way
            // as the port.
            if (this.ApplicationCommandLine.TryGetArgument('m', "mode", out RemotingClientMode remotingClientMode))
            {
                this.RemotingClientMode = remotingClientMode;
            }
            else
            {
                // On failure RemotingClientMode keeps the enum's default value.
                this.logger.Error("Failed to parse the mode from the command line");
            }
        }

        #endregion Private Methods
    }
}
