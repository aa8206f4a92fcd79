using System;
using System.Threading;
using System.Windows.Threading;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaClient.Protocol.Utils
{
    /// <summary>
    /// Encapsulates Callback Dispatcher Logic.
    /// </summary>
    public sealed class CallDispatcher : IDisposable
    {
        private readonly ILogger logger;
        private static CallDispatcher defaultCallDispatcher;
        private Thread thread;
        private Dispatcher dispatcher;
        private DispatcherFrame frame;
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="CallDispatcher" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public CallDispatcher(ILogger logger)
            : this(null, logger)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CallDispatcher" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="logger">The logger.</param>
        public CallDispatcher(string name, ILogger logger)
        {
            // A disabled logger stands in for null, so later logging calls need no null check.
            this.logger = logger ?? new DisabledLogger();

            // The dispatcher is created on the thread that will pump it.
            // Dispatcher.CurrentDispatcher binds it to that thread, and Run blocks there until
            // shutdown.
            this.thread = new Thread(() =>
            {
                // The thread pumps its own frame rather than Dispatcher.Run, whose single
                // process-wide frame Mono's WindowsBase lets only one dispatcher run at a time.
                this.frame = new DispatcherFrame();
                this.dispatcher = Dispatcher.CurrentDispatcher;
                Dispatcher.PushFrame(this.frame);

            })
            {
                // As a background thread it never keeps the process alive if Dispose is not
                // called.
                IsBackground = true
            };

            if (!string.IsNullOrEmpty(name))
            {
                this.thread.Name = name;
            }

            this.thread.Start();

            // The constructor blocks, polling every 100 ms, until the worker thread has published
            // its dispatcher. This makes AsyncInvoke usable as soon as the constructor returns.
            while (this.dispatcher == null)
            {
                Thread.Sleep(100);
            }
        }


        //===========================================================================================
        // IDisposable
        //===========================================================================================

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                try
                {
                    // Shutdown ends Dispatcher.Run, which lets the thread exit so that the Join
                    // below can return.
                    // Ending the frame on its own thread stops the pump where InvokeShutdown alone
                    // does not (Mono).
                    DispatcherFrame pumped = this.frame;
                    this.dispatcher?.BeginInvoke(DispatcherPriority.Send, (DispatcherOperationCallback)(_ => { pumped.Continue = false; return null; }), null);
                    this.dispatcher?.InvokeShutdown();
                }
                catch (Exception e)
                {
                    this.logger?.Error($"Failed to invoke dispatcher shut down while disposing - {e}");
                }

                try
                {
                    // A Dispose on the dispatcher thread itself cannot wait for that thread; its
                    // frame ends once the current call returns.
                    if (this.thread != Thread.CurrentThread)
                    {
                        this.thread?.Join();
                    }
                }
                catch (Exception e)
                {
                    this.logger?.Error($"Failed to join thread while disposing - {e}");
                }
            }

            // The finalizer path only clears references. Touching the dispatcher or the thread
            // during finalization is avoided.
            this.thread = null;
            this.dispatcher = null;
            if (this == defaultCallDispatcher)
            {
                defaultCallDispatcher = null;
            }

            disposed = true;
        }

        ~CallDispatcher()
        {
            this.Dispose(false);
        }

        //===========================================================================================
        // Public Methods
        //===========================================================================================

        /// <summary>
        /// Asynchronously invokes the specified delegate on the dispatcher thread.
        /// </summary>
        /// <param name="call">The delegate.</param>
        public void AsyncInvoke(CallDelegate call)
        {
            this.AsyncInvokeImpl(call, this.dispatcher);
        }

        /// <summary>
        /// Asynchronously invokes the specified event handler delegate.
        /// </summary>
        /// <typeparam name="T">The type of the event arguments.</typeparam>
        /// <param name="sender">The event source.</param>
        /// <param name="eventHandler">The event handler.</param>
        /// <param name="args">Event arguments.</param>
        public void InvokeEvent<T>(object sender, EventHandler<T> eventHandler, T args)
        {
            this.AsyncInvoke(() =>
            {
                eventHandler?.Invoke(sender, args);
            });
        }

        //===========================================================================================
        // Private Methods
        //===========================================================================================

        private void AsyncInvokeImpl(CallDelegate call, Dispatcher disp)
        {
            // Exceptions thrown by the call are logged and swallowed, so one failing callback does
            // not stop the dispatcher thread from processing later work.
            DispatcherOperationCallback invokeDelegate = e =>
            {
                try
                {
                    call?.Invoke();
                }
                catch (Exception ex)
                {
                    this.logger?.Error($"Failed while invoking async call delegate - {ex}");
                }

                return null;
            };

            // After disposal the dispatcher is null, and calls are silently dropped.
            disp?.BeginInvoke(
                DispatcherPriority.Normal,
                invokeDelegate,
                null);
        }
    }
}
