/*
 * A PancakeView subclass whose look comes entirely from its compiled XAML; the constructor only
 * loads that XAML.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PancakeView;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Line : PancakeView
    {
        public Line()
        {
            InitializeComponent();
        }
    }
}
