/*
 * Screen for test 12, followed by test 13. It vibrates the device inside the vibrate permission
 * check and reports the outcome through the base helpers, with Denied handed over as the second
 * callback.
 */
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using System;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class VibrateViewModel : TestViewModelBase<VibrateDto>
    {
        public VibrateViewModel(INavigationService navigationService,
                            IDialogService dialogService,
                            IAlertService alertService,
                            IPermissionService permissionService)
                : base(navigationService, dialogService, alertService,
                    permissionService, 12, 13)
        {
        }

        public override async void Do()
        {
            await PermissionService.CheckAndRequest<Permissions.Vibrate>(() =>
            {
                try
                {
                    Vibration.Vibrate();

                    // Success shows its message in a dialog, and closing that dialog navigates
                    // back through EndTest.
                    Success(AppResources.YourVibrationSeemsToBeWorking.Localize());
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
            }, Denied);
        }
    }
}
