// Replacement for Prism (Prism.Events), which the package registry does not serve: one shared event
// object per event class, whose subscribers are called on the publisher's thread.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var e))
                    _events[typeof(TEventType)] = e = new TEventType();
                return (TEventType)e;
            }
        }
    }

    public abstract class EventBase
    {
        private readonly List<Delegate> _subscribers = new List<Delegate>();

        protected void Add(Delegate action)
        {
            lock (_subscribers)
                _subscribers.Add(action);
        }

        /// <summary>Subscribers are copied first, so one may subscribe again while it is called.</summary>
        protected IEnumerable<T> Subscribers<T>() where T : Delegate
        {
            lock (_subscribers)
                return _subscribers.OfType<T>().ToList();
        }
    }

    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action) => Add(action);

        public void Publish()
        {
            foreach (var action in Subscribers<Action>())
                action();
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action) => Add(action);

        public void Publish(TPayload payload)
        {
            foreach (var action in Subscribers<Action<TPayload>>())
                action(payload);
        }
    }
}
