/*
 * Code-behind for a StackLayout whose content comes entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoMoreData : StackLayout
	{
		public NoMoreData()
		{
			InitializeComponent();
		}
	}
}
