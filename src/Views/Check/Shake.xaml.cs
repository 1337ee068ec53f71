/*
 * Code-behind for a compiled XAML page whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Shake : ContentPageBase
	{
		public Shake()
		{
			InitializeComponent();
		}
	}
}
