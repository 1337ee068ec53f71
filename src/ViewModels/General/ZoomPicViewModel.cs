/*
 * Page view model with no state or commands of its own; it takes the shared services through
 * ViewModelBase, and its navigation handling only runs the base behavior.
 */
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;

namespace ZalriVo.DeviceCheck.ViewModels.General
{
    public class ZoomPicViewModel : ViewModelBase
    {
        public ZoomPicViewModel(INavigationService navigationService, IDialogService dialogService, IAlertService alertService, IPermissionService permissionService
            ) : base(navigationService, dialogService, alertService, permissionService)
        {
        }
        
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }
    }
}
