/*
 * An IndicatorView whose appearance comes from compiled XAML, adding no behavior of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarouselIndicator : IndicatorView
    {
        public CarouselIndicator()
        {
            // Builds the markup-defined content; it must run before the control is used.
            InitializeComponent();
        }
    }
}
