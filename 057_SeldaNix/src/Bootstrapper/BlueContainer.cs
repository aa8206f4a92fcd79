/*
 * Acts as the application's service container for five managers. Each manager is assigned exactly
 * once through an internal Set method during bootstrapping. Callers read the managers through
 * interface-typed public properties, while internal code can use the concrete *Impl properties
 * that back them. Public getters return null until the matching setter has run. A setter throws if
 * its manager is already set or if the argument is null, and no order between setters is enforced.
 */
using System;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.Diagnostics.Interfaces;
using SeldaNix.Diagnostics.Managers;
using SeldaNix.Interfaces;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Protocol.Exceptions;
using SeldaNix.Protocol.Interfaces;
using SeldaNix.Protocol.Managers;
using SeldaNix.Managers;

namespace SeldaNix.Bootstrapper
{
    /// <summary>
    /// Blue win IoC container
    /// </summary>
    public class BlueContainer : IContainer
    {
        /// <summary>
        /// Default constructor.
        /// Made internal to restrict creation to when running in bootstrapper only
        /// </summary>
        internal BlueContainer()
        {
        }

        #region [ IContainer Interface Implementation ]

        /// <inheritdoc />
        /// <summary>
        /// Get the logger manager
        /// </summary>
        public ILoggerManager LoggerManager => LoggerManagerImpl;

        /// <summary>
        /// The private setter means only SetLoggerManager can assign this. LoggerManager just
        /// returns this value typed as the interface.
        /// </summary>
        internal LoggerManager LoggerManagerImpl { get; private set; }

        /// <inheritdoc />
        /// <summary>
        /// Get the command line manager
        /// </summary>
        public SeldaNix.Interfaces.ICommandLineManager CommandLineManager => CommandLineManagerImpl;

        internal CommandLineManager CommandLineManagerImpl { get; private set; }

        /// <inheritdoc />
        public IProtocolHandlerManager ProtocolHandlerManager => ProtocolHandlerManagerImpl;

        internal ProtocolHandlerManager ProtocolHandlerManagerImpl { get; private set; }
        
        /// <inheritdoc />
        /// <summary>
        /// Get the application manager
        /// </summary>
        public IApplicationManager ApplicationManager => ApplicationManagerImpl;

        internal ApplicationManager ApplicationManagerImpl { get; private set; }

        /// <inheritdoc />
        public IExceptionManager ExceptionManager { get; private set; }

        #endregion

        #region [ DI Loading functions ]
        
        internal void SetLoggerManager(LoggerManager dependency)
        {
            // The check reads the interface property, which returns the same backing Impl value,
            // so any non-null result means a previous call already succeeded.
            if (LoggerManager != null)
            {
                throw new InvalidOperationException("The logger manager dependency is already set.");
            }
            // The throw expression rejects null before assignment, so a failed call leaves the
            // manager unset and a later valid call can still succeed.
            LoggerManagerImpl = dependency ?? throw new ArgumentNullException(nameof(dependency), "The logger manager argument is required!");
        }

        internal void SetCommandLineManager(CommandLineManager dependency)
        {
            if (CommandLineManager != null)
            {
                throw new InvalidOperationException("The command line manager dependency is already set.");
            }
            CommandLineManagerImpl = dependency ?? throw new ArgumentNullException(nameof(dependency), "The command line manager argument is required!");
        }
        
        internal void SetProtocolHandlerManager(ProtocolHandlerManager dependency)
        {
            if (ProtocolHandlerManager != null)
            {
                throw new InvalidOperationException("The protocol handler manager dependency is already set.");
            }
            ProtocolHandlerManagerImpl = dependency ?? throw new ArgumentNullException(nameof(dependency), "The protocol handler manager argument is required!");
        }
        
        internal void SetApplicationManager(ApplicationManager dependency)
        {
            if (ApplicationManager != null)
            {
                throw new InvalidOperationException("The application manager dependency is already set.");
            }
            ApplicationManagerImpl = dependency ?? throw new ArgumentNullException(nameof(dependency), "The application manager argument is required!");
        }

        /// <summary>
        /// Unlike the other managers, this one is stored only as the interface, so there is no
        /// concrete Impl property for internal callers.
        /// </summary>
        internal void SetExceptionManager(IExceptionManager dependency)
        {
            if (ExceptionManager != null)
            {
                throw new InvalidOperationException("The exception manager dependency is already set.");
            }
            ExceptionManager = dependency ?? throw new ArgumentNullException(nameof(dependency), "The exception manager argument is required!");
        }
        #endregion
    }
}
