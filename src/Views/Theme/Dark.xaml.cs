/*
 * Backs a XAML resource dictionary that is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dark : Xamarin.Forms.ResourceDictionary
    {
        /// <summary>
        /// Fills this dictionary with the resources declared in its XAML.
        /// </summary>
        public Dark() => InitializeComponent();
    }
}
