/*
 * Wraps a title label, a subtitle label and an image element (lblTitle, lblSubTitle and imgMain,
 * declared in the XAML part) inside a PancakeView, and exposes their content and styling as
 * bindable properties. Each property stores its value with SetValue and then copies it onto the
 * matching child. It does this from its CLR setter, and also when a binding or style changes the
 * value, through a propertyChanged callback that calls that setter. The command and its parameter
 * are only stored; a tap recognizer built in the constructor reads them when a tap happens.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedInlineLabels : PancakeView
    {
        #region BindableProperties
        /// <summary>
        /// Each property has a propertyChanged callback because bindings and styles set the value
        /// through SetValue and skip the CLR setter, so the callback is what pushes the value into
        /// the child. The callback fires only on a real change, so with this null default, lblTitle
        /// keeps its XAML text until a non-null title arrives.
        /// </summary>
        public static readonly BindableProperty FILTitleProperty =
            BindableProperty.Create(nameof(FILTitle), typeof(string), typeof(FeedInlineLabels),
                defaultValue: default(string),
                propertyChanged: FILTitleChanged);

        /// <summary>
        /// Transparent is the default, so assigning Transparent first is no change and fires no
        /// callback; lblTitle then keeps the color its XAML gives it.
        /// </summary>
        public static readonly BindableProperty FILTitleColorProperty =
            BindableProperty.Create(nameof(FILTitleColor), typeof(Color), typeof(FeedInlineLabels),
                defaultValue: Color.Transparent,
                propertyChanged: FILTitleColorChanged);

        public static readonly BindableProperty FILTitleFontFamilyProperty =
            BindableProperty.Create(nameof(FILTitleFontFamily), typeof(string), typeof(FeedInlineLabels),
                propertyChanged: FILTitleFontFamilyChanged);

        /// <summary>
        /// No default is given, so it starts at 0.0; a first value of 0 is likewise no change and
        /// leaves the label's own size in place.
        /// </summary>
        public static readonly BindableProperty FILTitleFontSizeProperty =
            BindableProperty.Create(nameof(FILTitleFontSize), typeof(double), typeof(FeedInlineLabels),
                propertyChanged: FILTitleFontSizeChanged);

        /// <summary>
        /// None is the default, so setting None first does not reach lblTitle; only a different
        /// flag combination is forwarded.
        /// </summary>
        public static readonly BindableProperty FILTitleTextDecorationsProperty =
            BindableProperty.Create(nameof(FILTitleTextDecorations), typeof(TextDecorations), typeof(FeedInlineLabels),
                defaultValue: TextDecorations.None,
                propertyChanged: FILTitleTextDecorationsChanged);

        /// <summary>
        /// The subtitle properties repeat the title ones one for one, but forward to lblSubTitle
        /// instead.
        /// </summary>
        public static readonly BindableProperty FILSubTitleProperty =
            BindableProperty.Create(nameof(FILSubTitle), typeof(string), typeof(FeedInlineLabels),
                defaultValue: default(string),
                propertyChanged: FILSubTitleChanged);

        public static readonly BindableProperty FILSubTitleColorProperty =
            BindableProperty.Create(nameof(FILSubTitleColor), typeof(Color), typeof(FeedInlineLabels),
                defaultValue: Color.Transparent,
                propertyChanged: FILSubTitleColorChanged);

        public static readonly BindableProperty FILSubTitleFontFamilyProperty =
            BindableProperty.Create(nameof(FILSubTitleFontFamily), typeof(string), typeof(FeedInlineLabels),
                propertyChanged: FILSubTitleFontFamilyChanged);

        public static readonly BindableProperty FILSubTitleFontSizeProperty =
            BindableProperty.Create(nameof(FILSubTitleFontSize), typeof(double), typeof(FeedInlineLabels),
                propertyChanged: FILSubTitleFontSizeChanged);

        public static readonly BindableProperty FILSubTitleTextDecorationsProperty =
            BindableProperty.Create(nameof(FILSubTitleTextDecorations), typeof(TextDecorations), typeof(FeedInlineLabels),
                defaultValue: TextDecorations.None,
                propertyChanged: FILSubTitleTextDecorationsChanged);

        /// <summary>
        /// The four image properties forward to the SI-prefixed members of imgMain. Their doubles
        /// default to 0, so a corner, width or height never set keeps whatever imgMain has from
        /// XAML.
        /// </summary>
        public static readonly BindableProperty FILImageCornerProperty =
            BindableProperty.Create(nameof(FILImageCorner), typeof(double), typeof(FeedInlineLabels),
                propertyChanged: FILImageCornerChanged);

        public static readonly BindableProperty FILImageSourceProperty =
            BindableProperty.Create(nameof(FILImageSource), typeof(ImageSource), typeof(FeedInlineLabels),
                propertyChanged: FILImageSourceChanged);

        public static readonly BindableProperty FILImageWidthProperty =
            BindableProperty.Create(nameof(FILImageWidth), typeof(double), typeof(FeedInlineLabels),
                propertyChanged: FILImageWidthChanged);

        public static readonly BindableProperty FILImageHeightProperty =
            BindableProperty.Create(nameof(FILImageHeight), typeof(double), typeof(FeedInlineLabels),
                propertyChanged: FILImageHeightChanged);

        /// <summary>
        /// The command and its parameter go to no child; they are only stored and read at tap time,
        /// so replacing either takes effect on the next tap.
        /// </summary>
        public static readonly BindableProperty FILCommandProperty =
            BindableProperty.Create(nameof(FILCommand), typeof(ICommand), typeof(FeedInlineLabels),
                propertyChanged: FILCommandChanged);

        public static readonly BindableProperty FILCommandParameterProperty =
            BindableProperty.Create(nameof(FILCommandParameter), typeof(object), typeof(FeedInlineLabels),
                propertyChanged: FILCommandParameterChanged);
        #endregion

        #region BindableMethods
        public string FILTitle
        {
            get => (string)GetValue(FILTitleProperty);
            // SetValue fires FILTitleChanged, which calls this setter again with the same value.
            // That second SetValue sees no change and raises nothing, so the re-entry stops after
            // one round, and lblTitle.Text is assigned twice with the same string.
            set
            {
                SetValue(FILTitleProperty, value);
                // A null title is passed on as is, so the label's text is replaced by null rather
                // than left at its previous value.
                lblTitle.Text = value;
            }
        }

        /// <summary>
        /// Route for bindings and styles: newValue is already stored, so calling the setter only
        /// reuses its forwarding line to lblTitle.
        /// </summary>
        static void FILTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILTitle = (string)newValue;
        }

        public Color FILTitleColor
        {
            get => (Color)GetValue(FILTitleColorProperty);
            set
            {
                SetValue(FILTitleColorProperty, value);
                lblTitle.TextColor = value;
            }
        }

        static void FILTitleColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILTitleColor = (Color)newValue;
        }

        public string FILTitleFontFamily
        {
            get => (string)GetValue(FILTitleFontFamilyProperty);
            set
            {
                SetValue(FILTitleFontFamilyProperty, value);
                lblTitle.FontFamily = value;

            }
        }

        static void FILTitleFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILTitleFontFamily = (string)newValue;
        }

        /// <summary>
        /// FontSizeConverter lets XAML give named sizes as well as plain numbers; the converted
        /// double is what reaches lblTitle.FontSize.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double FILTitleFontSize
        {
            get => (double)GetValue(FILTitleFontSizeProperty);
            set
            {
                SetValue(FILTitleFontSizeProperty, value);
                lblTitle.FontSize = value;
            }
        }

        static void FILTitleFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILTitleFontSize = (double)newValue;
        }

        /// <summary>
        /// TextDecorationConverter lets XAML write decorations as text; the parsed flags are copied
        /// to lblTitle unchanged.
        /// </summary>
        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations FILTitleTextDecorations
        {
            get => (TextDecorations)GetValue(FILTitleTextDecorationsProperty);
            set
            {
                SetValue(FILTitleTextDecorationsProperty, value);
                lblTitle.TextDecorations = value;
            }
        }

        static void FILTitleTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILTitleTextDecorations = (TextDecorations)newValue;
        }

        /// <summary>
        /// Same round trip as FILTitle: SetValue, callback, setter re-entry, then lblSubTitle.Text.
        /// </summary>
        public string FILSubTitle
        {
            get => (string)GetValue(FILSubTitleProperty);
            set
            {
                SetValue(FILSubTitleProperty, value);
                lblSubTitle.Text = value;
            }
        }

        static void FILSubTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILSubTitle = (string)newValue;
        }

        public Color FILSubTitleColor
        {
            get => (Color)GetValue(FILSubTitleColorProperty);
            set
            {
                SetValue(FILSubTitleColorProperty, value);
                lblSubTitle.TextColor = value;
            }
        }

        static void FILSubTitleColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILSubTitleColor = (Color)newValue;
        }

        public string FILSubTitleFontFamily
        {
            get => (string)GetValue(FILSubTitleFontFamilyProperty);
            set
            {
                SetValue(FILSubTitleFontFamilyProperty, value);
                lblSubTitle.FontFamily = value;
            }
        }

        static void FILSubTitleFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILSubTitleFontFamily = (string)newValue;
        }

        [TypeConverter(typeof(FontSizeConverter))]
        public double FILSubTitleFontSize
        {
            get => (double)GetValue(FILSubTitleFontSizeProperty);
            set
            {
                SetValue(FILSubTitleFontSizeProperty, value);
                lblSubTitle.FontSize = value;
            }
        }

        static void FILSubTitleFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILSubTitleFontSize = (double)newValue;
        }

        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations FILSubTitleTextDecorations
        {
            get => (TextDecorations)GetValue(FILSubTitleTextDecorationsProperty);
            set
            {
                SetValue(FILSubTitleTextDecorationsProperty, value);
                lblSubTitle.TextDecorations = value;
            }
        }

        static void FILSubTitleTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILSubTitleTextDecorations = (TextDecorations)newValue;
        }

        /// <summary>
        /// The value is handed to imgMain unchanged, so any limits on the corner value are applied
        /// there, not here.
        /// </summary>
        public double FILImageCorner
        {
            get => (double)GetValue(FILImageCornerProperty);
            set
            {
                SetValue(FILImageCornerProperty, value);
                imgMain.SIImageCorner = value;
            }
        }

        static void FILImageCornerChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILImageCorner = (double)newValue;
        }

        /// <summary>
        /// A null source is forwarded as well, so imgMain receives the null too.
        /// </summary>
        public ImageSource FILImageSource
        {
            get => (ImageSource)GetValue(FILImageSourceProperty);
            set
            {
                SetValue(FILImageSourceProperty, value);
                imgMain.SISource = value;
            }
        }

        static void FILImageSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILImageSource = (ImageSource)newValue;
        }

        public double FILImageWidth
        {
            get => (double)GetValue(FILImageWidthProperty);
            set
            {
                SetValue(FILImageWidthProperty, value);
                imgMain.SIImageWidth = value;
            }
        }

        static void FILImageWidthChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILImageWidth = (double)newValue;
        }

        public double FILImageHeight
        {
            get => (double)GetValue(FILImageHeightProperty);
            set
            {
                SetValue(FILImageHeightProperty, value);
                imgMain.SIImageHeight = value;
            }
        }

        static void FILImageHeightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILImageHeight = (double)newValue;
        }

        /// <summary>
        /// Unlike the other properties, this setter touches no child; the tap handler reads the
        /// current command each time.
        /// </summary>
        public ICommand FILCommand
        {
            get => (ICommand)GetValue(FILCommandProperty);
            set => SetValue(FILCommandProperty, value);
        }

        static void FILCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILCommand = (ICommand)newValue;
        }

        /// <summary>
        /// Typed object so any value, null included, reaches CanExecute and Execute unchanged.
        /// </summary>
        public object FILCommandParameter
        {
            get => GetValue(FILCommandParameterProperty);
            set => SetValue(FILCommandParameterProperty, value);
        }

        static void FILCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FeedInlineLabels)bindable).FILCommandParameter = newValue;
        }
        #endregion

        public FeedInlineLabels()
        {
            // Creates lblTitle, lblSubTitle and imgMain from the XAML. Every forwarding setter
            // dereferences them, so nothing may set a property on this instance before this call.
            InitializeComponent();

            var tapGestureRecognizer = new TapGestureRecognizer();
            // The lambda reads FILCommand and FILCommandParameter when a tap happens, not when the
            // control is built, so later bindings are honoured.
            tapGestureRecognizer.Command = new Command(() =>
            {
                // Comparing with true covers three cases: a null command yields null and skips, a
                // false CanExecute skips, and only a present command that accepts the parameter
                // runs. For example, if CanExecute returns false for a null parameter, taps do
                // nothing until FILCommandParameter is set.
                if (FILCommand?.CanExecute(FILCommandParameter) == true)
                {
                    FILCommand.Execute(FILCommandParameter);
                }
            });
            // Added to this PancakeView's own recognizers, so the command belongs to the whole
            // control rather than to a single label or the image.
            GestureRecognizers.Add(tapGestureRecognizer);
        }
    }
}
