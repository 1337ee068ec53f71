/*
 * Checks the magnetometer by resolving it from the Shiny host and subscribing this view model to
 * its readings when the sensor is available. Otherwise it reports not supported. The first reading
 * reports success and disposes the subscription. An error reports an exception and disposes it
 * too. Leaving the page disposes it as well, so no late result reaches a page that is gone.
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
    public class MagnetometerViewModel : TestViewModelBase<MagnetometerDto>, IObserver<MotionReading>
    {
        private IDisposable _disposeMagnetometer;
        private IMagnetometer _magnetometer;

        public MagnetometerViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 28, 29)
        {
        }

        public override void Do()
        {
            _magnetometer = ShinyHost.Resolve<IMagnetometer>();

            if (_magnetometer.IsAvailable)
            {
                _disposeMagnetometer = _magnetometer.WhenReadingTaken().Subscribe(this);
            }
            else
            {
                NotSupported();
            }
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            _disposeMagnetometer?.Dispose();
            base.OnNavigatedFrom(parameters);
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            ExceptionOccured();
            _disposeMagnetometer?.Dispose();
        }

        public void OnNext(MotionReading value)
        {
            Success(LocalizeService.Localize(AppResources.YourMagnetometerSeemsToBeWorking));
            // Disposing after the first reading stops further readings, so Success is reported
            // once per Do. Any reading counts: the MotionReading values are not examined.
            _disposeMagnetometer?.Dispose();
        }
    }
}
