/*
 * Checks the temperature sensor by resolving it from the Shiny host and subscribing this view
 * model to its readings. The first reading reports success and ends the subscription, whatever
 * temperature it carries. An error reports an exception and ends the subscription. Navigating away
 * disposes it as well, so no result arrives after the page is left.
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
    public class TemperatureViewModel : TestViewModelBase<TemperatureDto>, IObserver<double>
    {
        private ITemperature _temperature;
        private IDisposable _disposeTemperature;

        public TemperatureViewModel(INavigationService navigationService,
            IDialogService dialogService, 
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 31, 32)
        {
        }

        public override void Do()
        {
            _temperature = ShinyHost.Resolve<ITemperature>();

            // IsAvailable is checked before subscribing. A device without the sensor reports not
            // supported and leaves _disposeTemperature null, and the null-conditional disposals
            // then skip it.
            if (_temperature.IsAvailable)
            {
                _disposeTemperature = _temperature.WhenReadingTaken().Subscribe(this);
            }
            else
            {
                NotSupported();
            }
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            _disposeTemperature?.Dispose();
            base.OnNavigatedFrom(parameters);
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            ExceptionOccured();
            _disposeTemperature?.Dispose();
        }

        public void OnNext(double value)
        {
            Success(LocalizeService.Localize(AppResources.YourTemperatureSeemsToBeWorking));
            _disposeTemperature?.Dispose();
        }
    }
}
