// Stand-in for the phone's hardware: the values and events that the stand-in phone's typed
// commands set (`set NAME VALUE`, `sensor NAME VALUES`, `say TEXT`), read by the stand-ins for
// Xamarin.Essentials, Shiny and the plugins. Every value has a sensible default at boot.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hardware
{
    public static class Values
    {
        static readonly Dictionary<string, string> Current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // Telephony and network.
            ["phone"] = "",
            ["areaCode"] = "+90",
            ["country"] = "TR",
            ["network"] = "internet",
            ["wifi"] = "on",
            // Device and display.
            ["model"] = "SP-1",
            ["manufacturer"] = "StandIn",
            ["deviceName"] = "Stand-in phone",
            ["osVersion"] = "11",
            ["platform"] = "Android",
            ["idiom"] = "Phone",
            ["deviceType"] = "Physical",
            ["appVersion"] = "1.0",
            ["systemTheme"] = "light",
            ["screen"] = "1080x2340",
            ["density"] = "3",
            ["orientation"] = "portrait",
            // Battery, location and the other devices.
            ["battery"] = "0.83",
            ["charging"] = "no",
            ["location"] = "fresh",
            ["mockLocation"] = "no",
            ["bluetooth"] = "Available",
            ["nfc"] = "Available",
            ["speech"] = "Available",
            ["finger"] = "match",
            ["rooted"] = "no",
            ["camera"] = "face",
            // Permissions: granted or denied.
            ["permission.phoneState"] = "granted",
            ["permission.bodySensors"] = "granted",
            ["permission.battery"] = "granted",
            ["permission.flashlight"] = "granted",
            ["permission.location"] = "granted",
            ["permission.networkState"] = "granted",
            ["permission.vibrate"] = "granted",
            ["permission.camera"] = "granted",
        };

        static readonly string[] Features =
        {
            "accelerometer", "gyroscope", "compass", "orientation", "battery", "flashlight", "geolocation",
            "haptics", "vibration", "ambient", "barometer", "humidity", "magnetometer", "proximity", "temperature"
        };

        static Values()
        {
            foreach (var feature in Features)
                Current["supported." + feature] = "yes";
        }

        /// <summary>
        /// Raised for `sensor NAME VALUES`; the sensors that are running pass the reading on.
        /// </summary>
        public static event Action<string, double[]> SensorRead;

        /// <summary>
        /// Raised for `say TEXT`: a phrase said to the microphone, heard by a listening speech
        /// recogniser and lost otherwise.
        /// </summary>
        public static event Action<string> Said;

        /// <summary>
        /// Where devices report what they do (the flashlight turns on, a sound plays).
        /// </summary>
        public static Action<string> Report = Console.WriteLine;

        public static IEnumerable<string> Names
        {
            get
            {
                lock (Current)
                    return Current.Keys.OrderBy(k => k, StringComparer.OrdinalIgnoreCase).ToList();
            }
        }

        public static string Get(string name)
        {
            lock (Current)
                return Current[name];
        }

        public static bool Is(string name, string value) => string.Equals(Get(name), value, StringComparison.OrdinalIgnoreCase);

        public static double Number(string name) => double.Parse(Get(name), System.Globalization.CultureInfo.InvariantCulture);

        public static bool Supported(string feature) => Is("supported." + feature, "yes");

        public static void Set(string name, string value)
        {
            lock (Current)
            {
                if (!Current.ContainsKey(name))
                    throw new ArgumentException("unknown hardware value: " + name);
                Current[name] = value;
            }
        }

        public static void Sensor(string name, double[] values) => SensorRead?.Invoke(name, values);

        public static void Say(string phrase) => Said?.Invoke(phrase);
    }
}
