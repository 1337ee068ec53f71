/*
 * Pinch and pan both change Content's Scale or translation: Started records the value each gesture
 * begins from, Running sets a new value from that start, and KeepInside then clamps the
 * translation to what the current scale allows.
 */
using System;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Controls
{
    /// <summary>
    /// Shows its content so that two fingers zoom it (from 1 to 4 times) and one finger moves the
    /// zoomed content around, never past its edges.
    /// </summary>
    public class ZoomView : ContentView
    {
        private double _startScale = 1;
        private double _startX;
        private double _startY;

        public ZoomView()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);

            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(pan);
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (Content == null)
                return;

            if (e.Status == GestureStatus.Started)
            {
                _startScale = Content.Scale;
            }
            else if (e.Status == GestureStatus.Running)
            {
                // The product is clamped, so starting at scale 3 with e.Scale 2 gives 4, and
                // pinching in never goes below 1; KeepInside follows because a smaller scale
                // narrows the allowed shift.
                Content.Scale = Math.Min(4, Math.Max(1, _startScale * e.Scale));
                KeepInside();
            }
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (Content == null)
                return;

            if (e.StatusType == GestureStatus.Started)
            {
                _startX = Content.TranslationX;
                _startY = Content.TranslationY;
            }
            else if (e.StatusType == GestureStatus.Running)
            {
                Content.TranslationX = _startX + e.TotalX;
                Content.TranslationY = _startY + e.TotalY;
                KeepInside();
            }
        }

        private void KeepInside()
        {
            // For content as wide as the view, scale 2 and Width 300 give maxX 150: scaled about
            // its centre it reaches 150 past each side, so it may move that far; at scale 1 it
            // cannot move.
            var maxX = (Content.Scale - 1) * Width / 2;
            var maxY = (Content.Scale - 1) * Height / 2;
            Content.TranslationX = Math.Min(maxX, Math.Max(-maxX, Content.TranslationX));
            Content.TranslationY = Math.Min(maxY, Math.Max(-maxY, Content.TranslationY));
        }
    }
}
