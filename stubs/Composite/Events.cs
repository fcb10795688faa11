// Stand-in for the Composite Application Library's event aggregator, written from this
// project's callers: typed events looked up by type, subscribed to and published.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Microsoft.Practices.Composite.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Base of every event the aggregator hands out.
    /// </summary>
    public abstract class EventBase
    {
    }

    /// <summary>
    /// Hands out one instance of each event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> m_Events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (m_Events)
            {
                EventBase existing;
                if (!m_Events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    m_Events.Add(typeof(TEventType), existing);
                }
                return (TEventType)existing;
            }
        }
    }
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
    using Microsoft.Practices.Composite.Events;

    /// <summary>
    /// Where a subscriber is called: on the publishing thread, on the thread that subscribed (the
    /// UI thread, through its synchronization context) or on a pool thread.
    /// </summary>
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    /// <summary>
    /// An event with a payload. Subscribers are held weakly unless asked otherwise, so a
    /// collected subscriber simply stops receiving.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> m_Subscriptions = new List<Subscription>();

        /// <summary>
        /// Subscribe returns nothing and takes no filter in this stub, so a subscription cannot be
        /// removed except by its target being collected; the library's Subscribe returns a
        /// SubscriptionToken for Unsubscribe and has overloads with a filter predicate.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            Subscribe(action, ThreadOption.PublisherThread, false);
        }

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            lock (m_Subscriptions)
                m_Subscriptions.Add(new Subscription(action, threadOption, keepSubscriberReferenceAlive,
                    SynchronizationContext.Current));
        }

        public void Publish(TPayload payload)
        {
            List<Subscription> subscriptions;
            lock (m_Subscriptions)
            {
                m_Subscriptions.RemoveAll(s => !s.IsAlive);
                subscriptions = new List<Subscription>(m_Subscriptions);
            }
            foreach (var subscription in subscriptions)
                subscription.Deliver(payload);
        }

        private sealed class Subscription
        {
            private readonly Action<TPayload> m_Strong;
            private readonly WeakReference m_Target;
            private readonly MethodInfo m_Method;
            private readonly ThreadOption m_ThreadOption;
            private readonly SynchronizationContext m_Context;

            public Subscription(Action<TPayload> action, ThreadOption threadOption, bool keepAlive, SynchronizationContext context)
            {
                if (keepAlive || action.Target == null)
                    m_Strong = action;
                else
                {
                    m_Target = new WeakReference(action.Target);
                    m_Method = action.Method;
                }
                m_ThreadOption = threadOption;
                m_Context = context;
            }

            public bool IsAlive
            {
                get { return m_Strong != null || m_Target.IsAlive; }
            }

            public void Deliver(TPayload payload)
            {
                var action = m_Strong;
                if (action == null)
                {
                    var target = m_Target.Target;
                    if (target == null)
                        return;
                    action = (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), target, m_Method);
                }
                switch (m_ThreadOption)
                {
                    case ThreadOption.UIThread:
                        // For UIThread this stub posts to the subscribing thread's synchronization
                        // context, or calls inline when already on that thread or when it had
                        // none, unlike the library, which hands the call to the application's
                        // dispatcher.
                        if (m_Context != null && SynchronizationContext.Current != m_Context)
                            m_Context.Post(state => action(payload), null);
                        else
                            action(payload);
                        break;
                    case ThreadOption.BackgroundThread:
                        ThreadPool.QueueUserWorkItem(state => action(payload));
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }
    }
}
