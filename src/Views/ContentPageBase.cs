/*
 * Base page that hides its navigation bar, tints a root NavigationPage, and on every appearance
 * stores the platform's safe-area insets in the shared StyleService.Current.
 */
using ZalriVo.DeviceCheck.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using ios = Xamarin.Forms.PlatformConfiguration.iOS;
using iOSPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace ZalriVo.DeviceCheck.Views
{
    public class ContentPageBase : ContentPage
    {
        public ContentPageBase()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            // Only applies when the app's root page is a NavigationPage; the BackgroundColor
            // resource must exist and hold a Color.
            if (Application.Current.MainPage is NavigationPage topNavPage)
                topNavPage.BackgroundColor = ((Color) Application.Current.Resources["BackgroundColor"]);
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();

            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    StyleService.Current.SafeAreaInset = iOSPage.SafeAreaInsets(On<ios>());
                    break;
                case Device.Android:
                    // Android insets come from an IStatusBarService registered with
                    // DependencyService; other platforms leave the stored value unchanged.
                    StyleService.Current.SafeAreaInset = DependencyService.Get<IStatusBarService>().GetInsets();
                    break;
            }
        }
    }
}
