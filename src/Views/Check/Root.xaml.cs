/*
 * Code-behind for a XAML-compiled page whose constructor only loads its declared layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Root : ContentPageBase
    {
        public Root()
        {
            // Builds the XAML-declared elements; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
