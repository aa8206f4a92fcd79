/*
 * Gives the server a checked way to run work on a WPF Dispatcher bound to an STA thread. The
 * constructor rejects a null or non-STA dispatcher, and each method that runs or verifies work
 * first calls AssertDispatcher. That method throws for the same conditions that IsAvailable
 * reports as false, so callers can test IsAvailable to avoid the exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

using SeldaNix.MediaClient.Server.Interfaces;

namespace SeldaNix.MediaClient.Server.Services
{
    internal sealed class ApplicationDispatcherService : IApplicationDispatcherService
    {
        public ApplicationDispatcherService(Dispatcher dispatcher)
        {
            if(dispatcher == null)
            {
                throw new ArgumentNullException(nameof(dispatcher));
            }

            if(dispatcher.Thread.GetApartmentState() != ApartmentState.STA)
            {
                throw new ArgumentException("The dispatcher thread must be STA");
            }

            this.dispatcher = dispatcher;
        }

        /// <summary>
        /// Checks the same conditions as AssertDispatcher but returns false instead of throwing.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                // Early exit if dispacher is null
                if (dispatcher == null)
                {
                    return false;
                }

                // otherwise check the dispatcher is not in shutdown or has already shutdown
                if (dispatcher.HasShutdownStarted || dispatcher.HasShutdownFinished)
                {
                    return false;
                }

                // check the dispatcher thread is alive
                if (!dispatcher.Thread.IsAlive)
                {
                    return false;
                }

                // check that the dispatcher thread is STA
                if(dispatcher.Thread.GetApartmentState() != ApartmentState.STA)
                {
                    return false;
                }

                // All good the dispatcher is available
                return true;
            }
        }

        /// <summary>
        /// A null dispatcher counts as no access rather than throwing.
        /// </summary>
        public bool HasThreadAccess => dispatcher?.CheckAccess() ?? false;

        public void VerifyThreadAccess()
        {
            AssertDispatcher();
            dispatcher.VerifyAccess();
        }

        public void Run( Action callback)
        {
            AssertDispatcher();

            if(callback == null)
            {
                throw new ArgumentNullException(nameof(callback), "Callback argument is required!");
            }

            // See if we are already on the dispatcher thread, if so then
            // just invoke the callback on the current thread
            if(HasThreadAccess)
            {
                // On the dispatcher thread, the callback runs inline without queuing. From any
                // other thread, Invoke below blocks the caller until the callback has run and
                // rethrows its exception.
                callback();
                return;
            }

            dispatcher.Invoke(callback);
        }

        public async Task RunAsync(Action callback)
        {
            AssertDispatcher();

            if(callback == null)
            {
                throw new ArgumentNullException(nameof(callback), "Callback argument is required!");
            }

            // InvokeAsync queues the callback without blocking the caller, and
            // ConfigureAwait(false) means finishing this method does not need the caller's
            // context.
            await dispatcher.InvokeAsync(callback).Task.ConfigureAwait(false);
        }

        public Task<T> CallOnDispatcher<T>(Func<T> func)
        {
            AssertDispatcher();

            var tcs = new TaskCompletionSource<T>();
            // Run is synchronous, so func has finished before this method returns, and an
            // exception from func reaches the caller directly instead of being stored in the task.
            Run(() =>
                {
                    var result = func();
                    // Setting the result from a thread-pool task keeps continuations, which
                    // SetResult would run synchronously, off the dispatcher thread.
                    Task.Run(() =>
                        {
                            tcs.SetResult(result);
                        });
                });
            return tcs.Task;
        }

        /// <summary>
        /// The checks run in the order null, STA, shutdown, thread alive, so the message names the
        /// first condition that fails.
        /// </summary>
        private void AssertDispatcher()
        {
            if(dispatcher == null)
            {
                throw new InvalidOperationException("The dispatcher is null");
            }

            if(dispatcher.Thread.GetApartmentState() != ApartmentState.STA)
            {
                throw new InvalidOperationException("The dispatcher thread must be STA");
            }

            if (dispatcher.HasShutdownStarted || dispatcher.HasShutdownFinished)
            { 
                throw new InvalidOperationException("The dispatcher is shutting down or has shutdown.");
            }

            if(!dispatcher.Thread.IsAlive)
            {
                throw new InvalidOperationException("The dispatcher thread is not alive or its thread state is not running.");
            }
        }

        private readonly Dispatcher dispatcher;
    }
}
