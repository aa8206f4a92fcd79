/*
 * Describes the result of an upgrade attempt; the factory methods always pair the success flag
 * with the error, which is null only on success.
 */
using System;

namespace SeldaNix.Updater.DTOs
{
    public class UpgradeToZionEventArgs
    {
        public static UpgradeToZionEventArgs CreateSuccess()
        {
            return new UpgradeToZionEventArgs {Success = true, Error = null};
        }

        /// <summary>
        /// The exception is stored as given, and Success is false here whatever the argument.
        /// </summary>
        public static UpgradeToZionEventArgs CreateError(Exception error)
        {
            return new UpgradeToZionEventArgs {Success = false, Error = error};
        }

        public bool Success { get; private set; }

        public Exception Error { get; private set; }
    }
}
