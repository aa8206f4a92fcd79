#region References

using System;
using SeldaNix.Logging.Interfaces;

#endregion

namespace SeldaNix.Logging
{
    /// <summary>
    ///     Manages requests to create ILogger instances.
    /// </summary>
    public static class LoggerFactory
    {
        /// <summary>
        /// This is a strong static reference, so the facade lives until ClearLoggerFacade is
        /// called.
        /// </summary>
        private static ILoggerFacade loggerFacade;

        #region Methods

        /// <summary>
        ///     Determines if the logger facade is initialized.
        /// </summary>
        /// <returns></returns>
        public static bool IsLoggerFacadeSet()
        {
            return loggerFacade != null;
        }

        /// <summary>
        ///     Determines if the specified logger facade is matches the initialized logger facade.
        /// </summary>
        /// <returns></returns>
        public static bool IsLoggerFacadeSet(ILoggerFacade facade)
        {
            if (facade == null || loggerFacade == null)
            {
                return false;
            }

            // Facades match by Name ignoring case, not by reference, so two distinct facades with
            // the same name count as a match.
            return string.Compare(loggerFacade.Name, facade.Name, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        ///     Sets the logger facade.
        /// </summary>
        /// <param name="facade"></param>
        public static void SetLoggerFacade(ILoggerFacade facade)
        {
            // The facade can be set only once. A second call throws even with the same facade, so
            // call ClearLoggerFacade before replacing it. This check runs before the null check,
            // so passing null to an already-set factory raises InvalidOperationException.
            if (loggerFacade != null)
            {
                throw new InvalidOperationException(@"Logging facade is already set");
            }

            if (facade == null)
            {
                throw new ArgumentNullException(nameof(facade), "Failed to set logger facade");
            }

            loggerFacade = facade;
        }

        /// <summary>
        ///     Clears the logger facade.
        /// </summary>
        public static void ClearLoggerFacade()
        {
            loggerFacade = null;
        }

        /// <summary>
        ///     Gets the logger using the specified logger facade.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Logger facade is not set</exception>
        public static ILogger GetLogger()
        {
            if (loggerFacade == null)
            {
                throw new InvalidOperationException(@"Logging facade is not set");
            }

            return loggerFacade.GetLogger();
        }

        /// <summary>
        ///     Gets the logger using the specified logger facade and logger name.
        /// </summary>
        /// <param name="name">Name of the logger.</param>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Logger facade is not set</exception>
        public static ILogger GetLogger(string name)
        {
            if (loggerFacade == null)
            {
                throw new InvalidOperationException(@"Logging facade is not set");
            }

            return loggerFacade.GetLogger(name);
        }

        /// <summary>
        ///     Determines whether this instance [the level to check] is enabled.
        /// </summary>
        /// <param name="levelToCheck">The level to check.</param>
        /// <returns>
        ///     <c>true</c> if this instance [the level to check] is enabled, otherwise <c>false</c>.
        /// </returns>
        public static bool IsLevelEnabled(object levelToCheck)
        {
            if (levelToCheck == null)
            {
                return false;
            }

            // With no facade every level is reported disabled instead of throwing.
            return loggerFacade != null && loggerFacade.IsEnabledFor(levelToCheck);
        }

        #endregion
    }
}
