using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Light : ResourceDictionary
    {
        public Light()
        {
            // Loads the XAML-defined entries; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
