/*
 * Code-behind for a page derived from ContentPageBase whose XAML is compiled ahead of time;
 * constructing it loads the layout declared in XAML.
 */
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalriVo.DeviceCheck.ViewModels.Entry;
using ZalriVo.DeviceCheck.Services;
using static ZalriVo.DeviceCheck.Helpers.Enums;
using ZalriVo.DeviceCheck.Helpers;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.Views.Entry
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Welcome : ContentPageBase
    {
        public Welcome()
        {
            // Builds the controls declared in the paired XAML, so named elements stay null until
            // this call finishes.
            InitializeComponent();
        }
    }
}
