/*
 * Checks the biometric sensor through the Plugin.Fingerprint API: if the device reports it
 * unavailable the test ends as not supported, otherwise the user is prompted with a localized
 * title and reason. Only a successful authentication counts as working; any other result, such as
 * a cancelled or failed prompt, is reported as denied, and any exception as an exception.
 */
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Prism.Navigation;
using Prism.Services.Dialogs;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    /// <summary>
    /// BiometricViewModel
    /// </summary>
    public class BiometricViewModel : TestViewModelBase<BiometricDto>
    {
        public BiometricViewModel(INavigationService navigationService,
                                IDialogService dialogService,
                                IAlertService alertService,
                                IPermissionService permissionService)
                                : base(navigationService, dialogService, alertService, permissionService, 30, 31)
        {
        }
        public override async void Do()
        {
            try
            {
                if (!await CrossFingerprint.Current.IsAvailableAsync())
                {
                    NotSupported();
                    return;
                }

                // The first argument is the prompt's title and the second the reason shown to the
                // user.
                var request = new AuthenticationRequestConfiguration(LocalizeService.Localize(AppResources.PleaseApproveYourBiometricPassHere), LocalizeService.Localize(AppResources.WeHaveToDoThisToApproveIfYourBiometricSensorsAreWoking));
                var result = await CrossFingerprint.Current.AuthenticateAsync(request);
                if (result.Authenticated)
                {
                    Success(LocalizeService.Localize(AppResources.YourBiometricSensorsSeemsToBeWorking), null);
                    return;
                }
                Denied();
            }
            catch (System.Exception)
            {
                ExceptionOccured();
            }
        }
    }
}
