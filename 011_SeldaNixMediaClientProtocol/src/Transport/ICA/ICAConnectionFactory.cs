/*
 * Creates ICAConnection instances bound to one of two fixed virtual channel names, one for media
 * traffic and one for logging, each with a logger named after its channel.
 */
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaClient.Protocol.Transport.ICA
{
    public static class ICAConnectionFactory
    {
        private const string MediaChannelName = "BJNBLUE";
        private const string LoggingChannelName = "BJNLOGS";

        public static ICAConnection CreateMediaConnection(ILoggerFacade loggerFacade)
        {
            return new ICAConnection(MediaChannelName, loggerFacade);
        }

        public static ICAConnection CreateLoggingConnection(ILoggerFacade loggerFacade)
        {
            return new ICAConnection(LoggingChannelName, loggerFacade);
        }
    }
}
