/*
 * Marshals work to an owning thread: callers query or assert access, then run callbacks
 * synchronously or as awaitable tasks.
 */
using System;
using System.Threading.Tasks;

namespace SeldaNix.ApplicationCore.Interfaces
{
    public interface IDispatcher
    {
        bool IsAvailable { get; }

        bool HasThreadAccess { get; }

        void VerifyThreadAccess();

        void Run(Action callback);

        Task RunAsync(Action callback);

        Task<T> CallOnDispatcher<T>(Func<T> func);
    }
}
