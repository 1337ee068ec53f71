/*
 * Checks the ambient light sensor by waiting for its reading to change. Do resolves the Shiny
 * sensor and, if it is available, subscribes this view model as the observer; otherwise it reports
 * NotSupported. The subscription handle is disposed on success, on error and when the page is
 * left.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Resources.Lang;
using ZalriVo.DeviceCheck.Services;
using Shiny;
using Shiny.Sensors;
using System;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class AmbientViewModel : TestViewModelBase<AmbientDto>, IObserver<double>
    {
        IDisposable _disposeAmbient;
        public AmbientViewModel(
           INavigationService navigationService,
           IDialogService dialogService,
           IAlertService alertService,
           IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 34, null)
        {
        }
        IAmbientLight ambientLight;
        /// <summary>
        /// Baseline reading: the first value received is stored here, and each later value is
        /// compared against it.
        /// </summary>
        double? _next = null;


        public override void Do()
        {

            ambientLight = ShinyHost.Resolve<IAmbientLight>();
            if (ambientLight.IsAvailable)
                _disposeAmbient = ambientLight.WhenReadingTaken().Subscribe(this);
            else NotSupported();
        }
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            _disposeAmbient?.Dispose();
            base.OnNavigatedFrom(parameters);
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            ExceptionOccured();
            _disposeAmbient?.Dispose();
        }

        /// <summary>
        /// Example: readings of 12.0, 12.0 and 15.5 set the baseline at 12.0, ignore the repeat,
        /// and succeed on 15.5.
        /// </summary>
        public void OnNext(double value)
        {
            if (_next == null) _next = value;
            else if (_next != value)
            {
                Success(LocalizeService.Localize(AppResources.YourAmbientSeemsToBeWorking), null);
                _disposeAmbient?.Dispose();
            }


        }
    }
}
