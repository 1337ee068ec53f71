/*
 * Page code-behind whose XAML markup is compiled at build time.
 */
using ZalriVo.DeviceCheck.ViewModels.Entry;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NFC : ContentPageBase
    {
        /// <summary>
        /// Builds the page's controls from its XAML markup.
        /// </summary>
        public NFC() => InitializeComponent();
    }
}
