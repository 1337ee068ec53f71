using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Microphone : ContentPageBase
    {
        public Microphone()
        {
            // Builds the XAML page; the start and retry buttons share StartCommand.
            InitializeComponent();
        }
    }
}
