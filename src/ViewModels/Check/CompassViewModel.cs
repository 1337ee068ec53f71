/*
 * Checks the compass through Xamarin.Essentials: once a body-sensors permission obtained from
 * DependencyService is granted, Do restarts the shared compass at UI speed and subscribes to its
 * readings. Each reading puts the magnetic-north heading on the model, and after enough readings
 * the compass is stopped and success reported. Leaving the page stops the sensor and removes the
 * handler, and the finalizer removes the handler as well.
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
    /// CompassViewModel
    /// </summary>
    public class CompassViewModel : TestViewModelBase<CompassDto>
    {
        /// <summary>
        /// Counts every reading received since construction; it is never reset.
        /// </summary>
        private int _readingCount;
        private SensorSpeed _speed = SensorSpeed.UI;

        public CompassViewModel(INavigationService navigationService,
                                IDialogService dialogService,
                                IAlertService alertService,
                                IPermissionService permissionService)
                                : base(navigationService, dialogService, alertService, permissionService, 21, 22)
        {
            _readingCount = 0;
        }

        ~CompassViewModel()
        {
            Compass.ReadingChanged -= Compass_ReadingChanged;
        }

        public override async void Do()
        {
            // The custom permission object is cast to BasePlatformPermission so the shared
            // permission service can check and request it.
            await PermissionService.CheckAndRequestCustomPermission(DependencyService.Get<Services.Permissions.IBodySensorsPermission>() as Permissions.BasePlatformPermission, () =>
            {
                try
                {
                    // Starting a compass that is already monitoring throws, so a running one is
                    // stopped first.
                    if (Compass.IsMonitoring)
                    {
                        Compass.Stop();
                    }
                    Compass.Start(_speed);
                    Compass.ReadingChanged += Compass_ReadingChanged;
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

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            if (Compass.IsMonitoring)
            {
                Compass.Stop();
            }
            Compass.ReadingChanged -= Compass_ReadingChanged;

            base.OnNavigatedFrom(parameters);
        }

        private void Compass_ReadingChanged(object sender, CompassChangedEventArgs e)
        {
            CompassData data = e.Reading;
            Model.North = data.HeadingMagneticNorth;
            _readingCount++;
            // More than 100 means success arrives on the 101st reading, whatever the heading
            // values are.
            if (_readingCount > 100)
            {
                if (Compass.IsMonitoring)
                {
                    Compass.Stop();
                }
                Success(LocalizeService.Localize(AppResources.YourCompassSeemsToBeWorking), null);
            }
        }
    }
}
