/*
 * Code-behind for a view whose layout is declared in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Entry
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Phone:ContentPageBase
    {
        public Phone()
        {
            // Builds the XAML-declared layout; named controls are unset until this runs.
            InitializeComponent();
        }
    }
}
