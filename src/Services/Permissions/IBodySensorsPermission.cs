/*
 * Declares status check, request and rationale query for the body sensors permission, with results
 * as Xamarin.Essentials PermissionStatus values.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.Services.Permissions
{
    public interface IBodySensorsPermission
    {
        Task<PermissionStatus> CheckStatusAsync();
        Task<PermissionStatus> RequestAsync();
        bool ShouldShowRationale();
    }
}
