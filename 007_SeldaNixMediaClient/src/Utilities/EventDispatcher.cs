using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Utilities
{
    /// <summary>
    /// Raises an event to each of its handlers in turn, on the caller's thread or on the thread
    /// pool; a handler that throws is reported to the error handler and the others still run.
    /// </summary>
    public static class EventDispatcher
    {
        /// <summary>
        /// Raises the given event.
        /// </summary>
        /// <typeparam name="T">The event argument type.</typeparam>
        /// <param name="sender">The event sender.</param>
        /// <param name="handler">The event (null when nobody listens).</param>
        /// <param name="args">The event arguments.</param>
        /// <param name="raiseAsync">Whether to call the handlers on the thread pool.</param>
        /// <param name="errorHandler">Receives the exception of a failing handler.</param>
        public static void Dispatch<T>(object sender, EventHandler<T> handler, T args, bool raiseAsync = false, Action<Exception> errorHandler = null)
        {
            if (handler == null)
            {
                return;
            }

            if (raiseAsync)
            {
                Task.Run(() => Invoke(sender, handler, args, errorHandler));
                return;
            }

            Invoke(sender, handler, args, errorHandler);
        }

        private static void Invoke<T>(object sender, EventHandler<T> handler, T args, Action<Exception> errorHandler)
        {
            foreach (EventHandler<T> single in handler.GetInvocationList())
            {
                try
                {
                    single(sender, args);
                }
                catch (Exception ex)
                {
                    errorHandler?.Invoke(ex);
                }
            }
        }
    }
}
