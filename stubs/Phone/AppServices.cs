// The app's platform-side services, as a platform head provides them through DependencyService,
// backed by the stand-in phone's hardware values.
using System.IO;
using Hardware;
using Prism;
using Prism.Ioc;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Services.Permissions;

namespace StandIn
{
    /// <summary>
    /// Registers the platform's services before the app registers its own.
    /// </summary>
    sealed class Initializer : IPlatformInitializer
    {
        readonly string _dataFolder;

        public Initializer(string dataFolder) => _dataFolder = dataFolder;

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            DependencyService.RegisterSingleton<IStatusBarService>(new StatusBarService());
            DependencyService.RegisterSingleton<IDeviceService>(new DeviceService());
            DependencyService.RegisterSingleton<ISoundService>(new SoundService());
            DependencyService.RegisterSingleton<IImageService>(new ImageService());
            DependencyService.RegisterSingleton<IScreenService>(new ScreenService());
            DependencyService.RegisterSingleton<IDatabaseSettingService>(new DatabaseSettingService(_dataFolder));
            DependencyService.RegisterSingleton<IBodySensorsPermission>(new BodySensorsPermission());
            DependencyService.RegisterSingleton<IReadPhoneStatePermisson>(new ReadPhoneStatePermisson());
        }
    }

    sealed class StatusBarService : IStatusBarService
    {
        public void Hide(Color textColor)
        {
        }

        public void Show(Color backgroundColor, Color textColor)
        {
        }

        public Thickness GetInsets() => new Thickness(0);

        public double Height() => 24;
    }

    sealed class DeviceService : IDeviceService
    {
        public string GetPhoneNumber() => Values.Get("phone");

        public string GetAreaCode() => Values.Get("areaCode");

        public string GetCountryCode() => Values.Get("country");

        /// <summary>
        /// Like a phone since Android 10, the stand-in gives apps no IMEI.
        /// </summary>
        public string GetIMEI() => null;

        public void SetCurrentActivity()
        {
        }
    }

    /// <summary>
    /// Reports the sound it plays; every sound lasts half a second.
    /// </summary>
    sealed class SoundService : ISoundService
    {
        public double PlayUsingEarSpeaker(string name)
        {
            Values.Report("Ear speaker plays " + name);
            return 500;
        }

        public double PlayUsingSpeaker(string name)
        {
            Values.Report("Speaker plays " + name);
            return 500;
        }

        public bool IsPlaying() => false;
    }

    /// <summary>
    /// The stand-in camera's pictures have no pixels to scale, so they stay as they are.
    /// </summary>
    sealed class ImageService : IImageService
    {
        public byte[] ResizeImage(byte[] imageData, float width, float height) => imageData;
    }

    sealed class ScreenService : IScreenService
    {
        public Rect GetScreenCoordinates(View view) => Screen.PixelBounds(view);
    }

    sealed class DatabaseSettingService : IDatabaseSettingService
    {
        readonly string _folder;

        public DatabaseSettingService(string folder) => _folder = folder;

        public string GetDbPath() => Path.Combine(_folder, "devicecheck.db3");
    }

    sealed class BodySensorsPermission : Permissions.BasePlatformPermission, IBodySensorsPermission
    {
        protected override string Name => "bodySensors";
    }

    sealed class ReadPhoneStatePermisson : Permissions.BasePlatformPermission, IReadPhoneStatePermisson
    {
        protected override string Name => "phoneState";
    }
}
