// Stand-in for Prism 4's event aggregation (Microsoft.Practices.Prism.Events): subscribe, publish and unsubscribe
// with the thread options, filters and weak or strong subscriber references that the callers use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    /// <summary>
    /// Prism 5's SubscriptionToken is disposable and unsubscribes on Dispose; this one has no
    /// Dispose.
    /// </summary>
    public class SubscriptionToken : IEquatable<SubscriptionToken>
    {
        private readonly Guid token = Guid.NewGuid();

        public bool Equals(SubscriptionToken other) => other != null && token == other.token;

        public override bool Equals(object obj) => ReferenceEquals(this, obj) || Equals(obj as SubscriptionToken);

        public override int GetHashCode() => token.GetHashCode();
    }

    /// <summary>Holds a delegate strongly, or only weakly through its target so the subscriber can be collected.</summary>
    internal class DelegateReference
    {
        private readonly Delegate strong;
        private readonly WeakReference weakTarget;
        private readonly MethodInfo method;
        private readonly Type delegateType;

        public DelegateReference(Delegate target, bool keepReferenceAlive)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            if (keepReferenceAlive || target.Target == null)
            {
                strong = target;
            }
            else
            {
                weakTarget = new WeakReference(target.Target);
                method = target.Method;
                delegateType = target.GetType();
            }
        }

        public Delegate Target
        {
            get
            {
                if (strong != null) return strong;
                object target = weakTarget.Target;
                return target == null ? null : Delegate.CreateDelegate(delegateType, target, method);
            }
        }
    }

    public abstract class EventBase
    {
        internal class Subscription
        {
            public SubscriptionToken Token;
            public DelegateReference Action;
            public DelegateReference Filter;
            public ThreadOption Option;
            public SynchronizationContext Context;
        }

        private readonly List<Subscription> subscriptions = new List<Subscription>();

        /// <summary>The UI context that UIThread subscribers are called on; set by the aggregator.</summary>
        public SynchronizationContext SynchronizationContext { get; set; }

        internal SubscriptionToken InternalSubscribe(Subscription subscription)
        {
            subscription.Token = new SubscriptionToken();
            lock (subscriptions)
            {
                subscriptions.Add(subscription);
            }
            return subscription.Token;
        }

        internal List<Subscription> LiveSubscriptions()
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Action.Target == null || (s.Filter != null && s.Filter.Target == null));
                return subscriptions.ToList();
            }
        }

        internal void Remove(Predicate<Subscription> match)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(match);
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            Remove(s => s.Token.Equals(token));
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            return LiveSubscriptions().Any(s => s.Token.Equals(token));
        }
    }

    public class CompositePresentationEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
            => Subscribe(action, ThreadOption.PublisherThread);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
            => Subscribe(action, threadOption, false);

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
            => Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
            => Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            return InternalSubscribe(new Subscription
            {
                Action = new DelegateReference(action, keepSubscriberReferenceAlive),
                Filter = filter == null ? null : new DelegateReference(filter, keepSubscriberReferenceAlive),
                Option = threadOption,
                Context = SynchronizationContext
            });
        }

        public virtual void Publish(TPayload payload)
        {
            foreach (Subscription subscription in LiveSubscriptions())
            {
                var action = subscription.Action.Target as Action<TPayload>;
                var filter = subscription.Filter == null ? null : subscription.Filter.Target as Predicate<TPayload>;
                if (action == null || (filter != null && !filter(payload)))
                    continue;
                switch (subscription.Option)
                {
                    case ThreadOption.BackgroundThread:
                        Task.Factory.StartNew(() => action(payload));
                        break;
                    case ThreadOption.UIThread:
                        // Prism always queues UIThread subscribers on the UI context, even when
                        // publishing from the UI thread, and Prism 5 refuses a UIThread
                        // subscription when no context was captured; here a publish on that
                        // context, or with none, calls the subscriber at once, before Publish
                        // returns.
                        if (subscription.Context != null && subscription.Context != SynchronizationContext.Current)
                            subscription.Context.Post(o => action((TPayload)o), payload);
                        else
                            action(payload);
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }

        /// <summary>Removes the first subscription of that subscriber, as Prism does (a second one stays).</summary>
        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            Subscription first = LiveSubscriptions().FirstOrDefault(s => Equals(s.Action.Target, subscriber));
            if (first != null)
                Remove(s => s == first);
        }

        public virtual bool Contains(Action<TPayload> subscriber)
        {
            return LiveSubscriptions().Any(s => Equals(s.Action.Target, subscriber));
        }
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>Hands out one event object per event type.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext uiContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out EventBase existing))
                {
                    existing = new TEventType { SynchronizationContext = uiContext };
                    events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }
}

namespace Microsoft.Practices.Prism.PubSubEvents
{
    /// <summary>Prism 5's name for the composite event; kept for the files that import this namespace.</summary>
    public class PubSubEvent<TPayload> : Microsoft.Practices.Prism.Events.CompositePresentationEvent<TPayload>
    {
    }
}
