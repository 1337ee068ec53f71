/*
 * Pairs a Xamarin.Forms view with a settable boolean status flag.
 */
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Views.Check
{
    public class ViewWithStatus
    {
        public View View { get; set; }

        public bool IsOk { get; set; }
    }
}
