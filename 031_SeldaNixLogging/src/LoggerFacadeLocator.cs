#region References

using System;
using SeldaNix.Logging.Interfaces;

#endregion

namespace SeldaNix.Logging
{
    /// <summary>
    ///     Static class that will locate the logger facade
    ///     in the application..
    /// </summary>
    public static class LoggerFacadeLocator
    {
        /// <summary>
        /// The facade is held weakly, so the locator does not keep it alive. The owner must hold a
        /// strong reference, or lookups start failing after a garbage collection.
        /// </summary>
        private static WeakReference<ILoggerFacade> loggerFacadeWeakReference;

        #region Methods

        /// <summary>
        ///     Determines if the logger facade is initialized.
        /// </summary>
        /// <returns></returns>
        public static bool IsLoggerFacadeSet()
        {
            // This also becomes false once the facade has been collected.
            return GetLoggerFacade() != null;
        }

        /// <summary>
        ///     Sets the facade.
        /// </summary>
        /// <param name="loggerFacade">The logger facade.</param>
        /// <returns></returns>
        public static bool SetLoggerFacade(ILoggerFacade loggerFacade)
        {
            // A null facade is refused with false, and any previously registered facade stays in
            // place.
            if (loggerFacade == null)
                return false;

            // This replaces any earlier facade; unlike LoggerFactory, there is no set-once rule
            // here.
            loggerFacadeWeakReference = new WeakReference<ILoggerFacade>(loggerFacade);
            return true;
        }

        /// <summary>
        ///     Clears the logger facade.
        /// </summary>
        public static void ClearLoggerFacade()
        {
            loggerFacadeWeakReference = null;
        }

        /// <summary>
        ///     Gets the logger using the specified logger facade.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Logger facade is not set</exception>
        public static ILogger GetLogger()
        {
            var loggerFacade = GetLoggerFacade();
            if (loggerFacade == null)
                throw new InvalidOperationException("Logger facade is not set");

            return loggerFacade.GetLogger();
        }

        /// <summary>
        ///     Gets the logger using the specified logger facade.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Logger facade is not set</exception>
        public static ILogger GetLazyLogger()
        {
            var loggerFacade = GetLoggerFacade();
            if (loggerFacade == null)
                throw new InvalidOperationException("Logger facade is not set");

            // The LazyLogger keeps a strong reference to the facade, so it stays usable even if
            // the weak reference later dies.
            return new LazyLogger(loggerFacade);
        }

        /// <summary>
        ///     Gets the logger using the specified logger facade and logger name.
        /// </summary>
        /// <param name="name">Name of the logger.</param>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Logger facade is not set</exception>
        public static ILogger GetLogger(string name)
        {
            var loggerFacade = GetLoggerFacade();
            if (loggerFacade == null)
                throw new InvalidOperationException("Logger facade is not set");

            return loggerFacade.GetLogger(name);
        }

        /// <summary>
        ///     Gets the logger using the specified logger facade and logger name.
        /// </summary>
        /// <param name="name">Name of the logger.</param>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Logger facade is not set</exception>
        public static ILogger GetLazyLogger(string name)
        {
            var loggerFacade = GetLoggerFacade();
            if (loggerFacade == null)
                throw new InvalidOperationException("Logger facade is not set");

            return new LazyLogger(name, loggerFacade);
        }

        /// <summary>
        ///     Gets the logger facade.
        /// </summary>
        /// <returns></returns>
        private static ILoggerFacade GetLoggerFacade()
        {
            // TryGetTarget yields a strong reference, so the returned facade cannot be collected
            // between the check and its use.
            return loggerFacadeWeakReference != null && loggerFacadeWeakReference.TryGetTarget(out var instance)
                ? instance
                : null;
        }

        #endregion
    }
}
