using System;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.MediaFacade.Interfaces;
using LoggerFacadeLocator = SeldaNix.Logging.LoggerFacadeLocator;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    /// Base for event sources: Subscribe and Unsubscribe run the OnSubscribe and OnUnsubscribe
    /// hooks at most once per cycle, and events are raised only while subscribed and not disposed.
    /// </summary>
    public class EventSourceBase : DisposableObject, IEventSource
    {
        #region Logging

        private ILogger logger;
        protected ILogger Logger
        {
            get
            {
                // The logger is resolved on first use, so a logger facade set up after
                // construction is still picked up.
                if (logger == null)
                {
                    if (LoggerFacadeLocator.IsLoggerFacadeSet())
                    {
                        logger = LoggerFacadeLocator.GetLazyLogger("EventSourceBase");
                    }
                }

                // If no facade is set, a DisabledLogger is cached, so later facade setup no longer
                // changes this instance's logger.
                return logger ?? (logger = new DisabledLogger());
            }
            set
            {
                // Assigning null stores a DisabledLogger, so Logger never returns null.
                logger = value ?? new DisabledLogger();
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes the object.
        /// If value is set to <c>true</c>, then this method will dispose all managed
        /// and any unmanaged resources.  If value is set to <c>false</c>, then this method will dispose any
        /// unmanaged resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose skips unsubscribing and logging but still passes the call to the
            // base class.
            if (CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                Logger.Trace("Disposing");
                // IsDisposing is set before Unsubscribe so that code running during teardown can
                // see that disposal has begun.
                IsDisposing = true;

                // Unsubscribing runs only on the explicit dispose path; OnUnsubscribe is not
                // called from a finalizer.
                if (disposing)
                {
                    Unsubscribe();
                }

            }
            catch (Exception ex)
            {
                // A failing OnUnsubscribe is logged instead of thrown, so disposal still completes
                // in the finally block.
                Logger.Error($"An exception occurred while disposing component - {ex}");
            }
            finally
            {
                Logger.Trace("Disposed");
                // All flags are cleared even when unsubscribing failed, so a disposed instance
                // never reports itself as subscribed.
                IsSubscribing = false;
                IsSubscribed = false;
                IsUnsubscribing = false;

                base.Dispose(disposing);
            }
        }

        #endregion

        #region IEventSource

        /// <inheritdoc />
        public bool IsClosed => IsDisposed;

        /// <inheritdoc />
        public bool IsSubscribing { get; private set; }

        /// <inheritdoc />
        public bool IsSubscribed { get; private set; }

        /// <inheritdoc />
        public bool IsUnsubscribing { get; private set; }

        /// <inheritdoc />
        public void Close()
        {
            if (CheckDisposed())
            {
                return;
            }

            Logger.Trace("Closing");
            Dispose();
        }

        /// <inheritdoc />
        public void Subscribe()
        {
            // Subscribing after disposal is rejected by AssertDisposed before any state is
            // changed.
            AssertDisposed();

            try
            {
                // A repeat call while subscribed does nothing, so OnSubscribe runs once per
                // subscription.
                if (IsSubscribed)
                {
                    return;
                }

                IsUnsubscribing = false;
                IsSubscribing = true;

                OnSubscribe();

                // IsSubscribed is set only after OnSubscribe returns; if it throws, the instance
                // stays unsubscribed.
                IsSubscribed = true;

                Logger.Trace("Subscribed");
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to subscribe to event notifications - {ex}");
                // Any failure, including one from OnSubscribe, reaches the caller as a
                // ComponentInitializeException that wraps the original exception.
                throw new ComponentInitializeException(nameof(EventSourceBase), "Failed to subscribe to event notifications", ex);
            }
            finally
            {
                IsSubscribing = false;
            }
        }

        /// <inheritdoc />
        public void Unsubscribe()
        {
            // Unsubscribe is also called from Dispose, and this check makes a later call after
            // disposal do nothing.
            if (IsDisposed)
            {
                return;
            }

            // The IsUnsubscribing check stops OnUnsubscribe from running again if it calls
            // Unsubscribe itself.
            if (!IsSubscribed || IsUnsubscribing)
            {
                return;
            }

            // IsUnsubscribing stays true after this method returns and is cleared only by the next
            // Subscribe or by Dispose, so CanRaiseEvent keeps returning false.
            IsUnsubscribing = true;

            OnUnsubscribe();

            IsSubscribed = false;

            Logger.Trace("Unsubscribed");
        }

        /// <inheritdoc />
        protected virtual void OnSubscribe()
        {
        }

        /// <inheritdoc />
        protected virtual void OnUnsubscribe()
        {
        }

        #endregion

        #region Event Raising

        /// <summary>
        /// Determines whether events can currently be raised.
        /// </summary>
        /// <returns><c>true</c> if the object is not disposed and is subscribed; otherwise <c>false</c>.</returns>
        protected bool CanRaiseEvent()
        {
            // Events are raised only between a successful Subscribe and the next Unsubscribe or
            // Dispose.
            return !CheckDisposed() && IsSubscribed && !IsUnsubscribing;
        }

        /// <summary>
        /// Raises the given event synchronously.
        /// </summary>
        /// <typeparam name="T">The event argument type.</typeparam>
        /// <param name="event">The event to raise.</param>
        /// <param name="args">The event arguments.</param>
        protected void RaiseEvent<T>(EventHandler<T> @event, T args) where T : EventArgs
        {
            RaiseEvent(@event, args, false);
        }

        /// <summary>
        /// Raises the given event.
        /// </summary>
        /// <typeparam name="T">The event argument type.</typeparam>
        /// <param name="event">The event to raise.</param>
        /// <param name="args">The event arguments.</param>
        /// <param name="raiseAsync">Whether to raise the event asynchronously.</param>
        protected void RaiseEvent<T>(EventHandler<T> @event, T args, bool raiseAsync) where T : EventArgs
        {
            if (CanRaiseEvent())
            {
                // Exceptions from handlers go to the error callback and are logged, so one failing
                // handler does not reach the caller.
                EventDispatcher.Dispatch(this, @event, args, raiseAsync, ex =>
                {
                    Logger.Error($"An exception occurred while executing an event handler for [{nameof(@event)}] - {ex}");
                });
                return;
            }

            // Raising while not subscribed drops the event with a warning instead of throwing.
            Logger.Warn($"Event[{nameof(@event)}] will not be raised because object is either disposed or has been unsubscribed.");
        }

        #endregion
    }
}
