/*
 * Lets Splat, which Squirrel uses for logging, write into the application's logger. Every Write
 * overload logs at Info whatever level it receives, and the exception overloads append the
 * exception text after the message.
 */
using System.ComponentModel;
using Splat;

namespace SeldaNix.Updater.Utilities
{
    public class SplatInfoLoggerAdapter : ILogger
    {
        private readonly SeldaNix.Logging.Interfaces.ILogger logger;

        public SplatInfoLoggerAdapter(SeldaNix.Logging.Interfaces.ILogger logger)
        {
            // Level tells Splat the minimum level; the Write methods themselves do not filter on
            // it.
            Level = LogLevel.Info;
            this.logger = logger;
        }

        public LogLevel Level { get; set; }

        public void Write([Localizable(false)] string message, LogLevel logLevel)
        {
            logger.Info(message);
        }

        public void Write(System.Exception exception, [Localizable(false)] string message, LogLevel logLevel)
        {
            logger.Info($"{message} {exception}");
        }

        public void Write([Localizable(false)] string message, System.Type type, LogLevel logLevel)
        {
            logger.Info(message);
        }

        public void Write(System.Exception exception, [Localizable(false)] string message, System.Type type, LogLevel logLevel)
        {
            logger.Info($"{message} {exception}");
        }
    }
}
