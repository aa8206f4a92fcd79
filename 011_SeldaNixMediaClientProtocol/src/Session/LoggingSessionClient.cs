/*
 * Receives log data over a protocol session and writes it to disk. While connected, a repeating
 * timer sends a start-transmitting notification carrying a client id and the size limits. Incoming
 * TransmitData requests have their chunks written through the data writer, with the request's
 * HostName as file prefix, and each request gets a success or error response. Handling a request
 * rebuilds the timer, so the next notification comes one full interval later; disconnect, pause,
 * I/O error and ping expiry stop it. The three transmit limits share one lock because the timer
 * thread reads them while callers may set them.
 */
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Transport;
using SeldaNix.MediaClient.Protocol.Versioning;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Timers;

namespace SeldaNix.MediaClient.Protocol.Session
{
    public class LoggingSessionClient : ProtocolSessionClient, ILoggingSessionClient
    {
        /// <summary>
        /// These defaults apply only when no settings object is given; otherwise the constructor
        /// overwrites all three values.
        /// </summary>
        private static readonly TimeSpan DefaultTransmitTimeout = TimeSpan.FromSeconds(15);
        /// <summary>
        /// 262144 bytes is 256 KiB.
        /// </summary>
        private const uint DefaultMaxTransmitSize = 262144; // in bytes
        /// <summary>
        /// 20480 bytes is 20 KiB.
        /// </summary>
        private const uint DefaultMaxChunkSize = 20480; // in bytes

        /// <summary>
        /// Derived from the machine and user names, so the same user on the same machine gets the
        /// same id in every process.
        /// </summary>
        private readonly string clientId;
        private readonly object transmitParamsLock = new object();
        private TimeSpan transmitTimeout = DefaultTransmitTimeout;
        private uint maxTransmitSize = DefaultMaxTransmitSize;
        private uint maxChunkSize = DefaultMaxChunkSize;
        /// <summary>
        /// Rebuilt on each restart and set to null when stopped, so it is non-null only while
        /// transmission is scheduled.
        /// </summary>
        private System.Timers.Timer transmitTimer;

        /// <summary>
        /// Settings may be null; the null-conditionals then give the DataWriter a null root
        /// directory, which makes every Write throw InvalidOperationException.
        /// </summary>
        public LoggingSessionClient(LoggingSessionSettings loggingSessionSettings, IConnection connection, ILoggerFacade loggerFacade)
            : this(loggingSessionSettings, connection, new DefaultProtocolVersioningStrategy(), new DataWriter(loggingSessionSettings?.LogPath, loggingSessionSettings?.LogPrefix), loggerFacade)
        {
        }

        public LoggingSessionClient(LoggingSessionSettings loggingSessionSettings, IConnection connection,
            IProtocolVersioningStrategy protocolVersioningStrategy, IDataWriter dataWriter, ILoggerFacade loggerFacade)
            : base(loggingSessionSettings, connection, protocolVersioningStrategy, CreateLogger(loggingSessionSettings, loggerFacade))
        {
            if (loggingSessionSettings != null)
            {
                this.TransmitTimeout = loggingSessionSettings.TransmitTimeout;
                this.MaxTransmitSize = loggingSessionSettings.MaxTransmitSize;
                this.MaxChunkSize = loggingSessionSettings.MaxChunkSize;
            }

            // The handler is subscribed in the constructor, so requests are handled from the first
            // connection onward.
            this.InternalMessageDispatcher.SubscribeToRequest(MessageType.TransmitDataRequest, this.HandleTransmitDataRequest);

            this.clientId = GetUniqueClientId();
            this.DataWriter = dataWriter ?? throw new ArgumentNullException(nameof(dataWriter), "DataWriter argument is required!");
        }

        protected IDataWriter DataWriter { get; }

        public TimeSpan TransmitTimeout
        {
            get
            {
                lock (this.transmitParamsLock)
                {
                    return this.transmitTimeout;
                }
            }
            set
            {
                lock (this.transmitParamsLock)
                {
                    this.transmitTimeout = value;
                }
            }
        }

        public uint MaxTransmitSize
        {
            get
            {
                lock (this.transmitParamsLock)
                {
                    return this.maxTransmitSize;
                }
            }
            set
            {
                lock (this.transmitParamsLock)
                {
                    this.maxTransmitSize = value;
                }
            }
        }

        public uint MaxChunkSize
        {
            get
            {
                lock (this.transmitParamsLock)
                {
                    return this.maxChunkSize;
                }
            }
            set
            {
                lock (this.transmitParamsLock)
                {
                    this.maxChunkSize = value;
                }
            }
        }

        protected override void OnConnected()
        {
            base.OnConnected();
            this.Logger.Debug("Logging session client is connected...");
            // The timer starts only after the base class has finished its connect handling.
            this.RestartTransmitTimer();
        }

        protected override void OnDisconnected()
        {
            this.Logger.Debug("Logging session client is disconnected");
            // Stopping the timer before base teardown means no further notification is scheduled
            // once the session starts closing.
            this.StopTransmitTimer();
            base.OnDisconnected();
        }

        protected override void OnPause()
        {
            this.Logger.Debug("Logging session client has been paused because the remoting terminal disconnected.");
            this.StopTransmitTimer();
            base.OnPause();
        }

        protected override void OnIOError()
        {
            this.Logger.Error("Logging session client has encountered an I/O error.");
            this.StopTransmitTimer();
            base.OnIOError();
        }

        protected override void OnPingExpired()
        {
            this.Logger.Warn("Logging session client encountered a ping expiration.");
            this.StopTransmitTimer();
            base.OnPingExpired();
        }

        /// <summary>
        /// A blank or missing session name yields the plain class name as logger name; otherwise
        /// the name is shown in brackets.
        /// </summary>
        private static ILogger CreateLogger(ProtocolSessionSettings protocolSessionSettings, ILoggerFacade loggerFacade)
        {
            string name = protocolSessionSettings?.Name ?? string.Empty;
            return string.IsNullOrWhiteSpace(name)
                ? new Logging.LazyLogger("LoggingSessionClient", loggerFacade)
                : new Logging.LazyLogger($"LoggingSessionClient[{name}]", loggerFacade);
        }

        /// <summary>
        /// StopTransmitTimer always disposes and nulls the timer, so each call builds a fresh one
        /// whose interval starts from zero. It also reads TransmitTimeout here, so a new timeout
        /// takes effect at the next restart. Example: with 15 s and a data request at t=10 s, the
        /// next notification fires at t=25 s.
        /// </summary>
        private void RestartTransmitTimer()
        {
            this.StopTransmitTimer();

            if (this.transmitTimer == null)
            {
                this.transmitTimer = new System.Timers.Timer
                {
                    Interval = this.TransmitTimeout.TotalMilliseconds,
                    AutoReset = true // restart a timer once it expires
                };
                // Send failures are logged inside the handler, so the timer keeps repeating after
                // a failed send.
                this.transmitTimer.Elapsed += (e, m) =>
                {
                    try
                    {
                        this.SendStartTransmittingMessage();
                    }
                    catch (Exception ex)
                    {
                        this.Logger.Error(string.Format("Failed to send start transmitting message - {0}", ex));
                    }
                };
            }

            if (!this.transmitTimer.Enabled)
            {
                this.Logger.Debug("Transmit timer started.");
                this.transmitTimer.Start();
            }
        }

        /// <summary>
        /// Does nothing when no timer exists, so repeated stops from several lifecycle events are
        /// harmless.
        /// </summary>
        private void StopTransmitTimer()
        {
            if (this.transmitTimer != null)
            {
                this.Logger.Debug("Transmit timer stopped.");
                this.transmitTimer.Stop();
                this.transmitTimer.Dispose();
                this.transmitTimer = null;
            }
        }

        private void SendStartTransmittingMessage()
        {
            // The limits are read through the locked properties, so each value is a whole, current
            // one even when set from another thread.
            var request = new StartTransmittingCommand
            {
                DataTransmitSettings = new DataTransmitSettings
                {
                    ClientId = this.clientId,
                    MaxSize = this.MaxTransmitSize,
                    MaxChunkSize = this.MaxChunkSize
                }
            };
            SendNotification(request);
        }

        private void SendStopTransmittingMessage()
        {
            var request = new StopTransmittingCommand();
            SendNotification(request);
        }

        /// <summary>
        /// Hashes the UTF-8 string "machine - user" with MD5 and renders it as uppercase hex with
        /// the dashes removed, which gives 32 characters.
        /// </summary>
        private static string GetUniqueClientId()
        {
            // MachineName - UserName
            string poolObject = Environment.MachineName + " - " + Environment.UserName;
            string hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(poolObject))).Replace("-", string.Empty);
            }
            return hash;
        }

        /// <summary>
        /// Chunks are written in list order. An exception from the writer stops the loop, and
        /// chunks already written stay on disk.
        /// </summary>
        private bool ProcessTransmittedData(DataChunkSettings data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data", "Data argument is required!");
            }

            foreach (DataChunk chunk in data.DataChunk)
            {
                this.DataWriter.Write(chunk, data.HostName);
            }

            return data.LastChunk;
        }
        /// <summary>
        /// Every request gets exactly one response: an error response carrying the caught
        /// exception, or a success response.
        /// </summary>
        private void HandleTransmitDataRequest(ProtocolRequest request)
        {
            this.Logger.Debug("TransmitData request received.");
            Exception exception = null;
            try
            {
                var message = request.GetMessage<TransmitDataRequest>();
                DataChunkSettings data = message.DataChunkSettings;
                this.ProcessTransmittedData(data);
            }
            catch (Exception ex)
            {
                this.Logger.Error(string.Format("Failed to transmit data - {0}", ex));
                exception = ex;
            }
            finally
            {
                if (exception != null)
                {
                    this.SendErrorResponse(request.RequestId, exception);
                }
                else
                {
                    this.SendSuccessfulResponse(request.RequestId);
                }

                // Restarting in finally means even a failed request postpones the next start
                // notification by a full interval.
                this.RestartTransmitTimer();
            }
        }
    }
}
