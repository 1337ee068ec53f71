/*
 * Declares hiding and showing the status bar with given colors, and reading its insets and height.
 */
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Services
{
    public interface IStatusBarService
    {
        void Hide(Color textColor);
        void Show(Color backgroundColor, Color textColor);
        Thickness GetInsets();
        double Height();
    }
}
