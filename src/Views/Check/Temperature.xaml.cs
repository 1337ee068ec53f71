/*
 * Code-behind for a compiled XAML page, adding nothing beyond ContentPageBase.
 */
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.ViewModels.Check;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Temperature : ContentPageBase
	{
		public Temperature ()
		{
			// Builds the XAML-defined elements before anything uses them.
			InitializeComponent ();
		}
	}
}
