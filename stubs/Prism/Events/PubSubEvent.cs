// Stand-in for Prism.Events.PubSubEvent and PubSubEvent<TPayload> (Prism library, not served by any
// registry): events that the callers in 001, 002, 010, 013 and 014 subscribe to and publish.
using System;

namespace Prism.Events
{
    /// <summary>
    /// An event with no payload.
    /// </summary>
    public class PubSubEvent : EventBase
    {
        /// <summary>
        /// Subscribes on the publisher's thread, holding the subscriber weakly.
        /// </summary>
        public SubscriptionToken Subscribe(Action action)
        {
            return InternalSubscribe(action, ThreadOption.PublisherThread, false, null);
        }

        /// <summary>
        /// Calls every subscriber.
        /// </summary>
        public virtual void Publish()
        {
            InternalPublish(null, action => ((Action)action)());
        }
    }

    /// <summary>
    /// An event that carries a <typeparamref name="TPayload"/>.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        /// <summary>
        /// Subscribes on the publisher's thread, holding the subscriber weakly.
        /// </summary>
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false);
        }

        /// <summary>
        /// Subscribes on the given thread.
        /// </summary>
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        /// <summary>
        /// Subscribes on the given thread; only payloads that <paramref name="filter"/> accepts are delivered.
        /// </summary>
        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            Func<object, bool> payloadFilter = null;
            if (filter != null)
            {
                payloadFilter = payload => filter((TPayload)payload);
            }

            return InternalSubscribe(action, threadOption, keepSubscriberReferenceAlive, payloadFilter);
        }

        /// <summary>
        /// Removes the subscriptions made with <paramref name="subscriber"/>.
        /// </summary>
        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            InternalUnsubscribe(subscriber);
        }

        /// <summary>
        /// Delivers <paramref name="payload"/> to every subscriber that accepts it.
        /// </summary>
        public virtual void Publish(TPayload payload)
        {
            InternalPublish(payload, action => ((Action<TPayload>)action)(payload));
        }
    }
}
