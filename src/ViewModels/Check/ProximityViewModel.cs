/*
 * Checks the proximity sensor through Shiny. Do resolves the sensor and, if it is available,
 * subscribes this view model to its readings; otherwise it reports not supported. Only a true
 * reading reports success and ends the subscription. False readings are ignored and listening
 * continues. Errors report an exception and dispose the subscription, as does leaving the page.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Shiny;
using Shiny.Sensors;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Services.Permissions;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class ProximityViewModel : TestViewModelBase<ProximityDto>, IObserver<bool>
    {
        private IProximity _proximity;
        private IDisposable _disposeProximity;

        public ProximityViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 18, 19)
        {
        }

        public override void Do()
        {
            _proximity = ShinyHost.Resolve<IProximity>();

            if (_proximity.IsAvailable)
            {
                _disposeProximity = _proximity.WhenReadingTaken().Subscribe(this);
            }
            else
            {
                NotSupported();
            }
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            _disposeProximity?.Dispose();
            base.OnNavigatedFrom(parameters);
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            ExceptionOccured();
            _disposeProximity?.Dispose();
        }

        public void OnNext(bool value)
        {
            // Example: readings false, false, true give one success on the third reading. A stream
            // of only false readings never finishes the check by itself.
            if (value)
            {
                Success(LocalizeService.Localize(AppResources.YourProximitySeemsToBeWorking));
                _disposeProximity?.Dispose();
            }
        }
    }
}
