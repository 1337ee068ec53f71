/*
 * Boots the Prism application on the DryIoc container: Prism first calls RegisterTypes, which
 * fills the container with services, dialogs and navigable pages, and then calls OnInitialized,
 * which sets up the UI and opens the first page. Services are registered either as one shared
 * instance or per resolve. Dialogs are keyed by their view type. Pages are keyed by class name, or
 * by a numeric id string for device checks. Navigation elsewhere in the app depends on these keys
 * matching exactly.
 */
using Prism.DryIoc;
using Prism.Ioc;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.ViewModels.Check;
using ZalriVo.DeviceCheck.ViewModels.Entry;
using ZalriVo.DeviceCheck.ViewModels.General;
using ZalriVo.DeviceCheck.ViewModels.Main;

namespace ZalriVo.DeviceCheck.Views
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// The platform initializer is passed to PrismApplication so each platform project can add
        /// its own registrations to the same container.
        /// </summary>
        public App(Prism.IPlatformInitializer initializer) : base(initializer)
        {
        }

        protected override async void OnInitialized()
        {

            // Flags are set first so the experimental MediaElement is enabled before any XAML or
            // page that uses it is loaded.
            Device.SetFlags(new[] { "MediaElement_Experimental" });


            InitializeComponent();

            // The stored theme applies before the first page is built.
            ThemeService.SetTheme();

            // The leading slash makes this an absolute navigation that replaces the whole stack,
            // so Welcome becomes the root inside a NavigationPage. Both segments resolve through
            // the names registered in RegisterTypes.
            await NavigationService.NavigateAsync("/NavigationPage/Welcome");
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // The stored language is set here, outside the async OnInitialized, so that it lasts
            // on the UI thread for the whole session.
            LanguageService.SetLanguage();

            // One instance under both names, because PhoneDto resolves the concrete type.
            var alertService = new AlertService();
            containerRegistry.RegisterInstance<IAlertService>(alertService);
            containerRegistry.RegisterInstance(alertService);
            // Register is transient: each resolve of IPermissionService creates a new
            // PermissionService, unlike the shared alert instance above.
            containerRegistry.Register<IPermissionService, PermissionService>();

            // Dialogs are keyed by the view class name, so opening "Dialog" or "Menu" through the
            // dialog service pairs that view with its view model.
            containerRegistry.RegisterDialog<Shared.Dialog, DialogViewModel>();
            containerRegistry.RegisterDialog<Main.Menu, MenuViewModel>();

            containerRegistry.RegisterForNavigation<NavigationPage>();
            // Without an explicit name the key is the view class name, so "Welcome" in the startup
            // URI lands here.
            containerRegistry.RegisterForNavigation<Entry.Welcome, WelcomeViewModel>();
            containerRegistry.RegisterForNavigation<Entry.Start, StartViewModel>();
            containerRegistry.RegisterForNavigation<Entry.Phone, PhoneViewModel>();
            containerRegistry.RegisterForNavigation<Entry.Code, CodeViewModel>();
            containerRegistry.RegisterForNavigation<Main.Home, HomeViewModel>();
            containerRegistry.RegisterForNavigation<Shared.ZoomPic, ZoomPicViewModel>();

            // Each check is named by its test type id.
            containerRegistry.RegisterForNavigation<Check.Microphone, MicrophoneViewModel>("1");
            // Ids are not contiguous: 4, 5, 7, 8, 16 and 26 have no entry, so navigating with one
            // of those ids finds no page.
            containerRegistry.RegisterForNavigation<Check.Speaker, SpeakerViewModel>("2");
            containerRegistry.RegisterForNavigation<Check.SpeakerEar, SpeakerEarViewModel>("3");
            containerRegistry.RegisterForNavigation<Check.Buttons, ButtonsViewModel>("6");
            containerRegistry.RegisterForNavigation<Check.Wireless, WirelessViewModel>("9");
            containerRegistry.RegisterForNavigation<Check.Bluetooth, BluetoothViewModel>("10");
            containerRegistry.RegisterForNavigation<Check.Gps, GpsViewModel>("11");
            containerRegistry.RegisterForNavigation<Check.Vibrate, VibrateViewModel>("12");
            containerRegistry.RegisterForNavigation<Check.Battery, BatteryViewModel>("13");
            containerRegistry.RegisterForNavigation<Check.Gyroscope, GyroscopeViewModel>("14");
            containerRegistry.RegisterForNavigation<Check.CameraFront, CameraFrontViewModel>("15");
            containerRegistry.RegisterForNavigation<Check.Accelerometer, AccelerometerViewModel>("17");
            containerRegistry.RegisterForNavigation<Check.Proximity, ProximityViewModel>("18");
            containerRegistry.RegisterForNavigation<Check.FlashLight, FlashLightViewModel>("19");
            containerRegistry.RegisterForNavigation<Check.Charger, ChargerViewModel>("20");
            containerRegistry.RegisterForNavigation<Check.Compass, CompassViewModel>("21");
            containerRegistry.RegisterForNavigation<Check.Touch, TouchViewModel>("22");
            containerRegistry.RegisterForNavigation<Check.Barometer, BarometerViewModel>("23");
            containerRegistry.RegisterForNavigation<Check.Shake, ShakeViewModel>("24");
            containerRegistry.RegisterForNavigation<Check.Haptic, HapticViewModel>("25");
            containerRegistry.RegisterForNavigation<Check.Orientation, OrientationViewModel>("27");
            containerRegistry.RegisterForNavigation<Check.Magnetometer, MagnetometerViewModel>("28");
            containerRegistry.RegisterForNavigation<Check.Root, RootViewModel>("29");
            containerRegistry.RegisterForNavigation<Check.Biometric, BiometricViewModel>("30");
            containerRegistry.RegisterForNavigation<Check.Temperature, TemperatureViewModel>("31");
            containerRegistry.RegisterForNavigation<Check.NFC, NFCViewModel>("32");
            containerRegistry.RegisterForNavigation<Check.Humidity, HumidityViewModel>("33");
            // The keys are decimal text, so a caller must pass a check's id as a string such as
            // "34" to reach Ambient.
            containerRegistry.RegisterForNavigation<Check.Ambient, AmbientViewModel>("34");
        }
    }
}
