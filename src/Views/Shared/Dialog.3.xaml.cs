using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dialog : StackLayout
    {
        public Dialog()
        {
            // Builds the child views from the compiled markup; call before using them.
            InitializeComponent();
        }
    }
}
