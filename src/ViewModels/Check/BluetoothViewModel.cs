/*
 * Checks Bluetooth LE through Shiny by requesting access and turning the first AccessState
 * delivered to this observer into a test outcome. The subscription is disposed after that state,
 * on error, or when the page is left.
 */
using System;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Shiny;
using Shiny.BluetoothLE;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    /// <summary>
    /// BluetoothViewModel
    /// </summary>
    public class BluetoothViewModel : TestViewModelBase<BluetoothDto>, IObserver<AccessState>
    {
        /// <summary>
        /// Resolved in Do rather than the constructor, so it is only looked up once the test runs.
        /// </summary>
        private IBleManager _bleManager;
        private IDisposable _disposeBleManager;

        public BluetoothViewModel(INavigationService navigationService,
                                        IDialogService dialogService,
                                        IAlertService alertService,
                                        IPermissionService permissionService)
                                        : base(navigationService, dialogService, alertService, permissionService, 10, 11)
        {
        }

        public override void Do()
        {
            _bleManager = ShinyHost.Resolve<IBleManager>();

            _disposeBleManager = _bleManager.RequestAccess().Subscribe(this);
        }
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            _disposeBleManager?.Dispose();

            base.OnNavigatedFrom(parameters);
        }
        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            ExceptionOccured();
            _disposeBleManager?.Dispose();
        }

        public void OnNext(AccessState value)
        {
            // Available is the only success; NotSetup, Disabled and Restricted are grouped as a
            // feature that is off or limited, and any state not named here falls through to
            // ExceptionOccured.
            if (value == AccessState.Available)
            {
                Success(LocalizeService.Localize(AppResources.YourBluetoothSeemsToBeWorking), null);
            }
            else if (value == AccessState.NotSupported)
            {
                NotSupported();
            }
            else if (value == AccessState.NotSetup || value == AccessState.Disabled || value == AccessState.Restricted)
            {
                FeatureNotEnabled();
            }
            else if (value == AccessState.Denied)
            {
                Denied();
            }
            else
            {
                ExceptionOccured();
            }
            // No scan is started here, but any scan in progress on the shared manager is stopped
            // so none continues after the test has ended.
            if (_bleManager.IsScanning)
            {
                _bleManager.StopScan();
            }
            _disposeBleManager?.Dispose();
        }
    }
}
