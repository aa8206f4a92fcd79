using System.Collections.Generic;

namespace SeldaNix.Windows.Common.Interfaces
{
    /// <summary>
    /// A watcher that is handed the arguments of each command line the application receives.
    /// </summary>
    public interface ICommandLineArgs
    {
        /// <summary>
        /// Processes the arguments of a command line.
        /// </summary>
        /// <param name="args">Command line arguments.</param>
        void Process(IList<string> args);
    }
}
