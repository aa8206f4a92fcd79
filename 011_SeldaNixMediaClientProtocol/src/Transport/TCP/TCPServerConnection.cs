/*
 * Acts as the listening side of a local TCP link. It binds a listener to the first free port in a
 * range, can launch a helper process with that port on its command line, accepts one incoming
 * connection, and hands it to the base class as Socket. The listener exists only while ConnectSync
 * runs. DisconnectSync closes the data socket and then stops and releases the launched process.
 * The constructor checks the settings, and the single-argument constructor uses one shared default
 * settings object.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Logging;

namespace SeldaNix.MediaClient.Protocol.Transport.TCP
{
    /// <summary>
    /// Encapsulates the TCP Server Local Connection Logic.
    /// </summary>
    public sealed class TCPServerConnection : TCPConnectionBase
    {
        /// <summary>
        /// Executable launched when the default settings are used.
        /// </summary>
        private const string DefaultProcess = "SeldaNix.MediaClient.Server.exe";
        private const int DefaultMinPort = 7102;
        /// <summary>
        /// The range is inclusive, so the default tries 11 ports, 7102 through 7112.
        /// </summary>
        private const int DefaultMaxPort = 7112;

        /// <summary>
        /// Every connection made with the single-argument constructor shares this one object, whose
        /// properties have public setters.
        /// </summary>
        private static readonly TCPServerConnectionSettings DefaultConnectionSettings = new TCPServerConnectionSettings(DefaultProcess, DefaultMinPort, DefaultMaxPort);

        private readonly TCPServerConnectionSettings connectionSettings;

        /// <summary>
        /// Set by LaunchProcess and cleared by ShutdownProcess or DisconnectSync.
        /// </summary>
        private Process process;
        /// <summary>
        /// Non-null only inside ConnectSync, whose finally closes it and sets it to null.
        /// </summary>
        private Socket listener;

        /// <summary>
        /// Initializes a new instance of the <see cref="TCPServerConnection" /> class using the <see cref="DefaultConnectionSettings"/>.
        /// </summary>
        /// <param name="loggerFacade">The logger factory.</param>
        public TCPServerConnection(ILoggerFacade loggerFacade) 
            : this(DefaultConnectionSettings, loggerFacade)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TCPServerConnection" /> class.
        /// </summary>
        /// <param name="connectionSettings">The connection settings.</param>
        /// <param name="loggerFacade">The logger factory.</param>
        public TCPServerConnection(TCPServerConnectionSettings connectionSettings, ILoggerFacade loggerFacade)
            : base(CreateLogger(connectionSettings, loggerFacade))
        {
            this.connectionSettings = connectionSettings
                ?? throw new ArgumentNullException(nameof(connectionSettings), "Connection settings argument is required!");

            // An app name is required only when a process will be launched. Setting
            // SkipRemotingServerApp, for example through OmitRemotingServerIfEmpty, lets an empty
            // name pass.
            if (string.IsNullOrEmpty(connectionSettings.RemotingServerAppName) && !this.connectionSettings.SkipRemotingServerApp)
            {
                throw new ArgumentException("Invalid Remoting Server App Name");
            }

            // Both ports must be positive and MinPort must not exceed MaxPort. 7112-7102 is
            // rejected, and 7102-7102 is allowed as a single port.
            if (this.connectionSettings.MinPort <= 0 || 
                this.connectionSettings.MaxPort <= 0 || 
                this.connectionSettings.MinPort > this.connectionSettings.MaxPort)
            {
                throw new ArgumentException($"Port range is invalid: {this.connectionSettings.MinPort}-{this.connectionSettings.MaxPort}");
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="TCPServerConnection" /> class.
        /// </summary>
        ~TCPServerConnection()
        {
            listener?.Dispose();
            process?.Dispose();
        }

        //============================================================================================
        // TCPConnectionBase
        //============================================================================================

        /// <summary>
        /// Implements the connection logic.
        /// </summary>
        protected override void ConnectSync()
        {
            Logger.Debug("ConnectSync");

            try
            {
                this.listener = new Socket(
                    AddressFamily.InterNetwork,
                    SocketType.Stream,
                    ProtocolType.Tcp);

                // A null Address binds to the IPv4 loopback address.
                var addr = this.connectionSettings.Address ?? IPAddress.Parse("127.0.0.1");

                // ex keeps the most recent bind failure, and -1 marks that no port has been bound
                // yet.
                SocketException ex = null;
                var port = -1;
                // Ports are tried in ascending order and the first successful Bind ends the loop.
                // If 7102 is in use and 7103 is free, port becomes 7103.
                for (var p = this.connectionSettings.MinPort; p <= this.connectionSettings.MaxPort; p++)
                {
                    var endpoint = new IPEndPoint(addr, p);
                    try
                    {
                        this.listener.Bind(endpoint);
                        port = p;
                        break;
                    }
                    catch (SocketException e)
                    {
                        // Each failed bind is caught so the next port can be tried.
                        ex = e;
                    }
                }

                // When every port fails, the last SocketException is rethrown, and the finally
                // below still closes the listener.
                if (port < 0)
                {
                    Logger.Error($"Couldn't find an available port in the range {this.connectionSettings.MinPort} - {this.connectionSettings.MaxPort}");
                    if (ex != null)
                    {
                        throw ex;
                    }
                }

                // A backlog of 1 matches the single connection that is accepted.
                this.listener.Listen(1);

                Logger.Debug($"Listening for incoming connection on port {port}");

                // The process starts after Listen, so it can connect as soon as it runs. A launch
                // failure rethrows, and the finally closes the listener.
                if (!this.connectionSettings.SkipRemotingServerApp)
                {
                    LaunchProcess(port);
                }
                
                // Blocks the dispatcher thread until a peer connects.
                this.Socket = this.listener.Accept();

                Logger.Debug($"New socket connection accepted: {this.Socket.RemoteEndPoint}");
            }
            finally
            {
                // The listener is closed on success as well, because the accepted Socket works on
                // its own and no further connections are taken.
                this.listener?.Close();
                this.listener?.Dispose();
                this.listener = null;
            }
        }

        /// <summary>
        /// Implements the disconnect logic.
        /// </summary>
        protected override void DisconnectSync()
        {
            Logger.Debug("DisconnectSync");
            // The data socket is closed first, then any listener, then the launched process.
            base.DisconnectSync();
            this.listener?.Close();
            this.listener?.Dispose();
            this.listener = null;
            ShutdownProcess();
            this.process?.Dispose();
            this.process = null;
        }

        //============================================================================================
        // Private Methods
        //============================================================================================

        private static ILogger CreateLogger(TCPServerConnectionSettings connectionSettings, ILoggerFacade loggerFacade)
        {
            var name = connectionSettings?.Name ?? string.Empty;

            // An empty or whitespace Name gives "TCPServerConnection", and otherwise the name goes
            // in brackets.
            return string.IsNullOrWhiteSpace(name)
                ? new LazyLogger("TCPServerConnection", loggerFacade)
                : new LazyLogger("TCPServerConnection[" + name + "]", loggerFacade);
        }

        private void LaunchProcess(int port)
        {
            Logger.Debug("LaunchProcess: " + connectionSettings.RemotingServerAppName);

            // Releases any process left from an earlier launch before starting a new one.
            this.process?.Dispose();
            this.process = null;

            try
            {
                string executingPath;
                // With no path set, the directory of the executing assembly is used. It is taken
                // from its CodeBase URI and unescaped, so "%20" becomes a space.
                if (string.IsNullOrWhiteSpace(connectionSettings.RemotingServerAppPath))
                {
                    var uri = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                    executingPath = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
                }
                else
                {
                    executingPath = connectionSettings.RemotingServerAppPath ?? string.Empty;
                }

                // An empty directory leaves the bare app name, which is then resolved by the
                // process start rules.
                var fileName = string.IsNullOrWhiteSpace(executingPath) ? 
                    connectionSettings.RemotingServerAppName : 
                    Path.Combine(executingPath, connectionSettings.RemotingServerAppName);

                Logger.Info("Launching Remoting Host Process[" + fileName + "]");

                // The process gets the port as "--port=<port> --mode=local" and runs without a
                // shell or window. EnableRaisingEvents is needed for Exited to fire.
                this.process = new Process
                {
                    StartInfo =
                    {
                        FileName = fileName,
                        Arguments = $"--port={port} --mode=local",
                        UseShellExecute = false,
                        CreateNoWindow = true
                    },
                    EnableRaisingEvents = true
                };
                // Subscribed before Start so an early exit is still reported.
                this.process.Exited += OnProcessExited;

                this.process.Start();
            }
            catch (Exception e)
            {
                // The process is released and the exception rethrown, so ConnectSync fails and
                // Connect raises OnConnectError.
                Logger.Error($"Failed to launch process - {e}");
                this.process?.Dispose();
                this.process = null;
                throw;
            }
        }

        private void ShutdownProcess()
        {
            if (this.process == null)
            {
                return;
            }

            Logger.Debug("ShutdownProcess: " + connectionSettings.RemotingServerAppName);

            try
            {
                // CloseMainWindow returns false when the process has no main window or the close
                // message cannot be sent, and Kill is then used instead.
                if (!this.process.CloseMainWindow())
                {
                    this.process.Kill();
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to shutdown process - {e}");
            }
            finally
            {
                // Cleanup has its own try, so a failure here is logged instead of escaping
                // DisconnectSync.
                try
                {
                    this.process.Close();
                    this.process.Dispose();
                    this.process = null;
                }
                catch (Exception e)
                {
                    Logger.Error($"Failed to cleanup process - {e}");
                }
            }
        }

        private void OnProcessExited(object sender, EventArgs e)
        {
            int exitCode;
            try
            {
                // The process may already be null after ShutdownProcess, or ExitCode may throw
                // InvalidOperationException; both cases report 0.
                exitCode = this.process?.ExitCode ?? 0;
            }
            catch (InvalidOperationException)
            {
                exitCode = 0;
            }
            // The exit code is shown as eight hex digits, so 1 appears as 0x00000001 and -1 as
            // 0xFFFFFFFF.
            var msg = $"{connectionSettings.RemotingServerAppName} exited, exit code = 0x{exitCode:X8}";
            Logger.Debug(msg);
        }
    }
}
