// Stand-in for Lottie.Forms' AnimationView: a plain view with the animation name and the play
// settings; no renderer plays it. The platform raises Clicked with SendClicked.
using System;
using Xamarin.Forms;

namespace Lottie.Forms
{
    public enum AnimationSource
    {
        EmbeddedResource
    }

    public enum RepeatMode
    {
        Reverse,
        Infinite
    }

    public class AnimationView : View
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(object), typeof(AnimationView), null);

        public static readonly BindableProperty AnimationSourceProperty =
            BindableProperty.Create(nameof(AnimationSource), typeof(AnimationSource), typeof(AnimationView), AnimationSource.EmbeddedResource);

        public static readonly BindableProperty AutoPlayProperty =
            BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(AnimationView), true);

        public static readonly BindableProperty RepeatModeProperty =
            BindableProperty.Create(nameof(RepeatMode), typeof(RepeatMode), typeof(AnimationView), RepeatMode.Reverse);

        public object Animation
        {
            get => GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        public AnimationSource AnimationSource
        {
            get => (AnimationSource)GetValue(AnimationSourceProperty);
            set => SetValue(AnimationSourceProperty, value);
        }

        public bool AutoPlay
        {
            get => (bool)GetValue(AutoPlayProperty);
            set => SetValue(AutoPlayProperty, value);
        }

        public RepeatMode RepeatMode
        {
            get => (RepeatMode)GetValue(RepeatModeProperty);
            set => SetValue(RepeatModeProperty, value);
        }

        public event EventHandler Clicked;

        /// <summary>
        /// Does nothing here, where Lottie.Forms plays the animation from minFrame to maxFrame.
        /// </summary>
        public void PlayMinAndMaxFrame(int minFrame, int maxFrame)
        {
        }

        public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
    }
}
