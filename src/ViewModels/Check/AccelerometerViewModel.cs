/*
 * Runs an accelerometer check. Do asks for the body-sensor permission and, once it is granted,
 * starts the sensor and attaches a reading handler. Each reading is copied into Model and compared
 * with the reading before it, and only readings that move an axis by more than 0.1 are counted.
 * When the count passes 30, the sensor stops and Success is called with the localized working
 * message. Leaving the page stops the sensor and detaches the handler; a denied permission and
 * each caught exception lead to a matching base-class outcome.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Resources.Lang;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Services.Permissions;
using System;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class AccelerometerViewModel : TestViewModelBase<AccelerometerDto>
    {
        #region Private Properties

        /// <summary>
        /// Counts the readings that differed noticeably from the previous one. Do resets it to
        /// zero, so a repeated check starts counting over.
        /// </summary>
        private int _readingCount;

        /// <summary>
        /// Sampling rate passed to Accelerometer.Start; nothing here changes it.
        /// </summary>
        private SensorSpeed _speed = SensorSpeed.Normal;
        /// <summary>
        /// The last reading seen, used as the baseline for the 0.1 threshold. It starts as a fresh
        /// AccelerometerDto and Do does not reset it, so a second run compares its first reading
        /// with the last reading of the previous run.
        /// </summary>
        private AccelerometerDto _previousData;
        #endregion
        public AccelerometerViewModel(
           INavigationService navigationService,
           IDialogService dialogService,
           IAlertService alertService,
           IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 17, 18)
        {
            _readingCount = 0;
            _previousData = new AccelerometerDto();
        }

        ~AccelerometerViewModel()
        {
            Xamarin.Essentials.Accelerometer.ReadingChanged -= Accelerometer_ReadingChanged;
        }

        public async override void Do()
        {
            // The first callback runs when the permission is granted and the second when it is
            // denied. The handlers below turn each Essentials failure into its own outcome, and
            // any other exception ends in ExceptionOccured.
            await PermissionService.CheckAndRequestCustomPermission(DependencyService.Get<IBodySensorsPermission>() as Xamarin.Essentials.Permissions.BasePlatformPermission, () =>
            {
                try
                {
                    // Xamarin.Essentials refuses to Start a sensor that is already monitoring, so
                    // a running session is stopped first.
                    if (Xamarin.Essentials.Accelerometer.IsMonitoring)
                        Xamarin.Essentials.Accelerometer.Stop();
                    Xamarin.Essentials.Accelerometer.Start(_speed);
                    // Subscribing after Start means a Start that fails does not leave a handler
                    // attached. A second run counts afresh, with a single handler.
                    _readingCount = 0;
                    Xamarin.Essentials.Accelerometer.ReadingChanged -= Accelerometer_ReadingChanged;
                    Xamarin.Essentials.Accelerometer.ReadingChanged += Accelerometer_ReadingChanged;
                }
                catch (FeatureNotSupportedException)
                {
                    this.NotSupported();
                }
                catch (FeatureNotEnabledException)
                {
                    this.FeatureNotEnabled();
                }
                catch (PermissionException)
                {
                    this.Denied();
                }
                catch (Exception)
                {
                    this.ExceptionOccured();
                }
            }, () =>
            {
                Denied();
            }, true);
        }
        /// <summary>
        /// Stopping and unsubscribing here keeps readings from counting or updating Model once the
        /// page is left.
        /// </summary>
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            if (Xamarin.Essentials.Accelerometer.IsMonitoring)
                Xamarin.Essentials.Accelerometer.Stop();
            Xamarin.Essentials.Accelerometer.ReadingChanged -= Accelerometer_ReadingChanged;
            base.OnNavigatedFrom(parameters);
        }

        void Accelerometer_ReadingChanged(object sender, AccelerometerChangedEventArgs e)
        {
            AccelerometerData data = e.Reading;
            Model.X = data.Acceleration.X;
            Model.Y = data.Acceleration.Y;
            Model.Z = data.Acceleration.Z;
            // Example: a previous reading of (0, 0, 9.8) and a new one of (0.05, 0.2, 9.8) give a
            // Y change of 0.2, so the reading counts. A change of exactly 0.1 on every axis does
            // not count.
            if (Math.Abs(_previousData.X - data.Acceleration.X) > 0.1 || Math.Abs(_previousData.Y - data.Acceleration.Y) > 0.1 || Math.Abs(_previousData.Z - data.Acceleration.Z) > 0.1)
                ++_readingCount;
            _previousData = new AccelerometerDto { X = e.Reading.Acceleration.X, Y = e.Reading.Acceleration.Y, Z = e.Reading.Acceleration.Z };
            // The 31st counted reading is the first to pass this test. The sensor is stopped
            // before Success is reported.
            if (_readingCount > 30)
            {
                if (Xamarin.Essentials.Accelerometer.IsMonitoring)
                    Xamarin.Essentials.Accelerometer.Stop();
                Success(LocalizeService.Localize(AppResources.YourAccelerometerSeemsToBeWorking), null);
            }

        }

    }
}
