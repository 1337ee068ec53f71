/*
 * Declares a lookup of a Xamarin.Forms view's rectangle in screen coordinates.
 */
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Services
{
    public interface IScreenService
    {
        Rect GetScreenCoordinates(View view);
    }
}
