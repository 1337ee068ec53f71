/*
 * Code-behind for a XAML page; the constructor only loads its markup.
 */
namespace ZalriVo.DeviceCheck.Views.Check
{
    public partial class Biometric : ContentPageBase
    {
        public Biometric()
        {
            // Must run before any code touches controls declared in the XAML.
            InitializeComponent();
        }
    }
}
