/*
 * Code-behind for a compiled XAML page that derives from ContentPageBase.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Vibrate : ContentPageBase
    {
        public Vibrate()
        {
            // Builds the controls declared in XAML, so it must run before they are used.
            InitializeComponent();
        }
    }
}
