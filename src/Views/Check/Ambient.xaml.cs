/*
 * Code-behind for a XAML page based on ContentPageBase that only loads its markup.
 */
using ZalriVo.DeviceCheck.Converters;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Views.Shared;
using Lottie.Forms;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Views.Check
{
    public partial class Ambient : ContentPageBase
    {
        public Ambient()
        {
            // Builds the controls declared in XAML; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
