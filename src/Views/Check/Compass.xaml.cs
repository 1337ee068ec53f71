/*
 * Code-behind whose constructor only builds the controls declared in its XAML.
 */
namespace ZalriVo.DeviceCheck.Views.Check
{
    public partial class Compass : ContentPageBase
    {
        public Compass()
        {
            InitializeComponent();
        }
    }
}
