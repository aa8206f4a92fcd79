/*
 * Logs a failure inside an event handler as one Error line naming the event, and appends the
 * exception text when there is one.
 */
using SeldaNix.Logging.Interfaces;
using System;

namespace SeldaNix.MediaClient.Utilities
{
    public static class EventDispatcherLoggerHelper
    {
        public static void LogError(ILogger logger, string eventName, Exception exception)
        {
            // A missing logger or a blank event name writes nothing, while a null exception still
            // logs the shorter message.
            if (logger == null || string.IsNullOrWhiteSpace(eventName))
                return;

            string message = exception != null
                ? string.Format("An exception occurred while executing an event handler for [{0}] - {1}", eventName, exception)
                : "An exception occurred while executing an event handler for [" + eventName + "]";

            logger.Error(message);
        }
    }
}
