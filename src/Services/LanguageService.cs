using ZalriVo.DeviceCheck.SqLite;
using System.Globalization;
using System.Threading;

namespace ZalriVo.DeviceCheck.Services
{
    public static class LanguageService
    {
        public enum LanguageTypes
        {
            En = 1,
            Tr = 2
        }

        /// <summary>
        /// Tr selects tr-TR and any other value en-US. With no argument, the stored language
        /// setting overrides the thread culture. With an argument, the value is applied and saved.
        /// </summary>
        public static void SetLanguage(int? languageTypeId = null)
        {
            var languageTypeIdDef = Thread.CurrentThread.CurrentCulture.Name == "tr-TR" ? (int)LanguageTypes.Tr : (int)LanguageTypes.En;

            if (languageTypeId == null)
            {
                var setting = Database.Setting.Get((int)SettingValues.Language);

                if (setting is not null)
                {
                    languageTypeIdDef = setting.IValue ?? languageTypeIdDef;
                }
            }

            if (languageTypeId != null)
            {
                languageTypeIdDef = languageTypeId.Value;

                Database.Setting.Save(new SettingDbEntity { SettingTypeId = (int)SettingValues.Language, IValue = languageTypeIdDef });
            }

            var newCulture = new CultureInfo(languageTypeIdDef == (int)LanguageTypes.Tr ? "tr-TR" : "en-US");

            // Both thread cultures and AppResources.Culture are set so formatting and resource
            // lookup switch together.
            Thread.CurrentThread.CurrentCulture = newCulture;
            Thread.CurrentThread.CurrentUICulture = newCulture;
            AppResources.Culture = newCulture;
        }
    }
}
