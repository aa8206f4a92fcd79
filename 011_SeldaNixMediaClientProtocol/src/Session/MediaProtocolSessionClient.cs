/*
 * Provides a protocol session client that adds nothing to the base session except its logger. The
 * logger is named after the class, with a non-blank settings name in brackets, e.g.
 * "MediaProtocolSessionClient[main]". The shorter constructor supplies the default versioning
 * strategy.
 */
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Transport;
using SeldaNix.MediaClient.Protocol.Versioning;

namespace SeldaNix.MediaClient.Protocol.Session
{
    public sealed class MediaProtocolSessionClient : ProtocolSessionClient
    {
        public MediaProtocolSessionClient(ProtocolSessionSettings protocolSessionSettings, IConnection connection, ILoggerFacade loggerFacade)
            : this(protocolSessionSettings, connection, new DefaultProtocolVersioningStrategy(), loggerFacade)
        {
        }

        /// <summary>
        /// Settings may be null, in which case the logger uses the plain class name.
        /// </summary>
        public MediaProtocolSessionClient(ProtocolSessionSettings protocolSessionSettings, IConnection connection, IProtocolVersioningStrategy protocolVersioningStrategy, ILoggerFacade loggerFacade)
            : base(protocolSessionSettings, connection, protocolVersioningStrategy, CreateLogger(protocolSessionSettings, loggerFacade))
        {
        }

        private static ILogger CreateLogger(ProtocolSessionSettings protocolSessionSettings, ILoggerFacade loggerFacade)
        {
            string name = protocolSessionSettings?.Name ?? string.Empty;
            return string.IsNullOrWhiteSpace(name)
                ? new Logging.LazyLogger("MediaProtocolSessionClient", loggerFacade)
                : new Logging.LazyLogger($"MediaProtocolSessionClient[{name}]", loggerFacade);
        }
    }
}
