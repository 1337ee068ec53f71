/*
 * Code-behind for an AbsoluteLayout whose content comes from XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class BusyIndicator : AbsoluteLayout
    {
        public BusyIndicator()
        {
            // Builds the children declared in the XAML; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
