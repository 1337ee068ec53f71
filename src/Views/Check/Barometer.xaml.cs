/*
 * Code-behind for a compiled XAML page deriving from ContentPageBase; its only work is loading the
 * markup.
 */
using ZalriVo.DeviceCheck.Converters;
using ZalriVo.DeviceCheck.Services;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Barometer : ContentPageBase
    {
        public Barometer()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
