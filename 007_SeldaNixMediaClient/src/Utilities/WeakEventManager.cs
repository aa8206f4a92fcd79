using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace SeldaNix.MediaClient.Utilities
{
    /// <summary>
    /// Subscribes handlers to events by name and holds both the event source and the handler's
    /// target weakly: a listener whose target was collected is taken off its event at the next
    /// raise, and a registration keeps neither side alive. <see cref="ClearWeakEventListeners"/>
    /// takes every listener added here off its event.
    /// </summary>
    public sealed class WeakEventManager
    {
        private readonly List<Action> removers = new List<Action>();
        private readonly object sync = new object();

        /// <summary>
        /// Subscribes <paramref name="handler"/> to the event <paramref name="eventName"/> of
        /// <paramref name="source"/>.
        /// </summary>
        public void AddWeakEventListener<TSource, TEventArgs>(TSource source, string eventName, EventHandler<TEventArgs> handler)
            where TSource : class
            where TEventArgs : EventArgs
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (handler == null) throw new ArgumentNullException(nameof(handler));

            var eventInfo = FindEvent(typeof(TSource), eventName) ?? FindEvent(source.GetType(), eventName)
                ?? throw new ArgumentException($"{typeof(TSource).Name} has no event [{eventName}]", nameof(eventName));

            var weakSource = new WeakReference(source);
            var weakTarget = handler.Target == null ? null : new WeakReference(handler.Target);
            var method = handler.Method;
            EventHandler<TEventArgs> listener = null;
            Action remove = () =>
            {
                var target = weakSource.Target;
                if (target != null)
                {
                    eventInfo.RemoveEventHandler(target, listener);
                }
            };
            listener = (sender, e) =>
            {
                object target = null;
                if (weakTarget != null && (target = weakTarget.Target) == null)
                {
                    remove();
                    lock (sync) removers.Remove(remove);
                    return;
                }

                try
                {
                    method.Invoke(target, new object[] { sender, e });
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            };

            eventInfo.AddEventHandler(source, listener);
            lock (sync) removers.Add(remove);
        }

        /// <summary>
        /// Takes every listener added through this manager off its event.
        /// </summary>
        public void ClearWeakEventListeners()
        {
            Action[] all;
            lock (sync)
            {
                all = removers.ToArray();
                removers.Clear();
            }

            foreach (var remove in all)
            {
                remove();
            }
        }

        private static EventInfo FindEvent(Type type, string eventName)
        {
            var eventInfo = type.GetEvent(eventName);
            if (eventInfo == null && type.IsInterface)
            {
                foreach (var baseInterface in type.GetInterfaces())
                {
                    if ((eventInfo = baseInterface.GetEvent(eventName)) != null) break;
                }
            }

            return eventInfo;
        }
    }
}
