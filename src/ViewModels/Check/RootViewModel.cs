/*
 * Checks for signs of root or jailbreak through the breach detector plugin and reports the result
 * directly, with no sensor or subscription to clean up. The whole check sits in one try block, so
 * any exception from the plugin is reported as a general error. A device the plugin does not
 * support reports not supported.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Plugin.BreachDetector;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Services.Permissions;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class RootViewModel : TestViewModelBase<RootDto>
    {
        public RootViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 29, 30)
        {
        }

        public override async void Do()
        {
            try
            {
                if (CrossBreachDetector.IsSupported)
                {

                    // IsRooted returns a nullable result: false passes, true fails, and null is
                    // treated like an unsupported device.
                    bool? isRooted = CrossBreachDetector.Current.IsRooted();
                    if (isRooted == false)
                    {
                        Success(LocalizeService.Localize(AppResources.NoRootOrJailbreakSignatureIsFound));
                    }
                    else if(isRooted == true)
                    {
                        Fail(LocalizeService.Localize(AppResources.YourDeviceSeemsToBeRootedOrJailbroken));
                    }
                    else
                    {
                        NotSupported();
                    }
                }
                else
                {
                    NotSupported();
                }
            }
            catch(Exception)
            {
                ExceptionOccured();
            }
        }
    }
}
