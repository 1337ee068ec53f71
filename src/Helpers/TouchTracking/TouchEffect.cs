using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Helpers.TouchTracking
{
    public delegate void TouchActionEventHandler(object sender, TouchActionEventArgs args);

    /// <summary>
    /// Reports the touches on the view it is added to; the platform raises them through
    /// OnTouchAction. With Capture, a finger's moves stay with the view it pressed first.
    /// </summary>
    public class TouchEffect : RoutingEffect
    {
        public event TouchActionEventHandler TouchAction;

        public TouchEffect() : base("ZalriVo.TouchEffect")
        {
        }

        public bool Capture { get; set; }

        public void OnTouchAction(Element element, TouchActionEventArgs args)
        {
            TouchAction?.Invoke(element, args);
        }
    }
}
