// Stand-in for Xamarin.Essentials' device and app information (DeviceInfo, DeviceDisplay,
// AppInfo, MainThread, Launcher): the stand-in phone's hardware values.
using System;
using System.Globalization;
using System.Threading.Tasks;
using Hardware;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string _name;

        DevicePlatform(string name) => _name = name;

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        internal static DevicePlatform Create(string name) => new DevicePlatform(name);

        public bool Equals(DevicePlatform other) => string.Equals(_name, other._name, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => _name == null ? 0 : _name.ToLowerInvariant().GetHashCode();

        public override string ToString() => _name ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public readonly struct DeviceIdiom
    {
        readonly string _name;

        internal DeviceIdiom(string name) => _name = name;

        public override string ToString() => _name ?? string.Empty;
    }

    public enum DeviceType
    {
        Unknown,
        Physical,
        Virtual
    }

    public static class DeviceInfo
    {
        public static string Model => Values.Get("model");

        public static string Manufacturer => Values.Get("manufacturer");

        public static string Name => Values.Get("deviceName");

        public static string VersionString => Values.Get("osVersion");

        public static DevicePlatform Platform => DevicePlatform.Create(Values.Get("platform"));

        public static DeviceIdiom Idiom => new DeviceIdiom(Values.Get("idiom"));

        public static DeviceType DeviceType => Enum.TryParse(Values.Get("deviceType"), true, out DeviceType type) ? type : DeviceType.Unknown;
    }

    public enum DisplayOrientation
    {
        Unknown,
        Portrait,
        Landscape
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }

        public DisplayOrientation Orientation { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// The screen is given in portrait pixels ("1080x2340"); in landscape the axes swap.
        /// </summary>
        public static DisplayInfo MainDisplayInfo
        {
            get
            {
                var size = Values.Get("screen").Split('x');
                var width = double.Parse(size[0], CultureInfo.InvariantCulture);
                var height = double.Parse(size[1], CultureInfo.InvariantCulture);
                var landscape = Values.Is("orientation", "landscape");
                return new DisplayInfo(landscape ? height : width, landscape ? width : height, Values.Number("density"),
                    landscape ? DisplayOrientation.Landscape : DisplayOrientation.Portrait);
            }
        }

        /// <summary>
        /// The value is only stored here, while in Xamarin.Essentials setting it to true keeps the
        /// screen from turning off.
        /// </summary>
        public static bool KeepScreenOn { get; set; }
    }

    public enum AppTheme
    {
        Light,
        Dark
    }

    public static class AppInfo
    {
        public static AppTheme RequestedTheme => Values.Is("systemTheme", "dark") ? AppTheme.Dark : AppTheme.Light;

        public static string VersionString => Values.Get("appVersion");
    }

    /// <summary>
    /// The main thread is the stand-in phone's UI thread, which Xamarin.Forms' platform services
    /// run.
    /// </summary>
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (Xamarin.Forms.Device.IsInvokeRequired)
                Xamarin.Forms.Device.BeginInvokeOnMainThread(action);
            else
                action();
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            // Nothing is opened: the stub only reports the URI, while Xamarin.Essentials hands it
            // to the platform to open.
            Values.Report("Launcher opens " + uri);
            return Task.CompletedTask;
        }
    }
}
