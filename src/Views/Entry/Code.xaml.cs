/*
 * Xamarin.Forms page code-behind whose constructor only builds its XAML-declared layout.
 */
using ZalriVo.DeviceCheck.ViewModels.Entry;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Views.Entry
{
    public partial class Code : ContentPageBase
    {
        public Code()
        {
            InitializeComponent();
        }
    }
}
