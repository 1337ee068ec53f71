/*
 * Declares status check, request and rationale query for the read phone state permission, with
 * results as Xamarin.Essentials PermissionStatus values.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.Services.Permissions
{
    public interface IReadPhoneStatePermisson
    {
        Task<PermissionStatus> CheckStatusAsync();
        Task<PermissionStatus> RequestAsync();
        bool ShouldShowRationale();
    }
}
