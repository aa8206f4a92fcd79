using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using SeldaNix.ApplicationCore.Interfaces;

namespace SeldaNix.ApplicationCore.Utilities
{
    /// <summary>
    /// Dispatcher Facade
    /// </summary>
    public sealed class DispatcherFacade : IDispatcher
    {
        /// <summary>
        /// The dispatcher
        /// </summary>
        private readonly Dispatcher dispatcher;

        /// <summary>
        /// Initializes a new instance of the <see cref="DispatcherFacade"/> class.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <exception cref="System.ArgumentNullException">dispatcher</exception>
        /// <exception cref="System.ArgumentException">The dispatcher thread must be STA - dispatcher</exception>
        public DispatcherFacade(Dispatcher dispatcher)
        {
            // A null dispatcher is rejected here, so instances always hold a dispatcher.
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            // WPF dispatcher objects need a single-threaded apartment, so an MTA thread fails at
            // construction rather than on first use.
            if (dispatcher.Thread.GetApartmentState() != ApartmentState.STA)
            {
                throw new ArgumentException("The dispatcher thread must be STA");
            }

            this.dispatcher = dispatcher;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is available; otherwise, <c>false</c>.
        /// </value>
        public bool IsAvailable
        {
            get
            {
                if (this.dispatcher == null)
                {
                    return false;
                }

                // Once shutdown has begun, in either phase, the dispatcher accepts no new work.
                if (this.dispatcher.HasShutdownStarted || this.dispatcher.HasShutdownFinished)
                {
                    return false;
                }

                // A thread that has stopped or aborted is not alive and reports unavailable;
                // background and wait flags do not.
                if (!this.dispatcher.Thread.IsAlive)
                {
                    return false;
                }

                return this.dispatcher.Thread.GetApartmentState() == ApartmentState.STA;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [has thread access].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [has thread access]; otherwise, <c>false</c>.
        /// </value>
        public bool HasThreadAccess => this.dispatcher?.CheckAccess() ?? false;

        /// <summary>
        /// Verifies the thread access.
        /// </summary>
        public void VerifyThreadAccess()
        {
            this.AssertDispatcher();
            // Throws InvalidOperationException when the caller is not on the dispatcher thread.
            this.dispatcher.VerifyAccess();
        }

        /// <summary>
        /// Runs the specified callback synchronously on the thread that the Dispatcher was created on.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void Run(Action callback)
        {
            this.AssertDispatcher();

            // Blocks until the callback finishes, and runs it directly when already on the
            // dispatcher thread. Exceptions from the callback reach the caller.
            this.dispatcher.Invoke(callback);
        }

        /// <summary>
        /// Runs the specified callback asynchronously on the thread that the Dispatcher was created on
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public async Task RunAsync(Action callback)
        {
            // Because the method is async, a failed check here faults the returned task instead of
            // throwing to the caller.
            this.AssertDispatcher();
            // ConfigureAwait(false) keeps the end of this method off the caller's context, so a
            // UI-thread caller blocking on the task does not wait on itself.
            await this.dispatcher.InvokeAsync(callback).Task.ConfigureAwait(false);
        }

        /// <summary>
        /// Calls the specified function.
        /// </summary>
        /// <typeparam name="T">The type to return</typeparam>
        /// <param name="func">The function.</param>
        /// <returns>The task with result of the function call</returns>
        public Task<T> CallOnDispatcher<T>(Func<T> func)
        {
            this.AssertDispatcher();
            var tcs = new TaskCompletionSource<T>();

            // The function runs synchronously, so the caller is blocked until it returns. The task
            // may still be incomplete when this method returns.
            this.Run(() =>
            {
                var result = func();
                // The task is completed on the thread pool, so continuations attached to it do not
                // run inline on the dispatcher thread.
                Task.Run(() => tcs.SetResult(result));
            });

            return tcs.Task;
        }

        /// <summary>
        /// Asserts the dispatcher.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// The dispatcher is null
        /// or
        /// The dispatcher thread must be STA
        /// </exception>
        private void AssertDispatcher()
        {
            if (this.dispatcher == null)
            {
                throw new InvalidOperationException("The dispatcher is null");
            }

            if (this.dispatcher.Thread.GetApartmentState() != ApartmentState.STA)
            {
                throw new InvalidOperationException("The dispatcher thread must be STA");
            }
        }
    }
}
