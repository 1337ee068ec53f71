/*
 * Code-behind for a StackLayout whose child views come from XAML compiled at build time.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Menu : StackLayout
    {
        public Menu()
        {
            // Builds the XAML-declared children; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
