/*
 * Checks the gyroscope by counting readings that show movement: once the body-sensors permission
 * is granted, Do restarts the shared sensor at UI speed, resets the count and attaches the handler
 * once. Each reading is shown on the model and compared with the one before it, and when enough
 * have changed the sensor is stopped, the handler detached and success reported. StopGyroscope
 * does the same cleanup when the page is left.
 */
using System;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    /// <summary>
    /// GyroscopeViewModel
    /// </summary>
    public class GyroscopeViewModel : TestViewModelBase<GyroscopeDto>
    {
        private int _readingCount;
        private SensorSpeed _speed = SensorSpeed.UI;
        /// <summary>
        /// Last reading seen, kept apart from Model so the comparison uses the previous values
        /// rather than the ones just written.
        /// </summary>
        private GyroscopeDto _previosData;

        public GyroscopeViewModel(INavigationService navigationService,
                                        IDialogService dialogService,
                                        IAlertService alertService,
                                        IPermissionService permissionService)
                                        : base(navigationService, dialogService, alertService, permissionService, 14, 17)
        {
            _readingCount = 0;
            _previosData = new GyroscopeDto();
        }
        /// <summary>
        /// Unsubscribes when the object is collected, in case OnNavigatedFrom never ran. The shared
        /// sensor is left running, because a newer page may be using it.
        /// </summary>
        ~GyroscopeViewModel()
        {
            Gyroscope.ReadingChanged -= Gyroscope_ReadingChanged;
        }
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            StopGyroscope();

            base.OnNavigatedFrom(parameters);
        }

        private void StopGyroscope()
        {
            if (Gyroscope.IsMonitoring)
            {
                Gyroscope.Stop();
            }
            Gyroscope.ReadingChanged -= Gyroscope_ReadingChanged;
        }

        public override async void Do()
        {
            await PermissionService.CheckAndRequestCustomPermission(DependencyService.Get<Services.Permissions.IBodySensorsPermission>() as Permissions.BasePlatformPermission, () =>
            {
                try
                {
                    if (Gyroscope.IsMonitoring)
                    {
                        Gyroscope.Stop();
                    }
                    Gyroscope.Start(_speed);
                    _readingCount = 0;
                    // Removing before adding keeps a single subscription when Do runs more than
                    // once, so each reading is counted only once.
                    Gyroscope.ReadingChanged -= Gyroscope_ReadingChanged;
                    Gyroscope.ReadingChanged += Gyroscope_ReadingChanged;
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
            }, () => { Denied(); });
        }
        private void Gyroscope_ReadingChanged(object sender, GyroscopeChangedEventArgs e)
        {
            GyroscopeData data = e.Reading;
            Model.X = data.AngularVelocity.X;
            Model.Y = data.AngularVelocity.Y;
            Model.Z = data.AngularVelocity.Z;

            // A reading counts as movement when any axis of the angular velocity (radians per
            // second) differs from the previous one by more than 0.1: X going from 0.05 to 0.2, a
            // difference of 0.15, counts, while changes of 0.08 on every axis do not.
            if ((Math.Abs(_previosData.X - data.AngularVelocity.X) > 0.1) ||
                (Math.Abs(_previosData.Y - data.AngularVelocity.Y) > 0.1) ||
                (Math.Abs(_previosData.Z - data.AngularVelocity.Z) > 0.1))
            {
                _readingCount++;
            }
            _previosData = new GyroscopeDto
            {
                X = e.Reading.AngularVelocity.X,
                Y = e.Reading.AngularVelocity.Y,
                Z = e.Reading.AngularVelocity.Z
            };

            // More than 30 moving readings, so the 31st triggers success; StopGyroscope detaches
            // the handler first, so no later reading reports success again.
            if (_readingCount > 30)
            {
                StopGyroscope();
                Success(LocalizeService.Localize(AppResources.YourGyroscopeSeemsToBeWorking), null);
            }
        }
    }
}
