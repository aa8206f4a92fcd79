/*
 * Plugs the media client server into the Prism module lifecycle. RegisterTypes registers the
 * session service as a singleton and keeps the registry, and OnInitialized, which Prism calls
 * afterwards, keeps the container and starts the server. Starting picks a TCP port, registers a
 * connection for it, resolves the session service, ties its shutdown event to application shutdown
 * and connects it, and disposal later disconnects that service.
 */
using System;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Protocol.Transport;
using SeldaNix.MediaClient.Protocol.Transport.TCP;
using SeldaNix.MediaClient.Server.DTOs;
using SeldaNix.MediaClient.Server.Interfaces;
using SeldaNix.MediaClient.Server.Properties;

using Prism.Ioc;
using Prism.Modularity;

namespace SeldaNix.MediaClient.Server.Modules
{
    internal class MediaClientServerModule : Disposable, IModule
    {
        /// <summary>
        /// The registry is kept because StartServer later registers the TCP connection through it,
        /// during initialization.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            this.Registry = containerRegistry;
            // Register Singleton Services
            Registry.RegisterSingleton<IProtocolSessionService, Services.ProtocolSessionService>();
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
            this.Container = containerProvider;
            StartServer();
        }

        public MediaClientServerModule(ILoggerFacade loggerFacade)
        {
            logger = new LazyLogger<MediaClientServerModule>(loggerFacade);
        }

        /// <summary>
        /// IsDisposing stops re-entry while the session disconnects, so a repeated call, or one
        /// after disposal, goes straight to the base class. Disconnect runs only for explicit
        /// disposal and only if StartServer got as far as resolving the service.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && !IsDisposing)
            {
                try
                {
                    IsDisposing = true;
                    logger.Info("Disposing...");
                    if (disposing)
                    {
                        ProtocolSessionService?.Disconnect();
                    }
                }
                finally
                {
                    // Being in finally, base disposal still happens when Disconnect throws.
                    base.Dispose(disposing);
                    logger.Info("Disposed...");
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        private void StartServer()
        {
            // An allowed override wins outright: with AllowServerPortOverride true and
            // ServerPortOverride 0, the port stays 0 and the server is not started, whatever the
            // configuration service holds.
            var port = 0;
            if (Settings.Default.AllowServerPortOverride)
            {
                port = Settings.Default.ServerPortOverride;
            }
            else
            {
                var configurationService = Container.Resolve<IApplicationConfigurationService>();
                if (configurationService != null)
                {
                    port = configurationService.ServerPort;
                }
            }

            // A zero or negative port leaves the module unconnected without throwing.
            if (port <= 0)
            {
                logger.Error("Port is not specified");
                return;
            }

            var connection = new TCPClientConnection(
                new TCPClientConnectionSettings()
                    {
                        Name = "MediaClient",
                        Port = port
                    }, 
                Container.Resolve<ILoggerFacade>());
            Registry.RegisterInstance<IConnection>(connection);

            if (ProtocolSessionService == null)
            {
                ProtocolSessionService = Container.Resolve<IProtocolSessionService>();
            }

            if (ProtocolSessionService == null)
            {
                throw new ModuleInitializeException("Failed to create MediaServerDAO");
            }

            // The application service is resolved when the event fires, not here; if none is
            // available, the process exits directly with the same exit code.
            this.ProtocolSessionService.ShutdownEvent += (object sender, EventArgs args) =>
                {
                    this.logger.Info("Shutdown requested...");
                    var applicationService = this.Container.Resolve<IApplicationService>();
                    if (applicationService != null)
                    {
                        applicationService.Shutdown((int)ApplicationExitCode.ShutdownRequested);
                    }
                    else
                    {
                        logger.Warn("Application manager is not available - Forcing exit.");
                        Environment.Exit((int)ApplicationExitCode.ShutdownRequested);
                    }
                };
            logger.Info("Connecting Protocol Session Service...");
            ProtocolSessionService.Connect(null, null);
        }

        private IContainerRegistry Registry { get; set; }

        private IContainerProvider Container { get; set; }
        
        private IProtocolSessionService ProtocolSessionService { get; set; }

        private readonly ILogger logger;
    }
}
