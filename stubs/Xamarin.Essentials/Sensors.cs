// Stand-in for Xamarin.Essentials' motion sensors (Accelerometer, Gyroscope, Compass,
// OrientationSensor): the stand-in phone's `sensor NAME VALUES` commands are their readings.
using System;
using System.Numerics;
using Hardware;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Xamarin.Essentials names its speeds Default, UI, Game and Fastest; this stub has Normal, UI
    /// and Game, with no Fastest.
    /// </summary>
    public enum SensorSpeed
    {
        Normal,
        UI,
        Game
    }

    /// <summary>
    /// One running sensor: Start and Stop as the real ones (Start throws while running or on a
    /// phone without the sensor), and the readings of the stand-in phone while it runs.
    /// </summary>
    class SensorFeed
    {
        readonly string _name;
        readonly string _feature;
        readonly int _count;
        readonly Action<double[]> _reading;

        public SensorFeed(string name, string feature, int count, Action<double[]> reading)
        {
            _name = name;
            _feature = feature;
            _count = count;
            _reading = reading;
            Values.SensorRead += (sensor, values) =>
            {
                if (IsMonitoring && sensor == _name && values.Length == _count)
                    _reading(values);
            };
        }

        public bool IsMonitoring { get; private set; }

        public void Start()
        {
            if (!Values.Supported(_feature))
                throw new FeatureNotSupportedException();
            if (IsMonitoring)
                throw new InvalidOperationException(_name + " has already been started.");
            IsMonitoring = true;
        }

        public void Stop() => IsMonitoring = false;
    }

    public struct AccelerometerData
    {
        public AccelerometerData(Vector3 acceleration) => Acceleration = acceleration;

        public Vector3 Acceleration { get; }
    }

    public class AccelerometerChangedEventArgs : EventArgs
    {
        public AccelerometerChangedEventArgs(AccelerometerData reading) => Reading = reading;

        public AccelerometerData Reading { get; }
    }

    public static class Accelerometer
    {
        /// <summary>
        /// A change of more than this many g between two readings counts as a shake.
        /// </summary>
        const double ShakeThreshold = 2;

        static Vector3? _last;
        static readonly SensorFeed Feed = new SensorFeed("accelerometer", "accelerometer", 3, values =>
        {
            var reading = new Vector3((float)values[0], (float)values[1], (float)values[2]);
            ReadingChanged?.Invoke(null, new AccelerometerChangedEventArgs(new AccelerometerData(reading)));
            if (_last.HasValue && (reading - _last.Value).Length() > ShakeThreshold)
                ShakeDetected?.Invoke(null, EventArgs.Empty);
            _last = reading;
        });

        public static event EventHandler<AccelerometerChangedEventArgs> ReadingChanged;

        public static event EventHandler ShakeDetected;

        public static bool IsMonitoring => Feed.IsMonitoring;

        /// <summary>
        /// The speed is ignored here, as in every Start of this stub, whereas Xamarin.Essentials
        /// uses it to choose the reading rate.
        /// </summary>
        public static void Start(SensorSpeed sensorSpeed)
        {
            Feed.Start();
            _last = null;
        }

        public static void Stop() => Feed.Stop();
    }

    public struct GyroscopeData
    {
        public GyroscopeData(Vector3 angularVelocity) => AngularVelocity = angularVelocity;

        public Vector3 AngularVelocity { get; }
    }

    public class GyroscopeChangedEventArgs : EventArgs
    {
        public GyroscopeChangedEventArgs(GyroscopeData reading) => Reading = reading;

        public GyroscopeData Reading { get; }
    }

    public static class Gyroscope
    {
        static readonly SensorFeed Feed = new SensorFeed("gyroscope", "gyroscope", 3, values =>
            ReadingChanged?.Invoke(null, new GyroscopeChangedEventArgs(new GyroscopeData(
                new Vector3((float)values[0], (float)values[1], (float)values[2])))));

        public static event EventHandler<GyroscopeChangedEventArgs> ReadingChanged;

        public static bool IsMonitoring => Feed.IsMonitoring;

        public static void Start(SensorSpeed sensorSpeed) => Feed.Start();

        public static void Stop() => Feed.Stop();
    }

    public struct CompassData
    {
        public CompassData(double headingMagneticNorth) => HeadingMagneticNorth = headingMagneticNorth;

        public double HeadingMagneticNorth { get; }
    }

    public class CompassChangedEventArgs : EventArgs
    {
        public CompassChangedEventArgs(CompassData reading) => Reading = reading;

        public CompassData Reading { get; }
    }

    public static class Compass
    {
        static readonly SensorFeed Feed = new SensorFeed("compass", "compass", 1, values =>
            ReadingChanged?.Invoke(null, new CompassChangedEventArgs(new CompassData(values[0]))));

        public static event EventHandler<CompassChangedEventArgs> ReadingChanged;

        public static bool IsMonitoring => Feed.IsMonitoring;

        public static void Start(SensorSpeed sensorSpeed) => Feed.Start();

        public static void Stop() => Feed.Stop();
    }

    /// <summary>
    /// Carries no reading in this stub, unlike Xamarin.Essentials, whose arguments hold an
    /// OrientationSensorData with the orientation as a quaternion.
    /// </summary>
    public class OrientationSensorChangedEventArgs : EventArgs
    {
    }

    public static class OrientationSensor
    {
        static readonly SensorFeed Feed = new SensorFeed("orientation", "orientation", 4, values =>
            ReadingChanged?.Invoke(null, new OrientationSensorChangedEventArgs()));

        public static event EventHandler<OrientationSensorChangedEventArgs> ReadingChanged;

        public static bool IsMonitoring => Feed.IsMonitoring;

        public static void Start(SensorSpeed sensorSpeed) => Feed.Start();

        public static void Stop() => Feed.Stop();
    }
}
