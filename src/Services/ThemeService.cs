/*
 * Applies the light or dark theme by copying every entry of a theme ResourceDictionary into the
 * application's resources. With no argument, it uses the stored theme setting and falls back to
 * the device theme. An explicit theme is first saved as the setting and then applied.
 */
using ZalriVo.DeviceCheck.SqLite;
using static ZalriVo.DeviceCheck.SqLite.Database;
using ZalriVo.DeviceCheck.Views.Theme;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Services
{
    public static class ThemeService
    {
        public enum ThemeTypes
        {
            Light = 1,
            Dark = 2
        }

        /// <summary>
        /// Sets the theme.
        /// </summary>
        /// <param name="themeType">New theme. 1 for Light; 2 for Dark; null to use the saved or device theme</param>
        public static void SetTheme(int? themeType = null)
        {
            var theme = AppInfo.RequestedTheme == AppTheme.Dark ? (int)Themes.Dark : (int)Themes.Light;
            if (themeType == null)
            {
                var setting = Setting.Get((int)SettingValues.Theme);
                if (setting != null)
                {
                    theme = setting.IValue ?? theme;
                }
            }
            // An explicit value is saved as the Theme setting, so later calls without an argument,
            // and SettingService.ThemeType, read it back.
            if (themeType != null)
            {
                theme = themeType.Value;
                Setting.Save(new SettingDbEntity
                {
                    SettingTypeId = (int)SettingValues.Theme,
                    IValue = themeType
                });
            }
            var appResourceDictionary = Application.Current.Resources;
            ResourceDictionary themeResource;
            // Any value other than Themes.Dark, including an unknown number, loads the Light
            // dictionary.
            switch (theme)
            {
                case (int)Themes.Dark:
                    themeResource = new Dark();
                    break;
                default:
                    themeResource = new Light();
                    break;
            }
            ManuallyCopyThemes(themeResource, appResourceDictionary);
        }

        /// <summary>
        /// Writes key by key into the existing dictionary instead of replacing it. Keys the new
        /// theme shares are overwritten, while keys found only in the current resources stay as
        /// they are.
        /// </summary>
        static void ManuallyCopyThemes(ResourceDictionary fromResource, ResourceDictionary toResource)
        {
            foreach (var key in fromResource.Keys)
            {
                toResource[key] = fromResource[key];
            }
        }

    }
}
