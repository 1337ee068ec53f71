using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.Services
{
    public interface IPermissionService
    {
        void SetService(IAlertService alertService);
        /// <summary>
        /// T needs a parameterless constructor so the permission can be created inside; both
        /// callbacks are optional.
        /// </summary>
        Task<PermissionStatus> CheckAndRequest<T>(Action grantedAction = null, Action failedAction = null, bool showWarning = false)
            where T : Xamarin.Essentials.Permissions.BasePermission, new();
        /// <summary>
        /// Takes a permission instance instead of a type argument, for permissions that can't be
        /// named as T.
        /// </summary>
        Task<PermissionStatus> CheckAndRequestCustomPermission(
            Xamarin.Essentials.Permissions.BasePlatformPermission permission,
            Action grantedAction = null,
            Action failedAction = null,
            bool showWarning = false);
    }
}
