using System.Collections.Generic;
using SeldaNix.Windows.Common.Interfaces;

namespace SeldaNix.Interfaces
{
    /// <summary>
    /// Hands the command lines the application receives to the watchers that registered for them.
    /// </summary>
    public interface ICommandLineManager
    {
        void AddWatcher(ICommandLineArgs watcher);

        void RemoveWatcher(ICommandLineArgs watcher);

        void Process(IList<string> args);
    }
}
