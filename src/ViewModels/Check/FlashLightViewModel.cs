/*
 * Checks the flashlight by turning it on for two seconds and then off again, once flashlight
 * permission is granted. Success rests on both calls completing without an exception; nothing
 * measures the light itself. Not supported, not enabled, permission and other exceptions each map
 * to their own outcome, and a refused permission ends as denied.
 */
using System;
using System.Threading.Tasks;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    /// <summary>
    /// FlashLightViewModel
    /// </summary>
    public class FlashLightViewModel : TestViewModelBase<FlashLightDto>
    {
        public FlashLightViewModel(INavigationService navigationService,
                                    IDialogService dialogService,
                                    IAlertService alertService,
                                    IPermissionService permissionService)
                                    : base(navigationService, dialogService, alertService, permissionService, 19, 20)
        {

        }
        public override async void Do()
        {
            await PermissionService.CheckAndRequest<Permissions.Flashlight>(async () =>
            {
                try
                {
                    await Xamarin.Essentials.Flashlight.TurnOnAsync();
                    // Keeps the light on for two seconds so it stays visibly lit before being
                    // switched off.
                    await Task.Delay(2000);
                    await Xamarin.Essentials.Flashlight.TurnOffAsync();
                    Success(LocalizeService.Localize(AppResources.YourFlashLightSeemsToBeWorking), null);
                }
                catch (FeatureNotSupportedException)
                {
                    NotSupported();
                }
                catch (FeatureNotEnabledException)
                {
                    FeatureNotEnabled();
                }
                catch (PermissionException)
                {
                    Denied();
                }
                catch (Exception)
                {
                    ExceptionOccured();
                }
            }, () => { Denied(); });
        }
    }
}
