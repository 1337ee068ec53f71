// Stand-in for Xamarin.Essentials' Permissions: each permission's status, and the user's answer
// to a request, is the stand-in phone's hardware value "permission.NAME" (granted or denied).
using System.Threading.Tasks;
using Hardware;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Denied,
        Granted
    }

    public static class Permissions
    {
        public static bool ShouldShowRationale<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().ShouldShowRationale();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().RequestAsync();

        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();

            public abstract Task<PermissionStatus> RequestAsync();

            public abstract bool ShouldShowRationale();
        }

        public class BasePlatformPermission : BasePermission
        {
            /// <summary>
            /// The permission's hardware value is "permission." and this name.
            /// </summary>
            protected virtual string Name => char.ToLowerInvariant(GetType().Name[0]) + GetType().Name.Substring(1);

            public override Task<PermissionStatus> CheckStatusAsync() =>
                Task.FromResult(Values.Is("permission." + Name, "granted") ? PermissionStatus.Granted : PermissionStatus.Denied);

            /// <summary>
            /// The user's answer to the request is the permission's hardware value.
            /// </summary>
            public override Task<PermissionStatus> RequestAsync()
            {
                Values.Report($"Asks for the {Name} permission: {Values.Get("permission." + Name)}");
                return CheckStatusAsync();
            }

            public override bool ShouldShowRationale() => false;
        }

        public class Battery : BasePlatformPermission
        {
        }

        public class Camera : BasePlatformPermission
        {
        }

        public class Flashlight : BasePlatformPermission
        {
        }

        public class LocationWhenInUse : BasePlatformPermission
        {
            protected override string Name => "location";
        }

        public class NetworkState : BasePlatformPermission
        {
        }

        public class Vibrate : BasePlatformPermission
        {
        }
    }
}
