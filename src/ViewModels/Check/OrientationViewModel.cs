/*
 * Checks orientation by listening to the shared Xamarin.Essentials orientation sensor and, on each
 * reading, sampling the main display's orientation. Once both portrait and landscape have been
 * seen since the last Do, it stops the sensor, unsubscribes and reports success. Start failures
 * map to not supported, not enabled, denied or a general error. OnNavigatedFrom and the success
 * path both stop the sensor through StopOrientation.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Services.Permissions;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class OrientationViewModel : TestViewModelBase<OrientationDto>
    {
        private bool _isPortrait;
        private bool _isLandScape;

        /// <summary>
        /// SensorSpeed.UI sets how often ReadingChanged fires while the check runs.
        /// </summary>
        SensorSpeed _speed = SensorSpeed.UI;

        public OrientationViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 27, 28)
        {
        }

        /// <summary>
        /// The finalizer only unsubscribes when the page never navigated away; it runs on the
        /// finalizer thread, and leaves the shared sensor to the page that may be using it now.
        /// </summary>
        ~OrientationViewModel()
        {
            OrientationSensor.ReadingChanged -= OrientationSensor_ReadingChanged;
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            StopOrientation();
            base.OnNavigatedFrom(parameters);
        }

        void StopOrientation()
        {
            if (OrientationSensor.IsMonitoring)
            {
                OrientationSensor.Stop();
            }

            OrientationSensor.ReadingChanged -= OrientationSensor_ReadingChanged;
        }

        public override void Do()
        {
            try
            {
                // The sensor is static and shared. Stopping it first lets Start succeed when an
                // earlier run or another page left it monitoring, since Essentials throws when a
                // sensor is started twice.
                if (OrientationSensor.IsMonitoring)
                {
                    OrientationSensor.Stop();
                }

                OrientationSensor.Start(_speed);
                _isPortrait = _isLandScape = false;
                // Removing the handler before adding it keeps exactly one handler attached, so
                // calling Do again does not double the events.
                OrientationSensor.ReadingChanged -= OrientationSensor_ReadingChanged;
                OrientationSensor.ReadingChanged += OrientationSensor_ReadingChanged;
            }
            catch (FeatureNotSupportedException)
            {
                NotSupported();
            }
            catch (FeatureNotEnabledException)
            {
                FeatureNotEnabled();
            }
            catch (PermissionException)
            {
                Denied();
            }
            catch (Exception)
            {
                ExceptionOccured();
            }
        }

        void OrientationSensor_ReadingChanged(object sender, OrientationSensorChangedEventArgs e)
        {
            // The reading in e is ignored; each event only samples the display orientation, and
            // DisplayOrientation.Unknown sets neither flag.
            if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait)
            {
                _isPortrait = true;
            }

            if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
            {
                _isLandScape = true;
            }

            // The flags are reset only when the check starts, so portrait and landscape may be
            // seen in either order, across several readings.
            if (_isPortrait && _isLandScape)
            {
                // Stopping before Success ends further readings, so success is reported once.
                StopOrientation();
                Success(LocalizeService.Localize(AppResources.YourOrientationSeemsToBeWorking));
            }
        }
    }
}
