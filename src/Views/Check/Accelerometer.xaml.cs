/*
 * Code-behind for a XAML page; construction only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check {
    public partial class Accelerometer : ContentPageBase {
        public Accelerometer() {
            InitializeComponent();
        }
    }
}
