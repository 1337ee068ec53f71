using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Behaviors
{
    public enum ViewAnimationType
    {
        Rotate,
        ScaleReverse
    }

    public enum ViewAnimationAction
    {
        Immediately,
        Tap
    }

    /// <summary>
    /// Animates the view it is attached to: Rotate turns it round and round, ScaleReverse shrinks
    /// it a little and back. Immediately starts at once; Tap on each tap, beside any other tap
    /// handler of the view.
    /// </summary>
    public class ViewAnimationBehavior : Behavior<View>
    {
        private const string RotateAnimation = "ViewAnimationBehaviorRotate";

        private TapGestureRecognizer _tap;

        public ViewAnimationType AnimationType { get; set; }

        public ViewAnimationAction AnimationAction { get; set; }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);

            if (AnimationAction == ViewAnimationAction.Immediately)
            {
                Animate(bindable);
            }
            else
            {
                _tap = new TapGestureRecognizer { Command = new Command(() => Animate(bindable)) };
                bindable.GestureRecognizers.Add(_tap);
            }
        }

        protected override void OnDetachingFrom(View bindable)
        {
            bindable.AbortAnimation(RotateAnimation);
            bindable.GestureRecognizers.Remove(_tap);
            base.OnDetachingFrom(bindable);
        }

        private async void Animate(View view)
        {
            if (AnimationType == ViewAnimationType.Rotate)
            {
                new Animation(angle => view.Rotation = angle, 0, 360)
                    .Commit(view, RotateAnimation, length: 1000, easing: Easing.Linear, repeat: () => true);
            }
            else
            {
                await view.ScaleTo(0.95, 100);
                await view.ScaleTo(1, 100);
            }
        }
    }
}
