/*
 * Checks shake detection by asking for a body-sensor permission and, once it is granted, starting
 * the shared Xamarin.Essentials accelerometer and waiting for its ShakeDetected event. The first
 * shake stops the accelerometer, unsubscribes and reports success. A refused permission reports
 * denied. Start failures map to not supported, not enabled, denied or a general error. Leaving the
 * page stops the sensor.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services.Permissions;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class ShakeViewModel : TestViewModelBase<ShakeDto>
    {
        /// <summary>
        /// SensorSpeed.Game sets the accelerometer's sample rate for the shake check.
        /// </summary>
        SensorSpeed _speed = SensorSpeed.Game;

        public ShakeViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 24, 25)
        {
        }

        /// <summary>
        /// The finalizer unsubscribes only when OnNavigatedFrom never ran; the shared accelerometer
        /// is left to the page that may be using it now.
        /// </summary>
        ~ShakeViewModel()
        {
            Accelerometer.ShakeDetected -= Accelerometer_ShakeDetected;
        }

        public override async void Do()
        {
            // The first callback runs when the permission is granted and the second when it is
            // not. The permission object comes from the platform's DependencyService registration.
            await PermissionService
               .CheckAndRequestCustomPermission(Xamarin.Forms.DependencyService.Get<IBodySensorsPermission>() as Xamarin.Essentials.Permissions.BasePlatformPermission,
                () =>
                {
                    try
                    {
                        // Stopping a running accelerometer first lets Start succeed, since the
                        // static sensor throws when it is started twice.
                        if (Accelerometer.IsMonitoring)
                        {
                            Accelerometer.Stop();
                        }

                        Accelerometer.Start(_speed);
                        Accelerometer.ShakeDetected += Accelerometer_ShakeDetected;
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
                },
                () =>
                {
                    Denied();
                },
                true);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            StopAccelerometer();
            base.OnNavigatedFrom(parameters);
        }

        void Accelerometer_ShakeDetected(object sender, EventArgs e)
        {
            // Unsubscribing before Success keeps further shakes from reporting again.
            StopAccelerometer();
            Success(LocalizeService.Localize(AppResources.ShakeDetectionSeemsToBeWorking));
        }

        void StopAccelerometer()
        {
            if (Accelerometer.IsMonitoring)
            {
                Accelerometer.Stop();
            }

            // Removing a handler that was never added has no effect, so leaving the page before
            // the permission is granted still goes through cleanly.
            Accelerometer.ShakeDetected -= Accelerometer_ShakeDetected;
        }
    }
}
