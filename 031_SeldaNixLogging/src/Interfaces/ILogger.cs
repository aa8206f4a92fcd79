/*
 * A named logger. Each fixed-level write from Verbose to Fatal has a matching Is…Enabled check.
 * IsEnabledFor and Log take the level as an untyped object, so which values count as levels is
 * left to the implementation.
 */
#region References

#endregion

namespace SeldaNix.Logging.Interfaces
{
    /// <summary>
    ///     A named logger that writes messages at a log level.
    /// </summary>
    public interface ILogger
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

        void Verbose(string message);

        void Trace(string message);

        void Debug(string message);

        void Info(string message);

        void Warn(string message);

        void Error(string message);

        void Fatal(string message);

        void Log(object level, string message);
    }
}
