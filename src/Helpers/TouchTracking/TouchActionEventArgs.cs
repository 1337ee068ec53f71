using System;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Helpers.TouchTracking
{
    /// <summary>
    /// One touch on a view: Rect is the touched view's rectangle in screen pixels, Location the
    /// point relative to that view in device-independent units.
    /// </summary>
    public class TouchActionEventArgs : EventArgs
    {
        public TouchActionEventArgs(TouchActionType type, Point location, Rect rect)
        {
            Type = type;
            Location = location;
            Rect = rect;
        }

        public TouchActionType Type { get; }

        public Point Location { get; }

        public Rect Rect { get; }
    }
}
