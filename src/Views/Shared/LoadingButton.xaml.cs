/*
 * Implements a tappable button whose visuals are defined in XAML: a title label (lblTitle), an
 * icon (iconCog) and a loading image (imgLoading). Each LB* bindable property stores its value and
 * copies it to one of those children or to the view's own background, so a page can bind the text,
 * colors, font and busy state. A value set through a binding or in XAML arrives in the property's
 * changed callback, which calls the CLR setter to reach the child. Taps go through a gesture
 * recognizer that runs LBCommand with LBCommandParameter.
 */
using FontAwesome.Solid;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingButton : PancakeView
    {
        /// <summary>
        /// Every property below follows this pattern. It is two-way, and its changed callback
        /// passes the new value to the CLR setter. That setter's SetValue stores an equal value, so
        /// the callback does not fire again, and the setter then updates the child.
        /// </summary>
        public static readonly BindableProperty LBTextProperty = BindableProperty.Create(nameof(LBText), typeof(string), typeof(LoadingButton), null, BindingMode.TwoWay, null, LBTextChanged);

        public string LBText
        {
            get => (string)GetValue(LBTextProperty);
            // When this is set from code, SetValue fires the callback first, so lblTitle gets the
            // same text twice, once inside the callback and once here. Any side effect added to
            // this setter also runs twice.
            set
            {
                SetValue(LBTextProperty, value);
                lblTitle.Text = value;
            }
        }

        private static void LBTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LoadingButton)bindable).LBText = (string)newValue;
        }

        public static readonly BindableProperty LBTextColorProperty = BindableProperty.Create(nameof(LBTextColor), typeof(Color), typeof(LoadingButton), Color.Transparent, BindingMode.TwoWay, null, LBTextColorChanged);

        public Color LBTextColor
        {
            get => (Color)GetValue(LBTextColorProperty);
            set
            {
                SetValue(LBTextColorProperty, value);
                lblTitle.TextColor = value;
            }
        }

        private static void LBTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LoadingButton)bindable).LBTextColor = (Color)newValue;
        }

        public static readonly BindableProperty LBTextFontFamilyProperty = BindableProperty.Create(nameof(LBTextFontFamily), typeof(string), typeof(LoadingButton), null, BindingMode.TwoWay, null, LBTextFontFamilyChanged);

        public string LBTextFontFamily
        {
            get => (string)GetValue(LBTextFontFamilyProperty);
            set
            {
                SetValue(LBTextFontFamilyProperty, value);
                lblTitle.FontFamily = value;
            }
        }

        private static void LBTextFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LoadingButton)bindable).LBTextFontFamily = (string)newValue;
        }

        public static readonly BindableProperty LBTextFontSizeProperty = BindableProperty.Create(nameof(LBTextFontSize), typeof(double), typeof(LoadingButton), null, BindingMode.TwoWay, null, LBTextFontSizeChanged);

        /// <summary>
        /// The converter lets XAML give a named size such as Large as well as a plain number.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double LBTextFontSize
        {
            get => (double)GetValue(LBTextFontSizeProperty);
            set
            {
                SetValue(LBTextFontSizeProperty, value);
                lblTitle.FontSize = value;
            }
        }

        private static void LBTextFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LoadingButton)bindable).LBTextFontSize = (double)newValue;
        }

        public static readonly BindableProperty LBTextTextDecorationsProperty = BindableProperty.Create(nameof(LBTextTextDecorations), typeof(TextDecorations), typeof(LoadingButton), TextDecorations.None, BindingMode.TwoWay, null, LBTextTextDecorationsChanged);

        /// <summary>
        /// Lets XAML write the decorations as text, for example Underline, instead of an enum
        /// value.
        /// </summary>
        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations LBTextTextDecorations
        {
            get => (TextDecorations)GetValue(LBTextTextDecorationsProperty);
            set
            {
                SetValue(LBTextTextDecorationsProperty, value);
                lblTitle.TextDecorations = value;
            }
        }

        private static void LBTextTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LoadingButton)bindable).LBTextTextDecorations = (TextDecorations)newValue;
        }

        public static readonly BindableProperty LBIconColorProperty = BindableProperty.Create(nameof(LBIconColor), typeof(Color), typeof(LoadingButton), null, BindingMode.TwoWay, null, LBIconColorChanged);

        /// <summary>
        /// Colors only the iconCog child; the title color is set separately through LBTextColor.
        /// </summary>
        public Color LBIconColor
        {
            get => (Color)GetValue(LBIconColorProperty);
            set
            {
                SetValue(LBIconColorProperty, value);
                iconCog.Color = value;
            }
        }

        private static void LBIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LoadingButton)bindable).LBIconColor = (Color)newValue;
        }

        public static readonly BindableProperty LBCommandProperty = BindableProperty.Create(nameof(LBCommand), typeof(ICommand), typeof(LoadingButton), null, BindingMode.TwoWay, null, LBCommandChanged);

        /// <summary>
        /// The value is only stored here. The tap handler in the constructor reads it at tap time,
        /// so a command replaced later is used on the next tap.
        /// </summary>
        public ICommand LBCommand
        {
            get => (ICommand)GetValue(LBCommandProperty);
            set => SetValue(LBCommandProperty, value);
        }

        private static void LBCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LoadingButton)bindable).LBCommand = (ICommand)newValue;
        }

        public static readonly BindableProperty LBCommandParameterProperty = BindableProperty.Create(nameof(LBCommandParameter), typeof(object), typeof(LoadingButton), null, BindingMode.TwoWay, null, LBCommandParameterChanged);

        /// <summary>
        /// The same value goes to both CanExecute and Execute; null is allowed and is passed
        /// through unchanged.
        /// </summary>
        public object LBCommandParameter
        {
            get => GetValue(LBCommandParameterProperty);
            set => SetValue(LBCommandParameterProperty, value);
        }

        private static void LBCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LoadingButton)bindable).LBCommandParameter = newValue;
        }

        public static readonly BindableProperty LBIsBusyProperty = BindableProperty.Create(nameof(LBIsBusy), typeof(bool), typeof(LoadingButton), default(bool), BindingMode.TwoWay, null, LBIsBusyChanged);

        /// <summary>
        /// True shows the loading image and hides the title, and false does the reverse, so this
        /// property never shows both at once. Busy only changes what is visible: a tap still runs
        /// the command whenever CanExecute allows.
        /// </summary>
        public bool LBIsBusy
        {
            get => (bool)GetValue(LBIsBusyProperty);
            set 
            {
                SetValue(LBIsBusyProperty, value);
                imgLoading.IsVisible = value;
                lblTitle.IsVisible = !value;
            }
        }

        private static void LBIsBusyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LoadingButton)bindable).LBIsBusy = (bool)newValue;
        }

        public static readonly BindableProperty LBBackgroundColorProperty = BindableProperty.Create(nameof(LBBackgroundColor), typeof(Color), typeof(LoadingButton), Color.Transparent, BindingMode.TwoWay, null, LBBackgroundColorChanged);

        /// <summary>
        /// Sets the PancakeView's own BackgroundColor, so the whole button is tinted rather than a
        /// child.
        /// </summary>
        public Color LBBackgroundColor
        {
            get => (Color)GetValue(LBBackgroundColorProperty);
            set
            {
                SetValue(LBBackgroundColorProperty, value);
                BackgroundColor = value;
            }
        }

        private static void LBBackgroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((LoadingButton)bindable).LBBackgroundColor = (Color)newValue;
        }

        public LoadingButton()
        {
            // This must run before any LB* setter, because the setters write to lblTitle,
            // imgLoading and iconCog, which exist only after InitializeComponent.
            InitializeComponent();
            // False equals the default, so SetValue changes nothing and no callback fires. The
            // setter body still runs and sets the starting visibility: title shown, loading image
            // hidden.
            LBIsBusy = false;
            GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    // With no command, the null-conditional yields null, which is not equal to
                    // true, so the tap does nothing.
                    if (LBCommand?.CanExecute(LBCommandParameter) == true)
                       LBCommand?.Execute(LBCommandParameter);
                }),
            });
        }
    }
}
