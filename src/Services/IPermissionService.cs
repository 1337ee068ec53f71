using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;

namespace ZalriVo.DeviceCheck.Services
{
    /// <summary>
    /// Call SetService before any check that can show the iOS warning dialog.
    /// </summary>
    public interface IPermissionService
    {
        void SetService(IAlertService alertService);
        /// <summary>
        /// T needs a parameterless constructor, because implementations create it to read its
        /// status; both callbacks are optional.
        /// </summary>
        Task<PermissionStatus> CheckAndRequest<T>(Action grantedAction = null, Action failedAction = null, bool showWarning = false) where T : BasePermission,new();

        /// <summary>
        /// Takes a permission instance instead of a type argument, for permissions that can't be
        /// named as T.
        /// </summary>
        Task<PermissionStatus> CheckAndRequestCustomPermission(BasePlatformPermission permission, Action grantedAction = null, Action failedAction = null, bool showWarning = false);
    }
}
