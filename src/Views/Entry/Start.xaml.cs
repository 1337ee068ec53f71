/*
 * Page whose constructor only loads the layout declared in its XAML.
 */
namespace ZalriVo.DeviceCheck.Views.Entry
{
  public partial class Start : ContentPageBase
  {
    public Start()
    {
      InitializeComponent();
    }
  }
}
