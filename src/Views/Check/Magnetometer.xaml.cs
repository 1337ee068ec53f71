/*
 * Code-behind for a page whose XAML is compiled at build time; it only loads that markup.
 */
using ZalriVo.DeviceCheck.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Magnetometer : ContentPageBase
    {
        public Magnetometer()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
