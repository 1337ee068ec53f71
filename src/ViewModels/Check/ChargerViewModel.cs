/*
 * Checks that a connected charger keeps the battery charging: once battery permission is granted,
 * Do samples the battery state once a second for ten samples and succeeds only if every sample
 * reads Charging. Any sample that does not makes the test fail with a try-again message, and
 * exceptions map to the shared outcomes.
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
    /// ChargerViewModel
    /// </summary>
    public class ChargerViewModel : TestViewModelBase<ChargerDto>
    {
        public ChargerViewModel(INavigationService navigationService,
                                IDialogService dialogService,
                                IAlertService alertService,
                                IPermissionService permissionService)
                                : base(navigationService, dialogService, alertService, permissionService, 20, 21)
        {
        }
        public override async void Do()
        {
            await PermissionService.CheckAndRequest<Permissions.Battery>(async () =>
            {
                try
                {
                    int chargeCount = 0;
                    // Each pass reads and then waits one second, so the check takes about ten
                    // seconds.
                    for (int i = 0; i < 10; i++)
                    {
                        if (CheckCharger())
                        {
                            chargeCount++;
                        }
                        await Task.Delay(1000);
                    }

                    // A single second without charging breaks the run: 9 charging samples out of
                    // 10 already fail.
                    if (chargeCount == 10)
                    {
                        Success(LocalizeService.Localize(AppResources.YourChargerSeemsToBeOK), null);
                    }
                    else
                    {
                        Fail(LocalizeService.Localize(AppResources.CanNotReadChargingStatePleaseTryAgain));
                    }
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
        /// <summary>
        /// Only Charging counts; every other BatteryState, including Full, returns false.
        /// </summary>
        private bool CheckCharger()
        {
            var state = Xamarin.Essentials.Battery.State;

            if (state == BatteryState.Charging)
            {
                return true;
            }

            return false;
        }
    }
}
