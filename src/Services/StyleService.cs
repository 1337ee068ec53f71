/*
 * Computes layout margins from the device's safe-area insets and status bar height, and reports
 * the screen size in device-independent units. One shared instance, Current, holds the values.
 * Setting SafeAreaInset recalculates the derived margins using the StatusBarHeight in place at
 * that moment, so StatusBarHeight has to be set first. ScreenWidth and ScreenHeight refresh their
 * backing fields on the main thread each time they are read.
 */
using ZalriVo.DeviceCheck.Model;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Services
{
    public class StyleService : NotifyBase
    {
        public static StyleService Current = new StyleService();
        private Thickness _safeAreaInset;
        public Thickness SafeAreaInset
        {
            get => _safeAreaInset;
            set
            {
                SetProperty(ref _safeAreaInset, value);
                // The derived margins are refreshed only here, so changing StatusBarHeight later
                // leaves them stale until SafeAreaInset is set again. For example, insets (0, 44,
                // 0, 34) with StatusBarHeight 44 give NavBarMargin (20, 54, 20, 10),
                // ViewMarginFullScreen (20, 64, 20, 54), ViewMarginUnderNavBar (20, 20, 20, 54)
                // and WholeAreaUnderNavBar (0, 94, 0, 34).
                NavBarMargin = new Thickness(_safeAreaInset.Left + 20, StatusBarHeight + 10, _safeAreaInset.Right + 20, 10);
                ViewMarginFullScreen = new Thickness(_safeAreaInset.Left + 20, _safeAreaInset.Top + 20,
                    _safeAreaInset.Right + 20, _safeAreaInset.Bottom + 20);
                ViewMarginUnderNavBar = new Thickness(_safeAreaInset.Left + 20, 20,
                    _safeAreaInset.Right + 20, _safeAreaInset.Bottom + 20);
                // The 50 added to the status bar height is the same nav bar allowance that
                // WholeAreaUnderNavBarHeight subtracts.
                WholeAreaUnderNavBar = new Thickness(_safeAreaInset.Left, StatusBarHeight + 50,
                    _safeAreaInset.Right, _safeAreaInset.Bottom);

            }
        }
        private Thickness _navBarMargin = new Thickness();
        public Thickness NavBarMargin
        {
            get => _navBarMargin;
            set => SetProperty(ref _navBarMargin, value);
        }
        private Thickness _wholeAreaUnderNavBar = new Thickness();
        public Thickness WholeAreaUnderNavBar
        {
            get => _wholeAreaUnderNavBar;
            set => SetProperty(ref _wholeAreaUnderNavBar, value);
        }
        /// <summary>
        /// The SafeAreaInset setter does not recalculate this margin; it changes only when set
        /// directly.
        /// </summary>
        private Thickness _navBarMarginWithStatusBar = new Thickness();
        public Thickness NavBarMarginWithStatusBar
        {
            get => _navBarMarginWithStatusBar;
            set => SetProperty(ref _navBarMarginWithStatusBar, value);
        }
        private Thickness _viewMarginFullScreen = new Thickness();
        public Thickness ViewMarginFullScreen
        {
            get => _viewMarginFullScreen;
            set => SetProperty(ref _viewMarginFullScreen, value);
        }

        private Thickness _viewMarginUnderNavBar = new Thickness();
        public Thickness ViewMarginUnderNavBar
        {
            get => _viewMarginUnderNavBar;
            set => SetProperty(ref _viewMarginUnderNavBar, value);
        }

        private double _screenWidth;
        public double ScreenWidth
        {
            get
            {
                // When read from the main thread, the update runs at once. From any other thread
                // it is queued, so the read returns the earlier value, which is 0 before any
                // update.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
                    var orientation = mainDisplayInfo.Orientation;
                    // The width is taken along the portrait axis: the display width in portrait or
                    // unknown orientation, otherwise its height. Dividing by Density gives
                    // device-independent units; for example, 1080 pixels at density 2.75 gives
                    // about 392.7.
                    switch (orientation)
                    {
                        case DisplayOrientation.Portrait:
                        case DisplayOrientation.Unknown:
                            SetProperty(ref _screenWidth, mainDisplayInfo.Width / mainDisplayInfo.Density);
                            break;
                        default:
                            SetProperty(ref _screenWidth, mainDisplayInfo.Height / mainDisplayInfo.Density);
                            break;
                    }
                });

                return _screenWidth;
            }
        }

        private double _screenHeight;
        public double ScreenHeight
        {
            get
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
                    var orientation = mainDisplayInfo.Orientation;
                    // Mirrors ScreenWidth: the display height in portrait or unknown orientation,
                    // and the display width otherwise.
                    switch (orientation)
                    {
                        case DisplayOrientation.Portrait:
                        case DisplayOrientation.Unknown:
                            SetProperty(ref _screenHeight, mainDisplayInfo.Height / mainDisplayInfo.Density);
                            break;
                        default:
                            SetProperty(ref _screenHeight, mainDisplayInfo.Width / mainDisplayInfo.Density);
                            break;
                    }
                });
                return _screenHeight;
            }
        }

        private double _statusBarHeight;
        public double StatusBarHeight
        {
            get => _statusBarHeight;
            set => SetProperty(ref _statusBarHeight, value);
        }

        /// <summary>
        /// Screen height minus the status bar and the 50-unit nav bar; for example, 800 - 24 - 50 =
        /// 726. Reading ScreenHeight here also triggers its refresh.
        /// </summary>
        public double WholeAreaUnderNavBarHeight => ScreenHeight - _statusBarHeight - 50;

        /// <summary>
        /// Equal to ScreenWidth, so reading this also triggers the main-thread refresh.
        /// </summary>
        public double WholeAreaUnderNavBarWidth => ScreenWidth;


    }
}
