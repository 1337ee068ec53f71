/*
 * Checks a platform permission and asks for it when needed, running an optional callback for the
 * outcome. Both methods follow the same path. They read the current status and return at once if
 * it is granted. On iOS, when the permission is denied and a warning is wanted, they show a
 * settings hint. Otherwise they prompt the user and report the new status. SetService must supply
 * the alert service before any call that can reach the iOS hint.
 */
using ZalriVo.DeviceCheck.Model.General.Dialog;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;

namespace ZalriVo.DeviceCheck.Services
{
    public class PermissionService : IPermissionService
    {
        private IAlertService _alertService;

        public void SetService(IAlertService alertService)
        {
            _alertService = alertService;
        }
        public async Task<PermissionStatus> CheckAndRequest<T>(Action grantedAction = null, Action failedAction = null, bool showWarning = false) where T : BasePermission, new()
        {
            var permission = new T();
            var permissionStatus = await permission.CheckStatusAsync();

            // Check the current permission status.
            if (permissionStatus == PermissionStatus.Granted)
            {
                grantedAction?.Invoke();
                // When the permission is already granted, the granted callback runs and no prompt
                // appears.
                return permissionStatus;
            }
            // Only iOS with showWarning set takes this branch: a denied permission is not
            // requested again, and the user is told to enable it in settings. With showWarning
            // false, the code falls through to RequestAsync.
            if ((permissionStatus == PermissionStatus.Denied && DeviceInfo.Platform == DevicePlatform.iOS)
                && showWarning)
            {
                // Prompt the user to turn on in settings
                _alertService.ShowDialog(new DialogDto
                {
                    DialogIconTypeId = "5",
                    Title = LocalizeService.Localize(AppResources.PermissionError),
                    Message = LocalizeService.Localize(AppResources.PleaseGiveXPermissionFromTheSettingsAndReturnToApp, typeof(T).Name)
                });
                // Returns Denied without running either callback. The message names the permission
                // by its class name.
                return permissionStatus;
            }
            Xamarin.Essentials.Permissions.ShouldShowRationale<T>();

            // Shows the system prompt. The status it returns decides which callback runs.
            permissionStatus = await Xamarin.Essentials.Permissions.RequestAsync<T>();

            if (permissionStatus == PermissionStatus.Granted)
            {
                grantedAction?.Invoke();
            }
            else
            {
                // Any result other than Granted, such as Denied, Restricted or Unknown, runs the
                // failed callback.
                failedAction?.Invoke();
            }
            return permissionStatus;
        }

        /// <summary>
        /// Same flow as CheckAndRequest, but on an existing instance, whose runtime type name is
        /// used in the iOS message.
        /// </summary>
        public async Task<PermissionStatus> CheckAndRequestCustomPermission(Xamarin.Essentials.Permissions.BasePlatformPermission permission, Action grantedAction = null, Action failedAction = null, bool showWarning = false)
        {
            var permissionStatus = await permission.CheckStatusAsync();

            // Check the current permission status.
            if (permissionStatus == PermissionStatus.Granted)
            {
                grantedAction?.Invoke();
                return permissionStatus;
            }
            if ((permissionStatus == PermissionStatus.Denied && DeviceInfo.Platform == DevicePlatform.iOS)
                && showWarning)
            {
                // Prompt the user to turn on in settings
                _alertService.ShowDialog(new DialogDto
                {
                    DialogIconTypeId = "5",
                    Title = LocalizeService.Localize(AppResources.PermissionError),
                    Message = LocalizeService.Localize(AppResources.PleaseGiveXPermissionFromTheSettingsAndReturnToApp, permission.GetType().Name)
                });
                return permissionStatus;
            }
            permission.ShouldShowRationale();

            permissionStatus = await permission.RequestAsync();

            if (permissionStatus == PermissionStatus.Granted)
            {
                grantedAction?.Invoke();
            }
            else
            {
                failedAction?.Invoke();
            }
            return permissionStatus;
        }

    }
}
