/*
 * Declares a logger manager's surface: whether it is initialized, its current level and facade,
 * checking and changing the level, and getting a default or named logger. LoggerManager implements
 * the three properties explicitly.
 */
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.Diagnostics.Interfaces
{
    public interface ILoggerManager
    {
        #region Properties

        bool IsInitialized
        {
            get;
        }
        LogLevel Level
        {
            get;
        }
        ILoggerFacade LoggerFacade
        {
            get;
        }
        #endregion

        #region Methods

        bool IsEnabledFor(LogLevel level);

        void SetLogLevel(LogLevel level);

        ILogger GetLogger();
        ILogger GetLogger(string name);
        #endregion
    }
}
