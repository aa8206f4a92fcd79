/*
 * A disposable source of ILogger instances that offers the same level checks as a logger.
 * GetLogger can be called with or without a logger name.
 */
#region References

using System;

#endregion

namespace SeldaNix.Logging.Interfaces
{
    /// <summary>
    ///     Hands out the loggers of one logging back end.
    /// </summary>
    public interface ILoggerFacade : IDisposable
    {
        string Name { get; }

        bool IsEnabledFor(object level);

        bool IsVerboseEnabled();

        bool IsTraceEnabled();

        bool IsDebugEnabled();

        bool IsInfoEnabled();

        bool IsWarnEnabled();

        bool IsErrorEnabled();

        bool IsFatalEnabled();

        ILogger GetLogger();

        ILogger GetLogger(string name);
    }
}
