/*
 * Code-behind for a XAML-compiled page whose constructor only builds the markup-defined controls.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Haptic : ContentPageBase
    {
        public Haptic()
        {
            InitializeComponent();
        }
    }
}
