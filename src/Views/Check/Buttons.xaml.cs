/*
 * Code-behind for a XAML page built on ContentPageBase; the constructor only loads the page's
 * compiled XAML markup.
 */
using ZalriVo.DeviceCheck.Controls;
using ZalriVo.DeviceCheck.ViewModels.Entry;
using Lottie.Forms;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Buttons : ContentPageBase
    {      
        public Buttons() : base()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
