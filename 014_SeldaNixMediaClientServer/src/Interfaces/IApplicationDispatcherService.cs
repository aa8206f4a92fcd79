using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Server.Interfaces
{
    /// <summary>
    /// Provides access to the application dispatcher.
    /// </summary>
    public interface IApplicationDispatcherService
    {
        /// <summary>
        /// Gets a value indicating if the dispatcher is available.
        /// </summary>
        bool IsAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether the calling thread has access to the dispatcher.
        /// </summary>
        /// <value><c>true</c> if the calling thread has access to the dispatcher; otherwise, <c>false</c>.</value>
        bool HasThreadAccess { get; }

        /// <summary>
        /// Checks whether the caller's thread has access to the dispatcher and throws an exception if it doesn't.
        /// </summary>
        void VerifyThreadAccess();

        /// <summary>
        /// Runs the specified callback on the dispatcher.
        /// </summary>
        /// <param name="callback">Callback.</param>
        void Run(Action callback);

        /// <summary>
        /// Runs the specified callback on the dispatcher asynchronously.
        /// </summary>
        /// <param name="callback">Callback.</param>
        /// <returns>Task.</returns>
        Task RunAsync(Action callback);

        /// <summary>
        /// Asynchronously invokes the <paramref name="func"/> method on dispatcher thread.
        /// </summary>
        /// <typeparam name="T">The return type of the method.</typeparam>
        /// <param name="func">The method to invoke.</param>
        /// <returns>A task that represents the underlying method's execution.</returns>
        Task<T> CallOnDispatcher<T>(Func<T> func);
    }
}
