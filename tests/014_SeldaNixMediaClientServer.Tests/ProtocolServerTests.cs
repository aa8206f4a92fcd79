using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Unity;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Services.Interfaces;
using SeldaNix.MediaClient.Protocol.Services.Services;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Protocol.Transport.TCP;
using SeldaNix.MediaClient.Server.Configuration;
using SeldaNix.MediaClient.Server.Interfaces;
using SeldaNix.MediaClient.Server.Modules;
using SeldaNix.MediaClient.Server.Services;
using Xunit;

namespace SeldaNix.MediaClient.Server.Tests
{
    public class ProtocolServerTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);

        [Fact]
        public void ServerStartedAsTheAppStartsItAnswersAndShutsDownOnRequest()
        {
            int port = FreePort();
            ILoggerFacade loggerFacade = new DisabledLoggerFacade();
            var settings = new ProtocolSessionSettings { PingSendInternal = TimeSpan.FromMinutes(5), PingExpirationTimeout = TimeSpan.FromMinutes(5) };

            // The main program's end: it listens on the port it passes to the server process.
            var mainConnection = new TCPServerConnection(
                new TCPServerConnectionSettings { SkipRemotingServerApp = true, Address = IPAddress.Loopback, MinPort = port, MaxPort = port }, loggerFacade);
            var mainSession = new ProtocolSessionClient(settings, mainConnection, loggerFacade);
            var mainConnected = mainSession.ConnectAsync();

            // The server's end, registered and initialized as App.RegisterTypes and PrismApplication do it.
            var container = new UnityContainerExtension();
            var applicationService = new RecordingApplicationService();
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<IContainerProvider>(container);
            container.RegisterInstance<ILoggerFacade>(loggerFacade);
            container.RegisterInstance<IApplicationConfigurationService>(new ApplicationConfigurationService(
                new ApplicationConfiguration(), new ApplicationCommandLine(new[] { $"--port={port}", "--mode=local" }), loggerFacade));
            container.RegisterInstance<IApplicationService>(applicationService);
            container.RegisterSingleton<IProtocolDispatcherService, ProtocolDispatcherService>();

            var module = (IModule)container.Resolve(typeof(MediaClientServerModule));
            module.RegisterTypes(container);
            module.OnInitialized(container);
            try
            {
                Assert.True(mainConnected.Wait(Timeout) && mainConnected.Result.Success);
                Assert.True(mainSession.StartupAsync(Timeout).Result.Success);

                mainSession.Shutdown();

                Assert.True(applicationService.ShutdownRequested.Wait(Timeout));
                Assert.Equal(8889, applicationService.ExitCode);
            }
            finally
            {
                ((IDisposable)module).Dispose();
                mainSession.Close();
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Takes the App's place at the end of a shutdown request (the App shuts WPF down).
        /// </summary>
        private sealed class RecordingApplicationService : IApplicationService
        {
            public ManualResetEventSlim ShutdownRequested { get; } = new ManualResetEventSlim();

            public int ExitCode { get; private set; }

            public IApplicationManager ApplicationManager => null;

            public IApplicationDetailsRepository ApplicationDetails => null;

            public IApplicationConfiguration ApplicationConfiguration => null;

            public void Shutdown(int exitCode)
            {
                ExitCode = exitCode;
                ShutdownRequested.Set();
            }
        }
    }
}
