/*
 * Page whose constructor builds the layout declared in its XAML via InitializeComponent.
 */
using ZalriVo.DeviceCheck.Views.Shared;
using Xamarin.Forms;
using ZalriVo.DeviceCheck.Services;

namespace ZalriVo.DeviceCheck.Views.Check
{
	public partial class Orientation : ContentPageBase
	{
		public Orientation()
		{
			InitializeComponent();
		}
	}
}
