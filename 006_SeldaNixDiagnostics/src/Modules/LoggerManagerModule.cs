/*
 * Native module that lets JavaScript log through an ILoggerManager, read and set its log level,
 * and read or clear hang and crash history. Logging calls go through a logger fetched on OnResume
 * under the name "Javascript"; until then, or if the lookup gives null, they do nothing. Numeric
 * levels sent from JavaScript become LogLevel objects cached per number. A module built with the
 * context-only constructor owns the LoggerManager it creates and disposes it on destroy, while a
 * supplied manager is left alone.
 */
namespace SeldaNix.Diagnostics.Modules
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Newtonsoft.Json;
    using ReactNative.Bridge;

    using SeldaNix.Diagnostics.Interfaces;
    using SeldaNix.Diagnostics.Managers;
    using SeldaNix.Logging.Core;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.ReactExtensions.Abstract;
    using SeldaNix.Utilities;

    public sealed class LoggerManagerModule : ReactNativeModuleEx, ILoggerManagerModule
    {
        /// <summary>
        /// The readonly ownership flag is set in this body after the chained constructor runs; this
        /// is the only path that sets it, so only a manager the module created itself gets
        /// disposed.
        /// </summary>
        public LoggerManagerModule(ReactContext context) : this(context, new LoggerManager())
        {
            shouldDisposeDependency = true;
        }

        /// <summary>
        /// Reads the field under the lock; assignment follows the same rules as in the base trace
        /// module and throws once initialized or destroyed.
        /// </summary>
        public ILoggerManager LoggerManager
        {
            get
            {
                lock (objectLocker)
                {
                    return loggerManager;
                }
            }
            set
            {
                SetLoggerManager(value);
            }
        }

        public LoggerManagerModule(ReactContext context, ILoggerManager dependency) : base(context)
        {
            loggerManager = dependency ?? throw new ArgumentNullException(nameof(dependency), "Failed to create logger manager module");
        }

        /// <summary>
        /// This is the name JavaScript uses to look up the module on the bridge.
        /// </summary>
        public override string Name
        {
            get
            {
                return "LoggerManagerNativeComponent";
            }
        }

        /// <summary>
        /// The logger is fetched again on every resume; after DestroyModule has nulled the manager
        /// this sets the logger to null.
        /// </summary>
        public override void OnResume()
        {
            logger = loggerManager?.GetLogger(DefaultLoggerName);
        }

        /// <summary>
        /// Disposal needs both ownership and the concrete LoggerManager type; the level cache is
        /// emptied so numeric levels are created again if used later.
        /// </summary>
        protected override void DestroyModule()
        {
            lock (objectLocker)
            {
                if (shouldDisposeDependency && loggerManager != null)
                {
                    (loggerManager as LoggerManager)?.Dispose();
                }

                loggerManager = null;
                logLevelCollection.Clear();
            }

            base.DestroyModule();
        }

        /// <summary>
        /// Resolves with the level serialized as a JSON string, not as an object; a null promise
        /// throws.
        /// </summary>
        [ReactMethod]
        public void getLogLevel(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var result = JsonConvert.SerializeObject(loggerManager.Level);
            promise.Resolve(result);
        }

        /// <summary>
        /// How the text maps to a level is decided by LogLevel.Convert; the result is applied to
        /// the manager.
        /// </summary>
        [ReactMethod]
        public void setLogLevel(string logLevel)
        {
            var value = LogLevel.Convert(logLevel);
            loggerManager.SetLogLevel(value);
        }

        /// <summary>
        /// Each level method, this one and those below, does nothing while no logger has been
        /// fetched.
        /// </summary>
        [ReactMethod]
        public void verbose(string message)
        {
            logger?.Verbose(message);
        }

        [ReactMethod]
        public void trace(string message)
        {
            logger?.Trace(message);
        }

        [ReactMethod]
        public void debug(string message)
        {
            logger?.Debug(message);
        }

        [ReactMethod]
        public void info(string message)
        {
            logger?.Info(message);
        }

        [ReactMethod]
        public void warn(string message)
        {
            logger?.Warn(message);
        }

        [ReactMethod]
        public void error(string message)
        {
            logger?.Error(message);
        }

        [ReactMethod]
        public void fatal(string message)
        {
            logger?.Fatal(message);
        }

        /// <summary>
        /// The numeric level is resolved through the per-number cache in GetLogLevel before
        /// logging.
        /// </summary>
        [ReactMethod]
        public void log(int level, string message)
        {
            var value = GetLogLevel(level);
            logger?.Log(value, message);
        }

        /// <summary>
        /// A new HangHistory is loaded from storage each call and returned as a JSON string.
        /// </summary>
        [ReactMethod]
        public void getHangHistory(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var history = new HangHistory();
            history.Load();

            var serializedHistory = JsonConvert.SerializeObject(history);
            promise.Resolve(serializedHistory);
        }

        /// <summary>
        /// Saves a newly constructed history without loading it first, so the stored history is
        /// replaced by that new instance's contents.
        /// </summary>
        [ReactMethod]
        public void clearHangHistory()
        {
            var history = new HangHistory();
            history.Save();
        }

        /// <summary>
        /// Only entries flagged IsRecentCrashDump are serialized and returned.
        /// </summary>
        [ReactMethod]
        public void getRecentCrashHistory(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var history = new CrashHistory();
            history.Load();

            var result = JsonConvert.SerializeObject(history.Where(entry => entry.IsRecentCrashDump));
            promise.Resolve(result);
        }

        [ReactMethod]
        public void clearRecentCrashHistory()
        {
            var history = new CrashHistory();
            history.Load();

            // ToList forces the query to run now, because Where and Select read history lazily and
            // would see nothing once history.Clear runs below.
            var collection = history.Where(entry => entry.IsRecentCrashDump).Select(entry =>
            {
                entry.IsRecentCrashDump = false;
                return entry;
            }).ToList();

            history.Clear();
            history.AddRange(collection);
            history.Save();
        }

        /// <summary>
        /// Ownership is not changed here: a replacement manager is disposed on destroy only if this
        /// module was built with the context-only constructor.
        /// </summary>
        private void SetLoggerManager(ILoggerManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set logger manager dependency");
            }

            if (IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }

            if (IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }

            lock (objectLocker)
            {
                loggerManager = dependency;
            }
        }

        /// <summary>
        /// Each number gets one cached LogLevel; for example, 42 first creates LogLevel(42,
        /// "JS:42", "JS:42"), and later calls with 42 return that same instance.
        /// </summary>
        private LogLevel GetLogLevel(int level)
        {
            lock (objectLocker)
            {
                if (!logLevelCollection.ContainsKey(level))
                {
                    logLevelCollection[level] = new LogLevel(level, $"JS:{level}", $"JS:{level}");
                }

                return logLevelCollection[level];
            }
        }

        /// <summary>
        /// Name passed to the manager in OnResume when fetching the logger used by the bridge
        /// methods.
        /// </summary>
        private const string DefaultLoggerName = "Javascript";

        private readonly object objectLocker = new object();
        private readonly Dictionary<int, LogLevel> logLevelCollection = new Dictionary<int, LogLevel>();
        /// <summary>
        /// True only when the module created its own LoggerManager.
        /// </summary>
        private readonly bool shouldDisposeDependency;
        /// <summary>
        /// Null until OnResume runs, so logging before the first resume does nothing.
        /// </summary>
        private ILogger logger;
        private ILoggerManager loggerManager;
    }
}
