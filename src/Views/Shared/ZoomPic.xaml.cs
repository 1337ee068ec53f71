/*
 * Declares a page whose layout is built from compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZoomPic : ContentPageBase
    {
        public ZoomPic()
        {
            // Loads the XAML-defined content into this page.
            InitializeComponent();
        }
    }
}
