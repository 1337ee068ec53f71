// Stand-in for Xamarin.Essentials' device APIs that the checks call (Battery, Flashlight,
// Vibration, HapticFeedback, Connectivity, Geolocation): values from the stand-in phone's
// hardware, and a report line for what a device does.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Hardware;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
    }

    public class PermissionException : UnauthorizedAccessException
    {
    }

    static class Feature
    {
        public static void Require(string feature)
        {
            if (!Values.Supported(feature))
                throw new FeatureNotSupportedException();
        }
    }

    public enum BatteryState
    {
        Charging,
        NotCharging
    }

    public static class Battery
    {
        public static double ChargeLevel
        {
            get
            {
                Feature.Require("battery");
                return Values.Number("battery");
            }
        }

        public static BatteryState State
        {
            get
            {
                Feature.Require("battery");
                return Values.Is("charging", "yes") ? BatteryState.Charging : BatteryState.NotCharging;
            }
        }
    }

    public static class Flashlight
    {
        public static Task TurnOnAsync()
        {
            // No permission is asked for here, while on Android Xamarin.Essentials requests the
            // flashlight permission first and throws PermissionException if it is refused.
            Feature.Require("flashlight");
            Values.Report("Flashlight on");
            return Task.CompletedTask;
        }

        public static Task TurnOffAsync()
        {
            Feature.Require("flashlight");
            Values.Report("Flashlight off");
            return Task.CompletedTask;
        }
    }

    public static class Vibration
    {
        public static void Vibrate()
        {
            Feature.Require("vibration");
            Values.Report("Vibration");
        }
    }

    public enum HapticFeedbackType
    {
        Click,
        LongPress
    }

    public static class HapticFeedback
    {
        public static void Perform(HapticFeedbackType type)
        {
            Feature.Require("haptics");
            Values.Report("Haptic feedback " + type);
        }
    }

    public enum NetworkAccess
    {
        None,
        Internet
    }

    public enum ConnectionProfile
    {
        Cellular,
        WiFi
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => Values.Is("network", "internet") ? NetworkAccess.Internet : NetworkAccess.None;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles
        {
            get
            {
                if (NetworkAccess != NetworkAccess.Internet)
                    return new ConnectionProfile[0];
                return new[] { Values.Is("wifi", "on") ? ConnectionProfile.WiFi : ConnectionProfile.Cellular };
            }
        }
    }

    public enum GeolocationAccuracy
    {
        Medium
    }

    /// <summary>
    /// The stand-in phone answers at once, so the accuracy and the timeout asked for change
    /// nothing.
    /// </summary>
    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
        }
    }

    public class Location
    {
        public bool IsFromMockProvider { get; set; }

        public DateTimeOffset Timestamp { get; set; }
    }

    public static class Geolocation
    {
        /// <summary>
        /// "fresh" is a fix taken now, "old" one taken ten days ago, "none" no fix at all.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            // No permission or location-service check is made here, while Xamarin.Essentials
            // throws PermissionException without location permission and
            // FeatureNotEnabledException when location is switched off.
            Feature.Require("geolocation");
            cancelToken.ThrowIfCancellationRequested();
            if (Values.Is("location", "none"))
                return Task.FromResult<Location>(null);
            return Task.FromResult(new Location
            {
                IsFromMockProvider = Values.Is("mockLocation", "yes"),
                Timestamp = Values.Is("location", "old") ? DateTimeOffset.UtcNow.AddDays(-10) : DateTimeOffset.UtcNow
            });
        }
    }
}
