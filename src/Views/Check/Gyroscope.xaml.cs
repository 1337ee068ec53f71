/*
 * Gyroscope page with compiled XAML, based on ContentPageBase; its constructor only loads the
 * markup.
 */
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Views.Main;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Gyroscope : ContentPageBase
	{
        #region Constructors

        public Gyroscope ()
		{
            // Builds the controls declared in the XAML; without it the page stays empty.
            InitializeComponent();
        }
        #endregion
    }
}
