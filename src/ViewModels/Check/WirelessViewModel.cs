/*
 * Screen for test 9, followed by test 10. It succeeds only when the device has internet access, a
 * Wi-Fi connection profile and a WebService.GetPage call that returns true. Each of the three
 * failures shows the same message asking the user to connect to a wireless network, and closing it
 * goes back through EndTest.
 */
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using System.Linq;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class WirelessViewModel : TestViewModelBase<WirelessDto>
    {
        public WirelessViewModel(INavigationService navigationService,
                            IDialogService dialogService,
                            IAlertService alertService,
                            IPermissionService permissionService)
                : base(navigationService, dialogService, alertService,
                    permissionService, 9, 10)
        {
        }

        public override async void Do()
        {
            await PermissionService.CheckAndRequest<Permissions.NetworkState>(async () =>
            {
                // Internet access is checked first, so a device on Wi-Fi without internet access
                // fails here.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    // Any other profile, such as cellular alone, lands in the else branch even
                    // with internet access.
                    if (Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
                    {
                        // Success also needs GetPage to return true; false shows the same error as
                        // the other branches.
                        if ((await WebService.GetPage()))
                        {
                            Success(AppResources.YourWirelessSeemsToBeWorking.Localize());
                        }
                        else
                        {
                            // The failure dialogs call EndTest but not Save, so the stored status
                            // stays at the 3 written by StartAction.
                            AlertService.ShowDialog(new DialogDto
                            {
                                DialogIconTypeId = "5",
                                Title = AppResources.Error.Localize(),
                                Message = AppResources.PleaseConnectToAWirelessDeviceToCompleteThisTest.Localize()
                            }, button =>
                            {
                                EndTest();
                            });
                        }
                    }
                    else
                    {
                        AlertService.ShowDialog(new DialogDto
                        {
                            DialogIconTypeId = "5",
                            Title = AppResources.Error.Localize(),
                            Message = AppResources.PleaseConnectToAWirelessDeviceToCompleteThisTest.Localize()
                        }, button =>
                        {
                            EndTest();
                        });
                    }
                }
                else
                {
                    AlertService.ShowDialog(new DialogDto
                    {
                        DialogIconTypeId = "5",
                        Title = AppResources.Error.Localize(),
                        Message = AppResources.PleaseConnectToAWirelessDeviceToCompleteThisTest.Localize()
                    }, button =>
                    {
                        EndTest();
                    });
                }
            }, Denied);
        }
    }
}
