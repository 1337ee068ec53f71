/*
 * Checks the humidity sensor by resolving it from the Shiny host when Do runs and subscribing this
 * view model as the observer of its readings. The first reading reports success and ends the
 * subscription, whatever its value. An error reports an exception and also ends it. Leaving the
 * page disposes the subscription, so no result arrives after navigation.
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
    public class HumidityViewModel : TestViewModelBase<HumidityDto>, IObserver<double>
    {
        private IDisposable _disposeHumidity;
        private IHumidity _humidity;

        public HumidityViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 33, 34)
        {
        }

        public override void Do()
        {
            _humidity = ShinyHost.Resolve<IHumidity>();

            if (_humidity.IsAvailable)
            {
                // Subscribe returns the handle kept in _disposeHumidity. OnNext, OnError and
                // OnNavigatedFrom all dispose through it, and each uses a null-conditional call
                // because the handle stays null when the sensor is unavailable.
                _disposeHumidity = _humidity.WhenReadingTaken().Subscribe(this);
            }
            else
            {
                NotSupported();
            }
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            _disposeHumidity?.Dispose();
            base.OnNavigatedFrom(parameters);
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            ExceptionOccured();
            _disposeHumidity?.Dispose();
        }

        public void OnNext(double value)
        {
            Success(LocalizeService.Localize(AppResources.YourHumiditySeemsToBeWorking));
            _disposeHumidity?.Dispose();
        }
    }
}
