/*
 * Code-behind for a compiled XAML page whose constructor only loads its markup layout.
 */
using ZalriVo.DeviceCheck.Services;
using Shiny;
using System.Reactive;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Bluetooth : ContentPageBase
    {
        public Bluetooth()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
