/*
 * Keeps one process-wide set of observers, created through a thread-safe Lazy, and broadcasts a
 * message type and payload to each of them on the caller's thread. Observers are keyed by Id, so
 * registering a second one with an existing Id leaves the first in place.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace ZalriVo.DeviceCheck.Services
{
    public sealed class ObserveService
    {
        private static readonly Lazy<ObserveService> Manager = new(() => new ObserveService(), true);

        public static ObserveService Instance => Manager.Value;

        private readonly ConcurrentDictionary<Guid, IObserver> _observers = new();

        private ObserveService()
        {
        }

        public void Register(IObserver observer)
        {
            _observers.TryAdd(observer.Id, observer);
        }

        public void UnRegister(IObserver observer)
        {
            _observers.TryRemove(observer.Id, out _);
        }

        public void SendMessage(string observeType, object item)
        {
            // Iterates a snapshot so observers can register or unregister during dispatch. An
            // observer that throws is skipped and the rest still get the message.
            foreach (var observer in _observers.ToList())
            {
                try
                {
                    observer.Value.Observe(observeType, item);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
