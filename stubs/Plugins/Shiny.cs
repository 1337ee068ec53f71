// Stand-in for Shiny (Core, Sensors, BluetoothLE, Nfc, SpeechRecognition): ShinyHost resolves the
// stand-in phone's sensors and radios, whose readings, access states and heard phrases are the
// phone's hardware values and commands (`sensor NAME VALUE`, `set bluetooth STATE`, `say TEXT`).
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Hardware;
using Shiny.BluetoothLE;
using Shiny.Nfc;
using Shiny.Sensors;
using Shiny.SpeechRecognition;

namespace Shiny
{
    public enum AccessState
    {
        NotSupported,
        NotSetup,
        Disabled,
        Restricted,
        Denied,
        Available
    }

    public abstract class ShinyStartup
    {
    }

    public static class ShinyHost
    {
        static Dictionary<Type, object> _services;

        /// <summary>
        /// The platform starts Shiny with the app's startup; from then on the phone's services
        /// resolve.
        /// </summary>
        public static void Init(ShinyStartup startup)
        {
            _services = new Dictionary<Type, object>
            {
                [typeof(IAmbientLight)] = new AmbientLight(),
                [typeof(IBarometer)] = new Barometer(),
                [typeof(IHumidity)] = new Humidity(),
                [typeof(ITemperature)] = new Temperature(),
                [typeof(IMagnetometer)] = new Magnetometer(),
                [typeof(IProximity)] = new Proximity(),
                [typeof(IBleManager)] = new Radio("bluetooth"),
                [typeof(INfcManager)] = new Radio("nfc"),
                [typeof(ISpeechRecognizer)] = new SpeechRecognizer()
            };
        }

        public static T Resolve<T>()
        {
            if (_services == null)
                throw new InvalidOperationException("Shiny is not started.");
            return (T)_services[typeof(T)];
        }

        static AccessState State(string name) => (AccessState)Enum.Parse(typeof(AccessState), Values.Get(name), true);

        /// <summary>
        /// A sensor of the phone: available unless the phone lacks it, with a reading for each
        /// `sensor NAME VALUE` command while it is watched.
        /// </summary>
        class Sensor<T> : ISensor<T>
        {
            readonly string _name;
            readonly Func<double[], T> _reading;

            protected Sensor(string name, Func<double[], T> reading)
            {
                _name = name;
                _reading = reading;
            }

            public bool IsAvailable => Values.Supported(_name);

            public IObservable<T> WhenReadingTaken() => Observable.Create<T>(observer =>
            {
                void OnRead(string sensor, double[] values)
                {
                    if (sensor == _name && values.Length > 0)
                        observer.OnNext(_reading(values));
                }

                Values.SensorRead += OnRead;
                Values.Report($"The {_name} sensor is on");
                return Disposable.Create(() => Values.SensorRead -= OnRead);
            });
        }

        class AmbientLight : Sensor<double>, IAmbientLight
        {
            public AmbientLight() : base("ambient", v => v[0]) { }
        }

        class Barometer : Sensor<double>, IBarometer
        {
            public Barometer() : base("barometer", v => v[0]) { }
        }

        class Humidity : Sensor<double>, IHumidity
        {
            public Humidity() : base("humidity", v => v[0]) { }
        }

        class Temperature : Sensor<double>, ITemperature
        {
            public Temperature() : base("temperature", v => v[0]) { }
        }

        class Magnetometer : Sensor<MotionReading>, IMagnetometer
        {
            public Magnetometer() : base("magnetometer", v => new MotionReading()) { }
        }

        /// <summary>
        /// A reading of 1 is near, 0 far.
        /// </summary>
        class Proximity : Sensor<bool>, IProximity
        {
            public Proximity() : base("proximity", v => v[0] != 0) { }
        }

        /// <summary>
        /// Bluetooth or NFC: asking for access answers the phone's state for it.
        /// </summary>
        class Radio : IBleManager, INfcManager
        {
            readonly string _name;

            public Radio(string name) => _name = name;

            public bool IsScanning => false;

            public IObservable<AccessState> RequestAccess() => Observable.Defer(() => Observable.Return(State(_name)));

            public void StopScan()
            {
            }
        }

        class SpeechRecognizer : ISpeechRecognizer
        {
            /// <summary>
            /// How long the recogniser listens before it gives up on a silence.
            /// </summary>
            static readonly TimeSpan Silence = TimeSpan.FromSeconds(5);

            public Task<AccessState> RequestAccess() => Task.FromResult(State("speech"));

            /// <summary>
            /// The next phrase said, or an error after a silence; the silence is timed on the
            /// caller's thread, so both arrive there.
            /// </summary>
            public IObservable<string> ListenUntilPause() => Observable.Create<string>(observer =>
            {
                var listening = new CancellationTokenSource();

                void OnSaid(string phrase)
                {
                    Stop();
                    observer.OnNext(phrase);
                    observer.OnCompleted();
                }

                void Stop()
                {
                    Values.Said -= OnSaid;
                    listening.Cancel();
                }

                Values.Said += OnSaid;
                Values.Report("Microphone listening");
                Task.Delay(Silence, listening.Token).ContinueWith(t =>
                {
                    if (t.IsCanceled)
                        return;
                    Stop();
                    observer.OnError(new TimeoutException("Nothing was said."));
                }, TaskScheduler.FromCurrentSynchronizationContext());
                return Disposable.Create(Stop);
            });
        }
    }

    namespace Sensors
    {
        public interface ISensor<T>
        {
            bool IsAvailable { get; }

            IObservable<T> WhenReadingTaken();
        }

        public interface IAmbientLight : ISensor<double>
        {
        }

        public interface IBarometer : ISensor<double>
        {
        }

        public interface IHumidity : ISensor<double>
        {
        }

        public interface ITemperature : ISensor<double>
        {
        }

        public interface IMagnetometer : ISensor<MotionReading>
        {
        }

        public interface IProximity : ISensor<bool>
        {
        }

        public class MotionReading
        {
        }
    }

    namespace BluetoothLE
    {
        public interface IBleManager
        {
            bool IsScanning { get; }

            IObservable<AccessState> RequestAccess();

            void StopScan();
        }
    }

    namespace Nfc
    {
        public interface INfcManager
        {
            IObservable<AccessState> RequestAccess();
        }
    }

    namespace SpeechRecognition
    {
        public interface ISpeechRecognizer
        {
            Task<AccessState> RequestAccess();

            IObservable<string> ListenUntilPause();
        }
    }
}
