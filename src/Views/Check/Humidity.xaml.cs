/*
 * Code-behind for a compiled XAML page built on ContentPageBase.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Humidity : ContentPageBase
    {
        public Humidity()
        {
            // Builds the controls declared in XAML; they can't be used before this runs.
            InitializeComponent();
        }
    }
}
