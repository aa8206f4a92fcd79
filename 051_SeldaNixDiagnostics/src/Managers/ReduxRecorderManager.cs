using SeldaNix.Logging;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using SeldaNix.Diagnostics.Interfaces;

namespace SeldaNix.Diagnostics.Managers
{
    /// <summary>
    /// A redux recorder manager.
    /// </summary>
    public sealed class ReduxRecorderManager : IReduxRecorderManager, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ReduxRecorderManager()
            : this(new LoggingConfiguration())
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ReduxRecorderManager(LoggingConfiguration loggingConfiguration)
        {
            if (loggingConfiguration == null)
            {
                throw new ArgumentNullException("loggingConfiguration", "Failed to create redux logger manager");
            }

            this.Configuration = loggingConfiguration;
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Dispose implementation
        /// </summary>
        /// <param name="disposing">Determines whether to dispose of objects or clean native resources</param>
        private void Dispose(Boolean disposing)
        {
            // The flag makes repeated Dispose calls no-ops.
            if (this.disposedValue == true)
            {
                return;
            }

            try
            {
                // From the finalizer, disposing is false and the writer is left alone; only the
                // flag is set.
                if (disposing)
                {
                    Close();
                }
            }
            finally
            {
                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~ReduxRecorderManager()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose implementation
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IReduxRecorderManager Interface

        /// <summary>
        /// Gets or sets the Configuration
        /// </summary>
        /// <value>The configuration.</value>
        public LoggingConfiguration Configuration { get; set; }

        /// <summary>
        /// Record
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns>
        /// Returns a <see cref="Task" /> representing the asynchronous operation to be performed.
        /// </returns>
        public async Task RecordAsync(string record)
        {
            // Configuration is settable; while it is null, records are dropped silently.
            if (this.Configuration == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(record))
            {
                return;
            }

            // After one failed creation, every later call returns here without taking the mutex.
            // Close does not clear this flag, so recording stays off for the life of this
            // instance.
            if (this.logFileCreationFailed == true)
            {
                return;
            }

            // A semaphore with a count of 1 lets only one write or close touch the writer at a
            // time, without blocking a thread while it waits.
            await mutex.WaitAsync().ConfigureAwait(false);

            try
            {
                // The file is opened on the first record and again on the first record after Close
                // or CloseAsync set it to null.
                if (this.file == null)
                {
                    if (CreateLogFile() != true)
                    {
                        this.logFileCreationFailed = true;
                        return;
                    }
                }

                // Each line is the timestamp, a colon and a space, then the action, e.g.
                // "<timestamp>: {"type":"ADD"}".
                await this.file.WriteLineAsync(Configuration.GenerateTimestamp() + ": " + record).ConfigureAwait(false);
            }
            catch (Exception error)
            {
                // Write errors are logged and swallowed, so callers never see a faulted task. The
                // writer stays open and the next record tries again.
                this.logger.Error("Can't record redux: " + error.Message);
            }
            finally
            {
                // This also runs on the early return after a failed creation, so the semaphore is
                // never left held.
                this.mutex.Release();
            }
        }

        /// <summary>
        /// Close
        /// </summary>
        public void Close()
        {
            // This blocks the calling thread until any pending write releases the semaphore.
            this.mutex.Wait();

            try
            {
                if (this.file != null)
                {
                    this.file.Flush();
                    this.file.Close();
                    this.file = null;
                }
            }
            finally
            {
                this.mutex.Release();
            }
        }

        /// <summary>
        /// Close async
        /// </summary>
        /// <returns>
        /// Returns a <see cref="Task" /> representing the asynchronous operation to be performed.
        /// </returns>
        public async Task CloseAsync()
        {
            await this.mutex.WaitAsync().ConfigureAwait(false);

            try
            {
                if (this.file != null)
                {
                    await this.file.FlushAsync().ConfigureAwait(false);
                    this.file.Dispose();
                    this.file = null;
                }
            }
            finally
            {
                this.mutex.Release();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create log file
        /// </summary>
        /// <returns>
        /// Returns the success of the log file creation
        /// </returns>
        private bool CreateLogFile()
        {
            if (this.Configuration == null)
            {
                return false;
            }

            try
            {
                // Create also creates any missing parent directories.
                DirectoryInfo directoryInfo = new DirectoryInfo(this.Configuration.GenerateLoggingOutputDirectory());
                if (directoryInfo.Exists == false)
                {
                    directoryInfo.Create();
                }

                String path = this.Configuration.GenerateLoggingOutputFileName();
                // Passing true appends, so reopening keeps the earlier lines. When the
                // configuration leaves AutoFlush unset, it defaults to true and each line is
                // written through at once.
                this.file = new StreamWriter(path, true) { AutoFlush = this.Configuration.AutoFlush ?? true };
            }
            catch (Exception e)
            {
                this.logger.Error("Failed to create redux log file with error: " + e.Message);
                return false;
            }

            return true;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Logger
        /// </summary>
        private readonly ILogger logger = new LazyLogger<ReduxRecorderManager>();

        /// <summary>
        /// Async mutex
        /// </summary>
        private readonly SemaphoreSlim mutex = new SemaphoreSlim(1);

        /// <summary>
        /// The file writer stream.
        /// </summary>
        private StreamWriter file = null;

        /// <summary>
        /// Log file failed creation indicator
        /// </summary>
        private bool logFileCreationFailed = false;

        /// <summary>
        /// Dispose detection flag
        /// </summary>
        private bool disposedValue = false;

        #endregion
    }
}
