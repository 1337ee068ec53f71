/*
 * Code-behind for a StackLayout whose constructor builds its children from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Shimmer : StackLayout
	{
		public Shimmer()
		{
			InitializeComponent();
		}
	}
}
