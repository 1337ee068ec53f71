/*
 * Page deriving from ContentPageBase whose constructor only loads its XAML-declared layout.
 */
using ZalriVo.DeviceCheck.Controls;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check
{
    public partial class SpeakerEar : ContentPageBase
    {
        public SpeakerEar()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
