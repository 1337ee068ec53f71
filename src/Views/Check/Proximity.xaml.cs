/*
 * Code-behind for a compiled XAML page whose constructor only loads its markup.
 */
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Proximity : ContentPageBase {
        public Proximity() {
            // Builds the elements declared in XAML.
            InitializeComponent();
        }
    }
}
