/*
 * A rounded container that wraps an entry field and an optional icon image, with bindable
 * properties that are forwarded to those inner controls. Each property's change callback calls its
 * own CLR setter, so values set by XAML or bindings also reach the inner entry, image or
 * container. When the entry gains focus, the icon and border are recolored to the application's
 * "BackgroundColorButton" resource and the icon grows. When it loses focus, the colors captured at
 * focus time are restored and the icon shrinks back.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PancakeView;
using ZalriVo.DeviceCheck.Controls;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconEntry : PancakeView
    {
        #region Xaml Properties
        /// <summary>
        /// CornerRadiusAttachedPropery
        /// </summary>
        public static readonly BindableProperty IECornerProperty =
            BindableProperty.Create(nameof(IECorner), typeof(CornerRadius), typeof(IconEntry), null, BindingMode.TwoWay, null, IECornerChanged);
        /// <summary>
        /// Besides storing the value, the setter copies it to the inner container's CornerRadius.
        /// Bindings and XAML go through SetValue rather than this setter, so they reach the
        /// container only by way of IECornerChanged.
        /// </summary>
        public CornerRadius IECorner
        {
            get => (CornerRadius)GetValue(IECornerProperty);
            set
            {
                SetValue(IECornerProperty, value);
                pvContainer.CornerRadius = value;
            }
        }

        /// <summary>
        /// Every property in this region follows this callback pattern: the callback re-enters the
        /// CLR setter with the new value. That setter calls SetValue again with the same value, and
        /// a bindable property does not raise a change for an equal value, so the chain stops after
        /// one round.
        /// </summary>
        private static void IECornerChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IECorner = (CornerRadius)newValue;
        }

        /// <summary>
        /// BorderColorAttachedPropery
        /// </summary>
        public static readonly BindableProperty IEBorderColorProperty =
            BindableProperty.Create(nameof(IEBorderColor), typeof(Color), typeof(IconEntry), null, BindingMode.TwoWay, null, IEBorderColorChanged);
        /// <summary>
        /// Unlike its siblings, this setter only stores the value; nothing in this class applies it
        /// to the container.
        /// </summary>
        public Color IEBorderColor
        {
            get => (Color)GetValue(IEBorderColorProperty);
            set
            {
                SetValue(IEBorderColorProperty, value);
            }
        }

        private static void IEBorderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IEBorderColor = (Color)newValue;
        }

        /// <summary>
        /// IconPropertyAttachedPropery
        /// </summary>
        public static readonly BindableProperty IEIconSourceProperty =
            BindableProperty.Create(nameof(IEIconSource), typeof(object), typeof(IconEntry), null, BindingMode.TwoWay, null, IEIconSourceChanged);
        /// <summary>
        /// Typed as object, but only a FontImageSource is handed to the inner image; that is also
        /// the only kind the focus animation later recolors.
        /// </summary>
        public object IEIconSource
        {
            get => GetValue(IEIconSourceProperty);
            set
            {
                SetValue(IEIconSourceProperty, value);
                // A non-null value of any other type is not assigned, so the image keeps whatever
                // source it had before.
                if (value is FontImageSource)
                {
                    img.Source = value as FontImageSource;
                }
                // Visibility follows only nullness. Setting null hides the image, and any non-null
                // value shows it, even one that was not assigned as its source.
                if (value == null)
                {
                    img.IsVisible = false;
                }
                else
                {
                    img.IsVisible = true;
                }
            }
        }

        private static void IEIconSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IEIconSource = newValue;
        }

        /// <summary>
        /// HeightRequestAttachedPropery
        /// </summary>
        public static readonly BindableProperty IEHeightRequestProperty =
            BindableProperty.Create(nameof(IEHeightRequest), typeof(double), typeof(IconEntry), null, BindingMode.TwoWay, null, IEHeightRequestChanged);
        public double IEHeightRequest
        {
            get => (double)GetValue(IEHeightRequestProperty);
            set
            {
                SetValue(IEHeightRequestProperty, value);
                // The requested height goes to the inner entry rather than to this container, so
                // the container's size follows the entry's.
                entry.HeightRequest = value;
            }
        }

        private static void IEHeightRequestChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IEHeightRequest = (double)newValue;
        }

        /// <summary>
        /// IsPasswordAttachedPropery
        /// </summary>
        public static readonly BindableProperty IEIsPasswordProperty =
            BindableProperty.Create(nameof(IEIsPassword), typeof(bool), typeof(IconEntry), null, BindingMode.TwoWay, null, IEIsPasswordChanged);
        public bool IEIsPassword
        {
            get => (bool)GetValue(IEIsPasswordProperty);
            set
            {
                SetValue(IEIsPasswordProperty, value);
                // This toggles masking on the inner entry only. The icon is left unchanged.
                entry.IsPassword = value;
            }
        }

        private static void IEIsPasswordChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IEIsPassword = (bool)newValue;
        }

        /// <summary>
        /// EntryPlaceHolderAttachedPropery
        /// </summary>
        public static readonly BindableProperty IEPlaceHolderProperty =
            BindableProperty.Create(nameof(IEPlaceHolder), typeof(string), typeof(IconEntry), null, BindingMode.TwoWay, null, IEPlaceHolderChanged);
        public string IEPlaceHolder
        {
            get => (string)GetValue(IEPlaceHolderProperty);
            set
            {
                SetValue(IEPlaceHolderProperty, value);
                entry.Placeholder = value;
            }
        }

        private static void IEPlaceHolderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IEPlaceHolder = (string)newValue;
        }

        /// <summary>
        /// EntryPlaceHolderColorAttachedPropery
        /// </summary>
        public static readonly BindableProperty IEPlaceHolderColorProperty =
            BindableProperty.Create(nameof(IEPlaceHolderColor), typeof(Color), typeof(IconEntry), null, BindingMode.TwoWay, null, IEPlaceHolderColorChanged);
        public Color IEPlaceHolderColor
        {
            get => (Color)GetValue(IEPlaceHolderColorProperty);
            set
            {
                SetValue(IEPlaceHolderColorProperty, value);
                entry.PlaceholderColor = value;
            }
        }

        private static void IEPlaceHolderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IEPlaceHolderColor = (Color)newValue;
        }

        /// <summary>
        /// EntryAttachedPropery
        /// </summary>
        public static readonly BindableProperty IEEntryProperty =
            BindableProperty.Create(nameof(IEEntry), typeof(string), typeof(IconEntry), null, BindingMode.TwoWay, null, IEEntryChanged);
        /// <summary>
        /// Setting this pushes the text into the inner entry's Text.
        /// </summary>
        public string IEEntry
        {
            get => (string)GetValue(IEEntryProperty);
            set
            {
                SetValue(IEEntryProperty, value);
                entry.Text = value;
            }
        }

        private static void IEEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IEEntry = (string)newValue;
        }

        /// <summary>
        /// EntryColorAttachedPropery
        /// </summary>
        public static readonly BindableProperty IEEntryColorProperty =
            BindableProperty.Create(nameof(IEEntryColor), typeof(Color), typeof(IconEntry), Color.Transparent, BindingMode.TwoWay, null, IEEntryColorChanged);
        /// <summary>
        /// Unlike most properties here, this one declares an explicit default of Color.Transparent.
        /// The setter applies whatever is set as the inner entry's text color.
        /// </summary>
        public Color IEEntryColor
        {
            get => (Color)GetValue(IEEntryColorProperty);
            set
            {
                SetValue(IEEntryColorProperty, value);
                entry.TextColor = value;
            }
        }

        private static void IEEntryColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IEEntryColor = (Color)newValue;
        }

        /// <summary>
        /// EntryFontFamilyAttachedPropery
        /// </summary>
        public static readonly BindableProperty IEEntryFontFamilyProperty =
            BindableProperty.Create(nameof(IEEntryFontFamily), typeof(string), typeof(IconEntry), null, BindingMode.TwoWay, null, IEEntryFontFamilyChanged);
        public string IEEntryFontFamily
        {
            get => (string)GetValue(IEEntryFontFamilyProperty);
            set
            {
                SetValue(IEEntryFontFamilyProperty, value);
                entry.FontFamily = value;
            }
        }

        private static void IEEntryFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IEEntryFontFamily = (string)newValue;
        }

        /// <summary>
        /// EntryFontSizeAttachedPropery
        /// </summary>
        public static readonly BindableProperty IEEntryFontSizeProperty =
            BindableProperty.Create(nameof(IEEntryFontSize), typeof(double), typeof(IconEntry), null, BindingMode.TwoWay, null, IEEntryFontSizeChanged);
        /// <summary>
        /// The converter lets XAML give named sizes such as "Large" as well as plain numbers,
        /// converting them to the double stored here.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double IEEntryFontSize
        {
            get => (double)GetValue(IEEntryFontSizeProperty);
            set
            {
                SetValue(IEEntryFontSizeProperty, value);
                entry.FontSize = value;
            }
        }

        private static void IEEntryFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as IconEntry;
            control.IEEntryFontSize = (double)newValue;
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run first so that the named inner controls exist before their
        /// focus events are subscribed.
        /// </summary>
        public IconEntry()
        {
            InitializeComponent();
            entry.Focused += Entry_Focused;
            entry.Unfocused += Entry_Unfocused;
        }

        /// <summary>
        /// These hold the icon and border colors captured on focus, so that unfocus can put them
        /// back. They are overwritten on every focus.
        /// </summary>
        private Color _previousEntryColor;
        private Color _previousBorderColor;

        /// <summary>
        /// Both the icon and the border take the same resource color. The key must exist in the
        /// application's resources for the lookup and cast to succeed.
        /// </summary>
        private void Entry_Focused(object sender, FocusEventArgs e)
        {
            ReColorAndAnimate(true, (Color)Application.Current.Resources["BackgroundColorButton"], (Color)Application.Current.Resources["BackgroundColorButton"]);
        }

        /// <summary>
        /// This restores the colors captured by the most recent focus. If unfocus arrived with no
        /// focus before it, these fields would still hold default(Color).
        /// </summary>
        private void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            ReColorAndAnimate(false, _previousEntryColor, _previousBorderColor);
        }

        /// <summary>
        /// isFocus decides whether to capture the current colors and which scale to animate to.
        /// entryColor and borderColor are applied afterwards in either case.
        /// </summary>
        private void ReColorAndAnimate(bool isFocus, Color entryColor, Color borderColor)
        {
            // All the work, border recoloring included, happens only when the icon is a
            // FontImageSource. With no icon, or an icon of another kind, focus changes leave the
            // icon and border untouched.
            if (img.Source is FontImageSource)
            {
                var source = img.Source as FontImageSource;
                if (isFocus)
                {
                    // The current colors must be captured before the assignments below overwrite
                    // them; otherwise unfocus would restore the focus color.
                    _previousEntryColor = source.Color;
                    _previousBorderColor = pvContainer.Border.Color;

                    // The icon scales to 1.2 over 300 ms with a bounce. ScaleTo is not awaited, so
                    // the recoloring below happens at once while the animation runs.
                    img.ScaleTo(1.2, 300, Easing.BounceOut);

                }
                else
                {
                    // This returns the icon to its normal size with the same 300 ms bounce.
                    img.ScaleTo(1.0, 300, Easing.BounceOut);
                }

                // On focus this is the resource color. On unfocus it is the color captured at
                // focus. For example, an icon that is gray before focus turns to the resource
                // color and goes back to gray after unfocus.
                source.Color = entryColor;
                pvContainer.Border.Color = borderColor;
            }
        }
    }
}
