namespace ZalriVo.DeviceCheck.Services
{
    /// <summary>
    /// Setting ids, the keys of the stored settings. LanguageService stores the language under 2.
    /// </summary>
    public enum SettingValues
    {
        Theme = 1,
        Language = 2
    }

    public enum Themes
    {
        Light = 1,
        Dark = 2
    }

    public enum Languages
    {
        English = 1,
        Turkish = 2
    }

    public enum Currencies
    {
        Dollar = 1,
        Euro = 2,
        TurkishLira = 3
    }
}
