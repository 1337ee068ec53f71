/*
 * Code-behind for a XAML page built on ContentPageBase; its only logic loads the page's markup on
 * construction.
 */
using ZalriVo.DeviceCheck.Converters;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.ViewModels.Entry;
using FFImageLoading.Forms;
using FontAwesome;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlashLight : ContentPageBase
    {
        public FlashLight()
        {
            // Creates the elements declared in XAML; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
