#region References

using System;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;

#endregion

namespace SeldaNix.Logging
{
    /// <summary>
    /// Abstract Logger Manager
    /// </summary>
    public abstract class AbstractLoggerManager : IDisposable
    {
        /// <summary>
        /// Indicates whether this instance has been disposed
        /// </summary>
        private bool disposeValue;

        #region Initialization / Deinitialization

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Initializes the specified configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public abstract void Initialize(LoggingConfiguration configuration);

        /// <summary>
        /// Deinitializes this instance.
        /// </summary>
        public abstract void Deinitialize();

        #endregion

        /// <summary>
        /// Indicates whether the manager succeeded to call Initialize, otherwise;
        /// the manager will use the default DisabledLogger.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is initialized; otherwise, <c>false</c>.
        /// </value>
        public bool IsInitialized { get; protected set; }

        #region LogLevel

        /// <summary>
        /// Gets the log level.
        /// </summary>
        public LogLevel Level => GetLogLevel();

        /// <summary>
        /// Gets the log level.
        /// </summary>
        /// <returns></returns>
        public abstract LogLevel GetLogLevel();

        /// <summary>
        /// Sets the log level.
        /// </summary>
        /// <param name="level">The level.</param>
        public abstract void SetLogLevel(LogLevel level);

        /// <summary>
        /// Gets or sets the logger facade.
        /// </summary>
        /// <value>
        /// The logger facade.
        /// </value>
        public ILoggerFacade LoggerFacade { get; protected set; }

        #endregion

        //  see https://docs.microsoft.com/en-us/visualstudio/code-quality/ca1063?view=vs-2022
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c>
        /// to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here. The flag is set even when Deinitialize throws,
            // so a later Dispose does not retry it.
            if (disposeValue)
                return;

            try
            {
                // dispose managed state in this method, if any
                if (disposing)
                {
                    // Only an explicit Dispose runs Deinitialize. The finalizer passes false and
                    // skips it, because other managed objects may already have been finalized.
                    Deinitialize();
                }
            }
            finally
            {
                // Setting the flag in finally marks the instance disposed even if Deinitialize
                // fails, and that exception still reaches the caller.
                disposeValue = true;
            }
        }

        /// <summary>
        /// Override the finalizer only if Dispose(bool disposing) has code
        /// to free unmanaged resources.
        /// </summary>
        /// <remarks>See https://docs.microsoft.com/en-us/visualstudio/code-quality/ca1063?view=vs-2022#overriding-for-unmanaged-resources </remarks>
        ~AbstractLoggerManager()
        {
            // do not change this code.  put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }

        /// <summary>
        /// Release resources
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        #region IsEnabledFor

        /// <summary>
        /// Determines whether the specified specified log level is enabled.
        /// </summary>
        /// <param name="level">The log level to check</param>
        /// <returns>
        ///   <c>true</c> if the specified specified log level is enabled; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsEnabledFor(LogLevel level)
        {
            // With no facade this answers false rather than throwing.
            return LoggerFacade?.IsEnabledFor(level) ?? false;
        }

        #endregion

        #region GetLogger

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <returns></returns>
        public virtual ILogger GetLogger()
        {
            // While LoggerFacade is unset this returns null, not a DisabledLogger, so callers must
            // check the result.
            return LoggerFacade?.GetLogger();
        }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public virtual ILogger GetLogger(string name)
        {
            // This also returns null without a facade; otherwise the name is passed through
            // unchanged.
            return LoggerFacade?.GetLogger(name);
        }

        #endregion
    }
}
