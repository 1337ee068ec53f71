/*
 * Exposes app settings read from the local Setting store, with defaults when nothing is stored.
 * Language and theme are read from the store on every access rather than cached. Currency and
 * website type are held only as in-memory static values.
 */
using static ZalriVo.DeviceCheck.SqLite.Database;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.Services
{
    public static class SettingService
    {
        /// <summary>
        /// Reads the saved setting on every access and falls back to English when there is no row
        /// or its IValue is null.
        /// </summary>
        public static int LanguageType
        {
            get
            {
                var languageType = (int)Languages.English;
                var setting = Setting.Get((int)SettingValues.Language);
                if (setting != null)
                {
                    languageType = setting.IValue ?? (int)Languages.English;
                }

                return languageType;
            }
        }


        /// <summary>
        /// Turkish gives an empty suffix, and every other language gives "en".
        /// </summary>
        public static string SoundExtensionViaLanguage()
        {
            return LanguageType == (int)Languages.Turkish ? string.Empty : "en";
        }

        public static int ThemeType
        {
            get
            {
                // The default follows the device's requested theme: Dark when the system is dark,
                // Light otherwise. A stored IValue overrides it.
                var theme = AppInfo.RequestedTheme == AppTheme.Dark ? (int)Themes.Dark : (int)Themes.Light;
                var setting = Setting.Get((int)SettingValues.Theme);
                if (setting != null)
                {
                    theme = setting.IValue ?? theme;
                }
                return theme;
            }
        }
        public static int CurrencyType { get; set; }
        public static string CurrencyIcon
        {
            get
            {
                // Any value that matches none of the three cases falls back to the dollar sign.
                switch (CurrencyType)
                {
                    case (int)Currencies.Dollar:
                        return "$";
                    case (int)Currencies.Euro:
                        return "€";
                    case (int)Currencies.TurkishLira:
                        return "₺";
                    default:
                        return "$";
                }
            }
        }

        /// <summary>
        /// A mutable public static field starting at 1, not a property, so changing it raises no
        /// notification.
        /// </summary>
        public static int WebSiteTypeId = 1;
    }
}
