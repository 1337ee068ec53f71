/*
 * Code-behind for a page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Charger : ContentPageBase
    {
        public Charger()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
