#region References

using SeldaNix.Logging.Attributes;
using System;
using System.Linq;
using SeldaNix.Logging.Interfaces;

#endregion

namespace SeldaNix.Logging
{
    /// <summary>
    ///     LazyLogger
    /// </summary>
    public sealed class LazyLogger<T> : LazyLogger
    {
        #region Constructors

        /// <summary>
        ///     Create an instance of LazyLogger.
        /// </summary>
        public LazyLogger()
        {
        }

        /// <summary>
        ///     Create an instance of LazyLogger.
        /// </summary>
        /// <param name="name">Name of the logger to be acquired later on.</param>
        public LazyLogger(string name)
            : base(name)
        {
        }

        /// <summary>
        ///     Create an instance of LazyLogger.
        /// </summary>
        /// <param name="loggerFacade">The ILoggerFacade instance from which to acquire the`ILogger` instance.</param>
        public LazyLogger(ILoggerFacade loggerFacade)
            : base(loggerFacade)
        {
        }

        /// <summary>
        ///     Create an instance of LazyLogger.
        /// </summary>
        /// <param name="name">Name of the logger to be acquired later on.</param>
        /// <param name="loggerFacade">The ILoggerFacade instance from which to acquire the`ILogger` instance.</param>
        public LazyLogger(string name, ILoggerFacade loggerFacade) : base(name, loggerFacade)
        {
        }

        #endregion

        #region Override Methods

        /// <summary>
        ///     Gets the logger name from the attribute that annotates the <typeparamref name="T" /> declaring type.
        /// </summary>
        /// <returns>Logger name or the default logger name.</returns>
        protected override string GetLoggerName()
        {
            // Names are resolved in this order: explicit name, then LoggerAttribute on T or its
            // bases, then T's simple name.
            if (!string.IsNullOrEmpty(PreferredLoggerName))
            {
                return PreferredLoggerName;
            }

            // Passing true means an attribute on a base class also applies. If several are found,
            // only the first one returned is used.
            var loggerAttr = typeof(T).GetCustomAttributes(typeof(LoggerAttribute), true)
                .FirstOrDefault() as LoggerAttribute;
            if (loggerAttr == null)
            {
                // For a generic T this is the reflection name, for example "List`1" for List<int>.
                return typeof(T).Name;
            }

            // HasName false yields an empty name, which CreateLogger turns into a request for the
            // unnamed logger.
            if (!loggerAttr.HasName)
            {
                return string.Empty;
            }
            
            // The name is trimmed, so an all-whitespace name becomes empty and also selects the
            // unnamed logger.
            return !string.IsNullOrEmpty(loggerAttr.Name) && !string.IsNullOrEmpty(loggerAttr.Name) ? loggerAttr.Name.Trim() : typeof(T).Name;
        }

        #endregion
    }
}
