/*
 * Code-behind for a Xamarin.Forms page based on ContentPageBase.
 */
using ZalriVo.DeviceCheck.ViewModels.Check;

using Prism.Navigation;

using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    public partial class Wireless : ContentPageBase
    {
        public Wireless()
        {
            // Loads the page's XAML-declared controls before any named element is used.
            InitializeComponent();
        }
    }
}
