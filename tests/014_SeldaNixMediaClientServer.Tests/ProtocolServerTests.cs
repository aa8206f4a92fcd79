/*
 * Builds the main program's end and the server's end of the remoting protocol inside one process,
 * connected over loopback TCP. The main end is a ProtocolSessionClient over a listening
 * TCPServerConnection. The server's end comes from a Unity container where the test registers the
 * services the two modules need, then runs RegisterTypes and OnInitialized on each module. The
 * constructor returns only after the main session has connected and a startup exchange has
 * succeeded, so each test begins with a live session. xUnit constructs the class once per test, so
 * every test gets its own port and container, and Dispose tears them down.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Moq;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Unity;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Configuration;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Modules;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Services.Interfaces;
using SeldaNix.MediaClient.Protocol.Services.Services;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Protocol.Transport.TCP;
using SeldaNix.MediaClient.Server.Configuration;
using SeldaNix.MediaClient.Server.Interfaces;
using SeldaNix.MediaClient.Server.Modules;
using SeldaNix.MediaClient.Server.Services;
using SeldaNix.MediaClient.Services;
using Xunit;

namespace SeldaNix.MediaClient.Server.Tests
{
    /// <summary>
    /// The main program's end listens on 127.0.0.1; the server's end is registered and its modules
    /// initialized as App.RegisterTypes, ConfigureModuleCatalog and PrismApplication do it. The
    /// media client the server creates loads the local media facade (016) over the engine stand-in;
    /// the video window service (WPF) is left out.
    /// </summary>
    public sealed class ProtocolServerTests : IDisposable
    {
        /// <summary>
        /// One limit applies to connecting, startup, each request and each awaited event.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);
        private readonly ProtocolSessionClient mainSession;
        private readonly Task<IResult> mainConnected;
        private readonly MessageDispatcher mainDispatcher;
        /// <summary>
        /// Records the Shutdown call that the server's end makes at the close of a shutdown
        /// request.
        /// </summary>
        private readonly RecordingApplicationService applicationService = new RecordingApplicationService();
        private readonly UnityContainerExtension container = new UnityContainerExtension();
        /// <summary>
        /// Kept so Dispose can dispose each module.
        /// </summary>
        private readonly IModule[] modules;

        public ProtocolServerTests()
        {
            int port = FreePort();
            ILoggerFacade loggerFacade = new DisabledLoggerFacade();
            // Both ping timings are five minutes, well beyond any wait in these tests.
            var settings = new ProtocolSessionSettings { PingSendInternal = TimeSpan.FromMinutes(5), PingExpirationTimeout = TimeSpan.FromMinutes(5) };

            // The main program's end: it listens on the port it passes to the server process.
            var mainConnection = new TCPServerConnection(
                new TCPServerConnectionSettings { SkipRemotingServerApp = true, Address = IPAddress.Loopback, MinPort = port, MaxPort = port }, loggerFacade);
            // The session role and the transport role differ: the main end acts as the protocol
            // client while its transport listens for the server's end to dial in.
            mainSession = new ProtocolSessionClient(settings, mainConnection, loggerFacade);
            mainDispatcher = new MessageDispatcher(loggerFacade);
            mainSession.MessageDispatcher = mainDispatcher;
            // Started here and awaited only at the end of the constructor. The port it listens on
            // reaches the server's end through the command line registered below.
            mainConnected = mainSession.ConnectAsync();

            var configuration = new ApplicationConfiguration();
            // Every registration comes before the modules are resolved, since the container
            // supplies their constructor dependencies from these entries.
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<IContainerProvider>(container);
            container.RegisterInstance<ILoggerFacade>(loggerFacade);
            container.RegisterInstance<IApplicationConfigurationService>(new ApplicationConfigurationService(
                configuration, new ApplicationCommandLine(new[] { $"--port={port}", "--mode=local" }), loggerFacade));
            container.RegisterInstance<IApplicationService>(applicationService);
            container.RegisterSingleton<IProtocolDispatcherService, ProtocolDispatcherService>();
            // Built from the same ApplicationConfiguration instance that the configuration service
            // above was given.
            container.RegisterInstance<IMediaClientServiceConfiguration>(new MediaClientServiceConfiguration(configuration.MediaClientConfiguration.MediaClientSettings));
            container.RegisterSingleton<IMediaClientService, MediaClientService>();
            // The App registers the WPF video window service; no video window is asked for here.
            container.RegisterInstance(new Mock<IVideoWindowService>().Object);

            // Resolving through the container injects each module's dependencies. The service
            // module comes before the server module.
            modules = new[]
            {
                (IModule)container.Resolve(typeof(MediaClientServiceModule)),
                (IModule)container.Resolve(typeof(MediaClientServerModule)),
            };
            // Each module is registered and then initialized before the next one starts, so the
            // server module's initialization can use what the service module registered.
            foreach (var module in modules)
            {
                module.RegisterTypes(container);
                module.OnInitialized(container);
            }

            // Because of the short-circuit, Result is read only after Wait has returned true, so
            // it cannot block.
            Assert.True(mainConnected.Wait(Timeout) && mainConnected.Result.Success);
            // A successful connection alone is not enough: the startup exchange with the server's
            // end must also succeed before a test runs.
            Assert.True(mainSession.StartupAsync(Timeout).Result.Success);
        }

        [Fact]
        public void ServerStartedAsTheAppStartsItAnswersAndShutsDownOnRequest()
        {
            // The server's end answers the shutdown by calling IApplicationService.Shutdown, which
            // the recording service turns into a set event.
            mainSession.Shutdown();

            Assert.True(applicationService.ShutdownRequested.Wait(Timeout));
            // The exit code the server's end passes to Shutdown.
            Assert.Equal(8889, applicationService.ExitCode);
        }

        [Fact]
        public async Task CreateInitializeAndMuteRequestsRunOnTheMediaClientAndTheLocalAudioEventComesBack()
        {
            var localAudio = new TaskCompletionSource<LocalAudioEventArgs>();
            // Subscribed before any request, so a notification raised by the mute cannot arrive
            // unobserved.
            mainDispatcher.SubscribeToNotification(MessageType.LocalAudioEvent,
                notification => localAudio.TrySetResult(notification.GetMessage<LocalAudioEvent>().EventArgs));

            // A failed response carries its reason in Message, which is passed as the assertion's
            // text.
            var created = await mainSession.SendRequestAsync(new CreateMediaClientRequest { Settings = new MediaClientSettings() }, Timeout);
            Assert.True(created.Success, created.Message);

            // The engine refuses to mute before the media stack is initialized: the error is the answer.
            var refused = await mainSession.SendRequestAsync(new MuteAudioRequest { Mute = true }, Timeout);
            Assert.False(refused.Success);
            Assert.Contains("MuteAudioRequest", refused.Message);

            var initialized = await mainSession.SendRequestAsync(new InitializeMediaClientRequest { Settings = new MediaClientInitializationSettings() }, Timeout);
            Assert.True(initialized.Success, initialized.Message);

            var muted = await mainSession.SendRequestAsync(new MuteAudioRequest { Mute = true }, Timeout);
            Assert.True(muted.Success, muted.Message);

            // WhenAny against a delay acts as a timeout without throwing. Assert.Same fails if the
            // delay finished first.
            Assert.Same(localAudio.Task, await Task.WhenAny(localAudio.Task, Task.Delay(Timeout)));
            Assert.True((await localAudio.Task).IsMuted);
        }

        /// <summary>
        /// Each module is cast to IDisposable, so every module here must implement it or the cast
        /// throws. The media client service is disposed only if it implements IDisposable. The
        /// session is closed last.
        /// </summary>
        public void Dispose()
        {
            foreach (var module in modules)
            {
                ((IDisposable)module).Dispose();
            }
            (container.Resolve<IMediaClientService>() as IDisposable)?.Dispose();
            mainSession.Close();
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
            /// <summary>
            /// Set by Shutdown, so the test thread can block until the server's end calls it.
            /// </summary>
            public ManualResetEventSlim ShutdownRequested { get; } = new ManualResetEventSlim();

            /// <summary>
            /// Written before the event is set, so a test that reads it after a successful Wait
            /// sees the value.
            /// </summary>
            public int ExitCode { get; private set; }

            public IApplicationManager ApplicationManager => null;

            public IApplicationDetailsRepository ApplicationDetails => null;

            public IApplicationConfiguration ApplicationConfiguration => null;

            /// <summary>
            /// Records the code and signals the waiting test; WPF is not shut down here.
            /// </summary>
            public void Shutdown(int exitCode)
            {
                ExitCode = exitCode;
                ShutdownRequested.Set();
            }
        }
    }
}
