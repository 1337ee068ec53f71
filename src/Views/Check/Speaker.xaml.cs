/*
 * Code-behind for a XAML page, compiled ahead of time, that derives from ContentPageBase.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Speaker : ContentPageBase
	{
		public Speaker()
		{
			// Builds the page from its compiled XAML; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
