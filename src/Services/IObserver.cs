/*
 * Declares an observer with a Guid identity that receives a type string and an item; ObserverType
 * holds the known type strings.
 */
using System;

namespace ZalriVo.DeviceCheck.Services
{
    public interface IObserver
    {
        Guid Id { get; }
        void Observe(string observeType, object item);
    }

    public static class ObserverType
    {
        public const string KeyDown = "KeyDown";

        public const string SignalName = "SignalName";
        public const string PI = "PI";
    }
}
