/*
 * Checks haptic feedback by performing a long-press effect and then a click effect through
 * Xamarin.Essentials, once the vibrate permission is granted. Nothing in the code observes the
 * vibration, so success means only that both calls returned without an exception. The
 * Xamarin.Essentials exceptions map to not supported, not enabled and denied, anything else to an
 * exception, and a refused permission to denied.
 */
using System;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    /// <summary>
    /// HapticViewModel
    /// </summary>
    public class HapticViewModel : TestViewModelBase<HapticDto>
    {
        public HapticViewModel(INavigationService navigationService,
                                IDialogService dialogService,
                                IAlertService alertService,
                                IPermissionService permissionService)
                                : base(navigationService, dialogService, alertService, permissionService, 25, 27)
        {
        }
        public override async void Do()
        {
            await PermissionService.CheckAndRequest<Permissions.Vibrate>(async () =>
            {
                try
                {
                    // The two effects run back to back, with no wait between them.
                    HapticFeedback.Perform(HapticFeedbackType.LongPress);
                    HapticFeedback.Perform(HapticFeedbackType.Click);
                    Success(LocalizeService.Localize("YourHapticFeedbackSeemsToBeWorking"), null);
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
