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
        /// status.
        /// </summary>
        Task<PermissionStatus> CheckAndRequest<T>(Action grantedAction = null, Action failedAction = null, bool showWarning = false) where T : BasePermission,new();

        Task<PermissionStatus> CheckAndRequestCustomPermission(BasePlatformPermission permission, Action grantedAction = null, Action failedAction = null, bool showWarning = false);
    }
}
