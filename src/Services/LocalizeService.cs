/*
 * Looks up display text in AppResources by key. Code uses the Localize extension and XAML uses
 * LocalizeExtension, both under the culture that LanguageService sets.
 */
using System;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Services
{
    public static class LocalizeService
    {
        public static string Localize(this string text, params object[] args)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return text;
            }

            var translated = AppResources.ResourceManager.GetString(text);
            // A key with no resource entry comes back unchanged and unformatted, so
            // Localize("Hello", 1) returns "Hello". A found entry is filled from args with
            // string.Format.
            return string.IsNullOrWhiteSpace(translated) ? text : string.Format(translated, args);
        }
    }

    [ContentProperty(nameof(Text))]
    public class LocalizeExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public bool ToUpper { get; set; } = false;
        public bool ToLower { get; set; } = false;

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return "";
            }

            string result = Text.Localize();

            // ToUpper wins when both flags are set, and casing follows the current thread culture.
            if (ToUpper)
            {
                result = result.ToUpper(Thread.CurrentThread.CurrentCulture);
            }
            else if (ToLower)
            {
                result = result.ToLower(Thread.CurrentThread.CurrentCulture);
            }

            return result;
        }
    }
}
