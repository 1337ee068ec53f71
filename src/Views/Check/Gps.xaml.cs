/*
 * Code-behind for a Xamarin.Forms page that only loads its build-time compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Gps : ContentPageBase
	{
		public Gps()
		{
			InitializeComponent();
		}
	}
}
