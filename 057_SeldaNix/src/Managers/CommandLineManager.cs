using System;
using System.Collections.Generic;
using System.Linq;
using SeldaNix.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Windows.Common.Interfaces;

namespace SeldaNix.Managers
{
    /// <summary>
    /// Keeps the command-line watchers and hands each command line the application receives (its
    /// own, or one a second instance passed on) to every one of them.
    /// </summary>
    internal sealed class CommandLineManager : ICommandLineManager, IDisposable
    {
        private readonly ILogger logger = new LazyLogger<CommandLineManager>();
        private readonly object watchersLock = new object();
        private readonly List<ICommandLineArgs> watchers = new List<ICommandLineArgs>();

        public void AddWatcher(ICommandLineArgs watcher)
        {
            if (watcher == null) throw new ArgumentNullException(nameof(watcher));

            lock (watchersLock)
            {
                if (!watchers.Contains(watcher))
                {
                    watchers.Add(watcher);
                }
            }
        }

        public void RemoveWatcher(ICommandLineArgs watcher)
        {
            lock (watchersLock)
            {
                watchers.Remove(watcher);
            }
        }

        public void Process(IList<string> args)
        {
            ICommandLineArgs[] current;
            lock (watchersLock)
            {
                current = watchers.ToArray();
            }

            foreach (var watcher in current)
            {
                try
                {
                    watcher.Process(args ?? new List<string>());
                }
                catch (Exception ex)
                {
                    // One failing watcher does not keep the command line from the others.
                    logger.Error($"A command-line watcher failed - {ex}");
                }
            }
        }

        public void Dispose()
        {
            lock (watchersLock)
            {
                watchers.Clear();
            }
        }
    }
}
