/*
 * Appends trace records as timestamped lines to one log file, which is opened lazily on the first
 * write. A single-slot SemaphoreSlim serializes every operation that touches the StreamWriter, so
 * writes, Clear, Close and settings changes never interleave. If opening the file fails once,
 * logFileCreationFailed makes every later write return at once without retrying. Changing
 * TraceSettings closes the current file, so the next write reopens it with the new name and append
 * mode.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using SeldaNix.Diagnostics.DTOs;
using SeldaNix.Diagnostics.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.Diagnostics.Managers
{
    public sealed class TraceEventLoggerManager : ITraceEventLoggerManager, IDisposable
    {
        #region Constructor & Destructor

        /// <summary>
        /// Delegates with a fresh LoggingConfiguration, so the directory and file name are whatever
        /// a new configuration generates.
        /// </summary>
        public TraceEventLoggerManager()
            : this(new LoggingConfiguration())
        { }

        /// <exception cref="ArgumentNullException"><paramref name="loggingConfiguration"/> is <c>null</c>.</exception>
        public TraceEventLoggerManager(LoggingConfiguration loggingConfiguration)
        {
            // Null is rejected here, but the public Configuration setter still accepts null. In
            // that case WriteAsync and CreateLogFile return without writing.
            this.Configuration = loggingConfiguration
                ?? throw new ArgumentNullException(nameof(loggingConfiguration), "Failed to create trace events logger manager");
        }

        /// <summary>
        /// Passes false, so it only marks the instance disposed and touches neither the writer nor
        /// the semaphore.
        /// </summary>
        ~TraceEventLoggerManager()
        {
            this.Dispose(disposing: false);
        }

        public void Dispose()
        {
            this.Dispose(disposing: true);
            // The cleanup already ran, so the finalizer is skipped for an instance disposed this
            // way.
            GC.SuppressFinalize(obj: this);
        }

        #endregion

        #region Methods

        //------------------------------------------------------------------------------------------------
        //             Methods - [Public]
        //------------------------------------------------------------------------------------------------
        public void Clear()
        {
            // Waits synchronously, so a call made while a write holds the lock blocks the calling
            // thread.
            this.mutex.Wait();

            try
            {
                // The writer is closed first because File.WriteAllText would fail on a file this
                // writer still holds open. The next write reopens the file through CreateLogFile.
                this.CloseInternal();

                // The path is unset when no file was ever opened and empty after a failed
                // creation; either way there is nothing to truncate.
                if (!string.IsNullOrWhiteSpace(this.loggingOutputFilePath))
                {
                    File.WriteAllText(path: this.loggingOutputFilePath, contents: string.Empty);
                }
            }
            catch
            {
                // This method must not throw exceptions...
            }
            finally
            {
                this.mutex.Release();
            }
        }

        public async Task WriteAsync(string record)
        {
            // Checked before taking the lock: a null configuration, an empty record or an earlier
            // creation failure all return without writing.
            if (this.Configuration == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(value: record))
            {
                return;
            }

            // Read outside the lock; it only ever changes from false to true.
            if (this.logFileCreationFailed)
            {
                return;
            }

            await this.mutex.WaitAsync()
                            .ConfigureAwait(continueOnCapturedContext: false);

            try
            {
                // The first write opens the file here, and so does the first write after Close,
                // Clear or a settings change.
                if (this.file == null)
                {
                    if (!this.CreateLogFile())
                    {
                        this.logFileCreationFailed = true;

                        return;
                    }
                }

                // The line format is "timestamp | 0 | --> record"; a plain record always carries 0
                // in the Id column.
                await this.file.WriteLineAsync(value: $"{this.Configuration.GenerateTimestamp()} | 0 | --> {record}")
                              .ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed, and the writer stays open for later writes.
                this.logger.Error(message: $"Can't record trace event: {exception.Message}");
            }
            finally
            {
                this.mutex.Release();
            }
        }

        public async Task WriteAsync(TraceEventCollection eventCollection)
        {
            // A null collection is ignored in the same way as a null configuration.
            if ((this.Configuration                                ==   null) ||
                (eventCollection                                   ==   null))
            {
                return;
            }

            if (this.logFileCreationFailed)
            {
                return;
            }

            await this.mutex.WaitAsync()
                            .ConfigureAwait(continueOnCapturedContext: false);

            try
            {
                if (this.file == null)
                {
                    if (!this.CreateLogFile())
                    {
                        this.logFileCreationFailed = true;

                        return;
                    }
                }

                // Null items are skipped, and items are written in whatever order the set
                // enumerates them.
                var collection = eventCollection.Where(item => item != null);

                foreach (var item in collection)
                {
                    // An event with a blank timestamp gets one generated at write time. E.g. Id 7
                    // with an empty TimeStamp is written as the generated time, then "| 7 | --> "
                    // and its value.
                    var timestamp = (!string.IsNullOrWhiteSpace(value: item.TimeStamp))
                        ? item.TimeStamp
                        : this.Configuration.GenerateTimestamp();

                    // One awaited write per event; a failure part way through keeps the lines
                    // already written and skips the rest.
                    await this.file.WriteLineAsync(value: $"{timestamp} | {item.Id} | --> {item.Value}")
                                  .ConfigureAwait(continueOnCapturedContext: false);
                }
            }
            catch (Exception exception)
            {
                this.logger.Error(message: $"Can't record trace event: {exception.Message}");
            }
            finally
            {
                this.mutex.Release();
            }
        }

        /// <summary>
        /// The next write reopens the file.
        /// </summary>
        public void Close()
        {
            this.mutex.Wait();

            try
            {
                this.CloseInternal();
            }
            finally
            {
                this.mutex.Release();
            }
        }

        /// <summary>
        /// Flushes asynchronously before disposing, where CloseInternal flushes synchronously. It
        /// also nulls the writer, so the next write reopens the file.
        /// </summary>
        public async Task CloseAsync()
        {
            await this.mutex.WaitAsync()
                            .ConfigureAwait(continueOnCapturedContext: false);

            try
            {
                if (this.file != null)
                {
                    await this.file.FlushAsync()
                                   .ConfigureAwait(continueOnCapturedContext: false);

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

        #region Methods
        //------------------------------------------------------------------------------------------------
        //             Methods - [Private]
        //------------------------------------------------------------------------------------------------

        private void SetTraceEventLogSettings(TraceEventLogSettings settings)
        {
            // The old file is closed under the lock before the settings change, so no open writer
            // keeps the previous name or append mode.
            this.mutex.Wait();

            try
            {
                this.CloseInternal();

                // Null becomes a default settings object: no file name and append on.
                this.traceEventLogSettings = settings ?? new TraceEventLogSettings();
            }
            finally
            {
                this.mutex.Release();
            }
        }

        /// <summary>
        /// Every caller holds the semaphore; the null-conditional calls make this a no-op when no
        /// file is open.
        /// </summary>
        private void CloseInternal()
        {
            this.file?.Flush();
            this.file?.Close();
            this.file = null;
        }

        private bool CreateLogFile()
        {
            if (this.Configuration == null)
            {
                // default here is false, which makes the caller set logFileCreationFailed.
                return default;
            }

            try
            {
                // Closes any writer still open before a new one replaces it.
                this.CloseInternal();
                var directoryPath = this.Configuration.GenerateLoggingOutputDirectory();
                var directoryInfo = new DirectoryInfo(path: directoryPath);

                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }

                // A non-blank FileName is combined with the generated directory; otherwise the
                // configuration's generated file name is used as the path. E.g. directory D with
                // "trace.log" gives D\trace.log, while an absolute FileName makes Path.Combine
                // return that name unchanged.
                this.loggingOutputFilePath = (!string.IsNullOrWhiteSpace(value: this.TraceSettings.FileName))
                    ? Path.Combine(path1: directoryPath, path2: this.TraceSettings.FileName)
                    : this.Configuration.GenerateLoggingOutputFileName();

                // AutoFlush falls back to true when the configuration leaves it null, so each line
                // reaches the file as it is written.
                this.file = new StreamWriter(path: this.loggingOutputFilePath, append: this.TraceSettings.ShouldAppend)
                {
                    AutoFlush = this.Configuration.AutoFlush ?? true
                };
            }
            catch (Exception exception)
            {
                // The path is cleared so Clear has nothing to truncate, and returning false makes
                // the caller stop all later writes.
                this.logger.Error(message: $"Failed to create trace events log file with error: {exception.Message}");

                this.loggingOutputFilePath = string.Empty;

                return default;
            }

            return true;
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here.
            if (this.disposeValue)
            {
                return;
            }

            try
            {
                if (disposing)
                {
                    // Close waits on the semaphore, so Dispose blocks until any running operation
                    // finishes.
                    this.Close();
                }
            }
            finally
            {
                // Set in finally, so the instance counts as disposed even if Close throws.
                this.disposeValue = true;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The public setter accepts null; see the checks in WriteAsync and CreateLogFile.
        /// </summary>
        public LoggingConfiguration Configuration
        {
            get;
            set;
        }

        public TraceEventLogSettings TraceSettings
        {
            get => this.traceEventLogSettings;
            // Setting goes through SetTraceEventLogSettings, which closes the open file under the
            // lock; the getter reads without the lock.
            set => this.SetTraceEventLogSettings(settings: value);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Used only to report write and file-creation failures.
        /// </summary>
        private readonly ILogger                  logger                    = new LazyLogger<TraceEventLoggerManager>();

        /// <summary>
        /// An initial count of 1 makes it a mutual-exclusion lock that, unlike lock, can be awaited
        /// across asynchronous writes.
        /// </summary>
        private readonly SemaphoreSlim            mutex                     = new SemaphoreSlim(initialCount: 1);

        private TraceEventLogSettings             traceEventLogSettings     = new TraceEventLogSettings();

        /// <summary>
        /// Null whenever no file is open; the writes treat null as the signal to create the file.
        /// </summary>
        private StreamWriter                      file;

        /// <summary>
        /// Never reset, so one failed creation disables writing for the lifetime of the instance.
        /// </summary>
        private bool                              logFileCreationFailed;
        /// <summary>
        /// The path of the last opened file; Clear truncates it.
        /// </summary>
        private string                            loggingOutputFilePath;

        private bool                              disposeValue;

        #endregion
    }
}
