// Stand-in for Prism (not served by the package registry here): own code, only the members InfoMail calls.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        /// <summary>
        /// Returns the single instance of TEvent held by this aggregator, created on first request.
        /// </summary>
        TEvent GetEvent<TEvent>() where TEvent : class, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEvent GetEvent<TEvent>() where TEvent : class, new()
        {
            lock (_events)
            {
                object existing;
                if (!_events.TryGetValue(typeof(TEvent), out existing))
                {
                    existing = new TEvent();
                    _events.Add(typeof(TEvent), existing);
                }
                return (TEvent)existing;
            }
        }
    }

    /// <summary>
    /// Event with a payload of type T. Subscribers are held strongly and called synchronously on
    /// the publisher's thread, in subscription order.
    /// </summary>
    public class PubSubEvent<T>
    {
        private readonly List<Action<T>> _subscribers = new List<Action<T>>();

        public void Subscribe(Action<T> action)
        {
            lock (_subscribers)
            {
                _subscribers.Add(action);
            }
        }

        public void Publish(T payload)
        {
            Action<T>[] current;
            lock (_subscribers)
            {
                current = _subscribers.ToArray();
            }
            foreach (Action<T> action in current)
            {
                action(payload);
            }
        }
    }
}
