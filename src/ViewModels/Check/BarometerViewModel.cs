/*
 * Checks the barometer through Shiny: Do resolves the sensor and, when it reports itself
 * available, subscribes this object to its readings, otherwise the test ends as not supported. The
 * first reading reports success and disposes the subscription, an error reports an exception and
 * disposes it, and leaving the page disposes it too.
 */
using System;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Shiny;
using Shiny.Sensors;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    /// <summary>
    /// BarometerViewModel
    /// </summary>
    public class BarometerViewModel : TestViewModelBase<BarometerDto>, IObserver<double>
    {
        private IBarometer _barometer;
        /// <summary>
        /// Held so OnNext, OnError and OnNavigatedFrom can end the reading stream; it stays null
        /// when the sensor was unavailable, which is why every disposal uses the null-conditional.
        /// </summary>
        private IDisposable _disposeBarometer;

        public BarometerViewModel(INavigationService navigationService,
                                        IDialogService dialogService,
                                        IAlertService alertService,
                                        IPermissionService permissionService)
                                        : base(navigationService, dialogService, alertService, permissionService, 23, 24)
        {
        }

        public override void Do()
        {
            _barometer = ShinyHost.Resolve<IBarometer>();

            if (_barometer.IsAvailable)
            {
                _disposeBarometer = _barometer.WhenReadingTaken().Subscribe(this);
            }
            else
            {
                NotSupported();
            }
        }
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            _disposeBarometer?.Dispose();

            base.OnNavigatedFrom(parameters);
        }
        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            ExceptionOccured();
            _disposeBarometer?.Dispose();
        }

        public void OnNext(double value)
        {
            Success(LocalizeService.Localize(AppResources.YourBarometerSeemsToBeWorking), null);
            // Any reading at all counts as working, so the stream is closed once success has been
            // reported.
            _disposeBarometer?.Dispose();
        }
    }
}
