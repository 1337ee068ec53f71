using Xamarin.Forms.PancakeView;

namespace ZalriVo.DeviceCheck.Controls
{
    /// <summary>
    /// A PancakeView that its users move to the "Selected" visual state when it is chosen.
    /// </summary>
    public class SelectablePancakeView : PancakeView
    {
    }
}
