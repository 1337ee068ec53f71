/*
 * Builds a tappable card whose image, title, view-count and like-count children are styled through
 * bindable properties on the card itself. Each bindable property has a change callback that casts
 * the owner to Article and assigns the matching CLR property. That setter stores the value with
 * SetValue and then copies it onto a named child from the XAML. SetValue with an unchanged value
 * raises no change notification, so the nested call from the setter back into the callback ends
 * after one round. A tap anywhere on the card runs ACommand with ACommandParameter when the
 * command allows it.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FontAwesome.Solid;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Article : Xamarin.Forms.PancakeView.PancakeView
    {
        /// <summary>
        /// All properties here share one pattern: the propertyChanged callback is the only route by
        /// which bound, styled or XAML-set values reach the child controls. Xamarin.Forms calls it
        /// only when the new value differs from the current one, so a value equal to the default
        /// never reaches the child.
        /// </summary>
        public static readonly BindableProperty AImageSourceProperty = BindableProperty.Create(nameof(AImageSource), typeof(string), typeof(Article), null, BindingMode.OneWay, null, AImageSourceChanged);
        
        /// <summary>
        /// Width is applied to two children, the image and pvMain, so the image and the container
        /// beside it stay the same width.
        /// </summary>
        public static readonly BindableProperty AImageWidthProperty = BindableProperty.Create(nameof(AImageWidth), typeof(double), typeof(Article), null, BindingMode.OneWay, null, AImageWidthChanged);

        public static readonly BindableProperty AImageHeightProperty = BindableProperty.Create(nameof(AImageHeight), typeof(double), typeof(Article), null, BindingMode.OneWay, null, AImageHeightChanged);

        public static readonly BindableProperty AImageCornerProperty = BindableProperty.Create(nameof(AImageCorner), typeof(double), typeof(Article), null, BindingMode.OneWay, null, AImageCornerChanged);

        public static readonly BindableProperty ATitleProperty = BindableProperty.Create(nameof(ATitle), typeof(string), typeof(Article), null, BindingMode.OneWay, null, ATitleChanged);

        /// <summary>
        /// The default is Transparent, so binding Transparent here fires no callback and lblTitle
        /// keeps whatever color its XAML gives it. Any other color, e.g. Red, is pushed on.
        /// </summary>
        public static readonly BindableProperty ATitleColorProperty = BindableProperty.Create(nameof(ATitleColor), typeof(Color), typeof(Article), Color.Transparent, BindingMode.OneWay, null, ATitleColorChanged);

        public static readonly BindableProperty ATitleFontFamilyProperty = BindableProperty.Create(nameof(ATitleFontFamily), typeof(string), typeof(Article), null, BindingMode.OneWay, null, ATitleFontFamilyChanged);

        public static readonly BindableProperty ATitleFontSizeProperty = BindableProperty.Create(nameof(ATitleFontSize), typeof(double), typeof(Article), null, BindingMode.OneWay, null, ATitleFontSizeChanged);

        /// <summary>
        /// With a default of None, an explicit None is never forwarded, and lblTitle keeps the
        /// decorations from its own XAML.
        /// </summary>
        public static readonly BindableProperty ATitleTextDecorationsProperty = BindableProperty.Create(nameof(ATitleTextDecorations), typeof(TextDecorations), typeof(Article), TextDecorations.None, BindingMode.OneWay, null, ATitleTextDecorationsChanged);

        public static readonly BindableProperty AViewProperty = BindableProperty.Create(nameof(AView), typeof(string), typeof(Article), null, BindingMode.OneWay, null, AViewChanged);

        public static readonly BindableProperty AViewColorProperty = BindableProperty.Create(nameof(AViewColor), typeof(Color), typeof(Article), Color.Transparent, BindingMode.OneWay, null, AViewColorChanged);

        public static readonly BindableProperty AViewFontFamilyProperty = BindableProperty.Create(nameof(AViewFontFamily), typeof(string), typeof(Article), null, BindingMode.OneWay, null, AViewFontFamilyChanged);

        public static readonly BindableProperty AViewFontSizeProperty = BindableProperty.Create(nameof(AViewFontSize), typeof(double), typeof(Article), null, BindingMode.OneWay, null, AViewFontSizeChanged);

        public static readonly BindableProperty AViewTextDecorationsProperty = BindableProperty.Create(nameof(AViewTextDecorations), typeof(TextDecorations), typeof(Article), TextDecorations.None, BindingMode.OneWay, null, AViewTextDecorationsChanged);

        public static readonly BindableProperty ALikeProperty = BindableProperty.Create(nameof(ALike), typeof(string), typeof(Article), null, BindingMode.OneWay, null, ALikeChanged);

        public static readonly BindableProperty ALikeColorProperty = BindableProperty.Create(nameof(ALikeColor), typeof(Color), typeof(Article), Color.Transparent, BindingMode.OneWay, null, ALikeColorChanged);

        public static readonly BindableProperty ALikeFontFamilyProperty = BindableProperty.Create(nameof(ALikeFontFamily), typeof(string), typeof(Article), null, BindingMode.OneWay, null, ALikeFontFamilyChanged);

        public static readonly BindableProperty ALikeFontSizeProperty = BindableProperty.Create(nameof(ALikeFontSize), typeof(double), typeof(Article), null, BindingMode.OneWay, null, ALikeFontSizeChanged);

        public static readonly BindableProperty ALikeTextDecorationsProperty = BindableProperty.Create(nameof(ALikeTextDecorations), typeof(TextDecorations), typeof(Article), TextDecorations.None, BindingMode.OneWay, null, ALikeTextDecorationsChanged);

        /// <summary>
        /// Unlike the other properties, the command is not copied to a child. The tap handler in
        /// the constructor reads it at tap time, so replacing it takes effect on the next tap.
        /// </summary>
        public static readonly BindableProperty ACommandProperty = BindableProperty.Create(nameof(ACommand), typeof(ICommand), typeof(Article), null, BindingMode.OneWay, null, ACommandChanged);

        public static readonly BindableProperty ACommandParameterProperty = BindableProperty.Create(nameof(ACommandParameter), typeof(object), typeof(Article), null, BindingMode.OneWay, null, ACommandParameterChanged);

        public string AImageSource
        {
            get => (string)GetValue(AImageSourceProperty);
            // Setting from code goes SetValue first, which may re-enter through the callback, and
            // then updates the child, so both paths leave imgMain holding the same value.
            set
            {
                SetValue(AImageSourceProperty, value);
                imgMain.SISource = value;
            }
        }

        /// <summary>
        /// Runs only on a real change. The setter's SetValue then sees an equal value and does not
        /// call back again.
        /// </summary>
        static void AImageSourceChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).AImageSource = (string)newValue;


        public double AImageWidth
        {
            get => (double)GetValue(AImageWidthProperty);
            set
            {
                // pvMain.WidthRequest is set together with the image width; changing one without
                // the other would let the container and the image differ in width.
                SetValue(AImageWidthProperty, value);
                imgMain.SIImageWidth = value;
                pvMain.WidthRequest = value;
            }
        }

        static void AImageWidthChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).AImageWidth = (double)newValue;


        public double AImageHeight
        {
            get => (double)GetValue(AImageHeightProperty);
            set
            {
                // Height goes to the image only. The container's height request is left to layout,
                // unlike width.
                SetValue(AImageHeightProperty, value);
                imgMain.SIImageHeight = value;
            }
        }

        static void AImageHeightChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).AImageHeight = (double)newValue;


        public double AImageCorner
        {
            get => (double)GetValue(AImageCornerProperty);
            set
            {
                // Forwarded only to imgMain; the card's own corners are not touched here.
                SetValue(AImageCornerProperty, value);
                imgMain.SIImageCorner = value;
            }
        }

        static void AImageCornerChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).AImageCorner = (double)newValue;


        public string ATitle
        {
            get => (string)GetValue(ATitleProperty);
            set
            {
                SetValue(ATitleProperty, value);
                lblTitle.Text = value;
            }
        }

        static void ATitleChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ATitle = (string)newValue;


        public Color ATitleColor
        {
            get => (Color)GetValue(ATitleColorProperty);
            set
            {
                SetValue(ATitleColorProperty, value);
                lblTitle.TextColor = value;
            }
        }

        static void ATitleColorChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ATitleColor = (Color)newValue;


        public string ATitleFontFamily
        {
            get => (string)GetValue(ATitleFontFamilyProperty);
            set
            {
                SetValue(ATitleFontFamilyProperty, value);
                lblTitle.FontFamily = value;
            }
        }

        static void ATitleFontFamilyChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ATitleFontFamily = (string)newValue;


        /// <summary>
        /// FontSizeConverter lets XAML give either a number or a named size such as Small or Large,
        /// which it turns into a double before the value is stored.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double ATitleFontSize
        {
            get => (double)GetValue(ATitleFontSizeProperty);
            set
            {
                SetValue(ATitleFontSizeProperty, value);
                lblTitle.FontSize = value;
            }
        }

        static void ATitleFontSizeChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ATitleFontSize = (double)newValue;


        /// <summary>
        /// TextDecorationConverter parses strings such as "Underline" or "Underline, Strikethrough"
        /// into the flags value.
        /// </summary>
        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations ATitleTextDecorations
        {
            get => (TextDecorations)GetValue(ATitleTextDecorationsProperty);
            set
            {
                SetValue(ATitleTextDecorationsProperty, value);
                lblTitle.TextDecorations = value;
            }
        }

        static void ATitleTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ATitleTextDecorations = (TextDecorations)newValue;


        public string AView
        {
            get => (string)GetValue(AViewProperty);
            set
            {
                SetValue(AViewProperty, value);
                lblView.Text = value;
            }
        }

        static void AViewChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).AView = (string)newValue;


        public Color AViewColor
        {
            // The getter reads the stored value, not lblView.TextColor, so a color set directly on
            // the child is not reflected here.
            get => (Color)GetValue(AViewColorProperty);
            set
            {
                SetValue(AViewColorProperty, value);
                // One color tints both the view-count label and its eye icon, so the icon always
                // matches the text.
                lblView.TextColor = value;
                iconEye.Color = value;
            }
        }

        static void AViewColorChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).AViewColor = (Color)newValue;


        public string AViewFontFamily
        {
            get => (string)GetValue(AViewFontFamilyProperty);
            set
            {
                SetValue(AViewFontFamilyProperty, value);
                lblView.FontFamily = value;
            }
        }

        static void AViewFontFamilyChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).AViewFontFamily = (string)newValue;


        [TypeConverter(typeof(FontSizeConverter))]
        public double AViewFontSize
        {
            get => (double)GetValue(AViewFontSizeProperty);
            set
            {
                SetValue(AViewFontSizeProperty, value);
                lblView.FontSize = value;
            }
        }

        static void AViewFontSizeChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).AViewFontSize = (double)newValue;


        /// <summary>
        /// Same converter as the title, so view-count decorations accept the same strings.
        /// </summary>
        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations AViewTextDecorations
        {
            get => (TextDecorations)GetValue(AViewTextDecorationsProperty);
            set
            {
                SetValue(AViewTextDecorationsProperty, value);
                lblView.TextDecorations = value;
            }
        }

        static void AViewTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).AViewTextDecorations = (TextDecorations)newValue;


        public string ALike
        {
            get => (string)GetValue(ALikeProperty);
            set
            {
                SetValue(ALikeProperty, value);
                lblLike.Text = value;
            }
        }

        static void ALikeChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ALike = (string)newValue;


        /// <summary>
        /// Like the view color, one value tints both lblLike and iconHeart.
        /// </summary>
        public Color ALikeColor
        {
            get => (Color)GetValue(ALikeColorProperty);
            set
            {
                SetValue(ALikeColorProperty, value);
                lblLike.TextColor = value;
                iconHeart.Color = value;
            }
        }

        static void ALikeColorChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ALikeColor = (Color)newValue;


        public string ALikeFontFamily
        {
            get => (string)GetValue(ALikeFontFamilyProperty);
            set
            {
                SetValue(ALikeFontFamilyProperty, value);
                lblLike.FontFamily = value;
            }
        }

        static void ALikeFontFamilyChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ALikeFontFamily = (string)newValue;


        /// <summary>
        /// Named sizes work here as for the title and view count.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double ALikeFontSize
        {
            get => (double)GetValue(ALikeFontSizeProperty);
            set
            {
                SetValue(ALikeFontSizeProperty, value);
                lblLike.FontSize = value;
            }
        }

        static void ALikeFontSizeChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ALikeFontSize = (double)newValue;


        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations ALikeTextDecorations
        {
            get => (TextDecorations)GetValue(ALikeTextDecorationsProperty);
            set
            {
                SetValue(ALikeTextDecorationsProperty, value);
                lblLike.TextDecorations = value;
            }
        }

        static void ALikeTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ALikeTextDecorations = (TextDecorations)newValue;


        public ICommand ACommand
        {
            get => (ICommand)GetValue(ACommandProperty);
            // Only stored; no child changes when the command does.
            set => SetValue(ACommandProperty, value);
        }

        /// <summary>
        /// The setter only calls SetValue with the value already stored, so this callback has no
        /// visible effect beyond keeping the pattern.
        /// </summary>
        static void ACommandChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ACommand = (ICommand)newValue;


        public object ACommandParameter
        {
            get => GetValue(ACommandParameterProperty);
            // Read by the tap handler when the card is tapped, for both CanExecute and Execute.
            set => SetValue(ACommandParameterProperty, value);
        }

        /// <summary>
        /// No cast is needed since the property type is object; null and any value pass straight
        /// through.
        /// </summary>
        static void ACommandParameterChanged(BindableObject bindable, object oldValue, object newValue) => ((Article)bindable).ACommandParameter = newValue;

        public Article()
        {
            // InitializeComponent creates imgMain, pvMain, the labels and icons, so it has to run
            // before any property setter touches them.
            InitializeComponent();

            // The recognizer sits on the card itself, so a tap on any child inside the card
            // reaches it unless that child handles the tap first.
            var recognizer = new TapGestureRecognizer();

            // The wrapping Command has no CanExecute of its own. The check is made inside on each
            // tap, so a change in ACommand's state is seen without re-raising CanExecuteChanged on
            // the wrapper.
            recognizer.Command = new Command(() =>
            {
                // A null ACommand makes the conditional call yield null, which ?? turns into
                // false, so a card without a command ignores taps. A command whose CanExecute
                // returns false for the current parameter is also skipped.
                if (ACommand?.CanExecute(ACommandParameter) ?? false)
                {
                    // The same ACommandParameter value is passed to Execute that CanExecute just
                    // approved, read again from the bindable property.
                    ACommand.Execute(ACommandParameter);
                }

            });

            // Added after the recognizer's command is set, so the first tap already has a handler.
            GestureRecognizers.Add(recognizer);
        }
    }
}
