/*
 * Screen for test 22, followed by test 23. Do is empty, so starting only marks the model started
 * and saves status 3. There is no delay, because 22 is in the base list of tests that start at
 * once.
 */
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class TouchViewModel : TestViewModelBase<TouchDto>
    {
        public TouchViewModel(INavigationService navigationService,
                            IDialogService dialogService,
                            IAlertService alertService,
                            IPermissionService permissionService)
                : base(navigationService, dialogService, alertService,
                    permissionService, 22, 23)
        {
        }

        public override async void Do()
        {
        }
    }
}
