// Stand-in for Prism.Events.EventBase (Prism library, not served by any registry): keeps an event's
// subscriptions and delivers a publish to each on the thread it asked for.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Prism.Events
{
    /// <summary>
    /// Base of the events handed out by <see cref="IEventAggregator.GetEvent{TEventType}"/>.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        /// <summary>
        /// The context that <see cref="ThreadOption.UIThread"/> subscribers are called through.
        /// </summary>
        public SynchronizationContext SynchronizationContext { get; set; }

        /// <summary>
        /// Removes the subscription that <paramref name="token"/> stands for.
        /// </summary>
        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Token == token);
            }
        }

        /// <summary>
        /// Adds a subscription; without <paramref name="keepSubscriberReferenceAlive"/> the action's
        /// target is held weakly and the subscription ends when it is collected.
        /// </summary>
        protected SubscriptionToken InternalSubscribe(Delegate action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Func<object, bool> filter)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            if (threadOption == ThreadOption.UIThread && SynchronizationContext == null)
            {
                throw new InvalidOperationException("A UIThread subscription needs the event aggregator to be created on the UI thread.");
            }

            var subscription = new Subscription(action, threadOption, keepSubscriberReferenceAlive, filter);
            lock (subscriptions)
            {
                subscriptions.Add(subscription);
            }

            return subscription.Token;
        }

        /// <summary>
        /// Removes the subscriptions made with <paramref name="action"/>.
        /// </summary>
        protected void InternalUnsubscribe(Delegate action)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Matches(action));
            }
        }

        /// <summary>
        /// Calls <paramref name="invoke"/> with each live subscriber whose filter accepts
        /// <paramref name="payload"/>, on the subscriber's thread.
        /// </summary>
        protected void InternalPublish(object payload, Action<Delegate> invoke)
        {
            var targets = new List<KeyValuePair<Delegate, ThreadOption>>();
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.GetAction() == null);
                foreach (Subscription subscription in subscriptions)
                {
                    Delegate action = subscription.GetAction();
                    if (action != null && (subscription.Filter == null || subscription.Filter(payload)))
                    {
                        targets.Add(new KeyValuePair<Delegate, ThreadOption>(action, subscription.ThreadOption));
                    }
                }
            }

            foreach (KeyValuePair<Delegate, ThreadOption> target in targets)
            {
                Delegate action = target.Key;
                switch (target.Value)
                {
                    case ThreadOption.BackgroundThread:
                        Task.Run(() => invoke(action));
                        break;
                    case ThreadOption.UIThread:
                        SynchronizationContext.Post(_ => invoke(action), null);
                        break;
                    default:
                        invoke(action);
                        break;
                }
            }
        }

        private sealed class Subscription
        {
            private readonly Delegate action;
            private readonly WeakReference target;
            private readonly MethodInfo method;
            private readonly Type delegateType;

            public Subscription(Delegate action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Func<object, bool> filter)
            {
                if (keepSubscriberReferenceAlive || action.Target == null)
                {
                    this.action = action;
                }
                else
                {
                    target = new WeakReference(action.Target);
                    method = action.Method;
                    delegateType = action.GetType();
                }

                ThreadOption = threadOption;
                Filter = filter;
            }

            public SubscriptionToken Token { get; } = new SubscriptionToken();

            public ThreadOption ThreadOption { get; }

            public Func<object, bool> Filter { get; }

            public Delegate GetAction()
            {
                if (action != null)
                {
                    return action;
                }

                object liveTarget = target.Target;
                return liveTarget == null ? null : Delegate.CreateDelegate(delegateType, liveTarget, method);
            }

            public bool Matches(Delegate other)
            {
                Delegate current = GetAction();
                return current != null && other != null && current.Target == other.Target && current.Method == other.Method;
            }
        }
    }
}
