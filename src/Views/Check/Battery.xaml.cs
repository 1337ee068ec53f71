/*
 * Code-behind for a XAML page derived from ContentPageBase; it only loads its markup.
 */
using ZalriVo.DeviceCheck.Views.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Battery : ContentPageBase
    {
        public Battery()
        {
            // Builds the controls declared in the compiled XAML; without this call the page has no
            // content.
            this.InitializeComponent();
        }
    }
}
