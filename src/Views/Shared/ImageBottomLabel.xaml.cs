/*
 * A reusable Xamarin.Forms control, based on PancakeView, that wraps the image control imgMain and
 * the label lblTitle from its XAML, and runs a bound command when tapped. Each text, font and
 * image bindable property is stored on this control and also copied onto one of those children. A
 * value can arrive through the CLR setter, which copies it directly. It can also arrive through a
 * binding or style that calls SetValue, in which case the propertyChanged callback calls the
 * setter to do the copy. The command and its parameter are only stored, and are read when a tap
 * happens.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageBottomLabel : PancakeView
    {
        /// <summary>
        /// Caption text. The setter stores the value first and then pushes it to lblTitle, so
        /// GetValue and the label stay in step.
        /// </summary>
        public string IBLText
        {
            get => (string)GetValue(IBLTextProperty);
            set
            {
                SetValue(IBLTextProperty, value);
                lblTitle.Text = value;
            }
        }
        /// <summary>
        /// The default is null, so the label keeps its own XAML text until a value is assigned.
        /// </summary>
        public static readonly BindableProperty IBLTextProperty = BindableProperty.Create(nameof(IBLText), typeof(string), typeof(ImageBottomLabel), null, propertyChanged: IBLTextChanged);

        /// <summary>
        /// Bindings call SetValue and skip the CLR setter, so this callback calls the setter to
        /// copy the new value to lblTitle. The setter's SetValue then gets a value equal to the
        /// current one, so Xamarin.Forms raises no second change and the round trip stops after one
        /// pass.
        /// </summary>
        private static void IBLTextChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLText = (string)newValue;


        public Color IBLTextColor
        {
            get => (Color)GetValue(IBLTextColorProperty);
            set
            {
                SetValue(IBLTextColorProperty, value);
                lblTitle.TextColor = value;
            }
        }
        /// <summary>
        /// A default of Color.Transparent means the callback never runs unless a colour is set, so
        /// lblTitle keeps its XAML colour until then.
        /// </summary>
        public static readonly BindableProperty IBLTextColorProperty = BindableProperty.Create(nameof(IBLTextColor), typeof(Color), typeof(ImageBottomLabel), Color.Transparent, propertyChanged: IBLTextColorChanged);

        private static void IBLTextColorChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLTextColor = (Color)newValue;


        public string IBLTextFontFamily
        {
            get => (string)GetValue(IBLTextFontFamilyProperty);
            set
            {
                SetValue(IBLTextFontFamilyProperty, value);
                lblTitle.FontFamily = value;
            }
        }
        public static readonly BindableProperty IBLTextFontFamilyProperty = BindableProperty.Create(nameof(IBLTextFontFamily), typeof(string), typeof(ImageBottomLabel), null, propertyChanged: IBLTextFontFamilyChanged);

        private static void IBLTextFontFamilyChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLTextFontFamily = (string)newValue;


        /// <summary>
        /// FontSizeConverter lets XAML give a named size such as "Large" as well as a number.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double IBLTextFontSize
        {
            get => (double)GetValue(IBLTextFontSizeProperty);
            set
            {
                SetValue(IBLTextFontSizeProperty, value);
                lblTitle.FontSize = value;
            }
        }
        public static readonly BindableProperty IBLTextFontSizeProperty = BindableProperty.Create(nameof(IBLTextFontSize), typeof(double), typeof(ImageBottomLabel), null, propertyChanged: IBLTextFontSizeChanged);

        private static void IBLTextFontSizeChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLTextFontSize = (double)newValue;


        /// <summary>
        /// TextDecorationConverter parses XAML strings such as "Underline, Strikethrough" into a
        /// combined flags value.
        /// </summary>
        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations IBLTextTextDecorations
        {
            get => (TextDecorations)GetValue(IBLTextTextDecorationsProperty);
            set
            {
                SetValue(IBLTextTextDecorationsProperty, value);
                lblTitle.TextDecorations = value;
            }
        }
        public static readonly BindableProperty IBLTextTextDecorationsProperty = BindableProperty.Create(nameof(IBLTextTextDecorations), typeof(TextDecorations), typeof(ImageBottomLabel), TextDecorations.None, propertyChanged: IBLTextTextDecorationsChanged);

        private static void IBLTextTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLTextTextDecorations = (TextDecorations)newValue;


        /// <summary>
        /// One value sizes two children: it becomes the image width, and also lblTitle's
        /// WidthRequest, so the caption asks for exactly the image's width.
        /// </summary>
        public double IBLImageWidth
        {
            get => (double)GetValue(IBLImageWidthProperty);
            set
            {
                SetValue(IBLImageWidthProperty, value);
                imgMain.SIImageWidth = value;
                lblTitle.WidthRequest = value;
            }
        }
        public static readonly BindableProperty IBLImageWidthProperty = BindableProperty.Create(nameof(IBLImageWidth), typeof(double), typeof(ImageBottomLabel), null, propertyChanged: IBLImageWidthChanged);

        private static void IBLImageWidthChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLImageWidth = (double)newValue;


        /// <summary>
        /// Only the image receives the height, and the label's height is left to layout.
        /// </summary>
        public double IBLImageHeight
        {
            get => (double)GetValue(IBLImageHeightProperty);
            set
            {
                SetValue(IBLImageHeightProperty, value);
                imgMain.SIImageHeight = value;
            }
        }
        public static readonly BindableProperty IBLImageHeightProperty = BindableProperty.Create(nameof(IBLImageHeight), typeof(double), typeof(ImageBottomLabel), null, propertyChanged: IBLImageHeightChanged);

        private static void IBLImageHeightChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLImageHeight = (double)newValue;


        /// <summary>
        /// Declared as a double so XAML can give a single number.
        /// </summary>
        public double IBLImageCorner
        {
            get => (double)GetValue(IBLImageCornerProperty);
            set
            {
                SetValue(IBLImageCornerProperty, value);
                // The cast turns the number into a uniform CornerRadius, so 8 gives a radius of 8
                // on all four corners.
                imgMain.SIImageCorner = (CornerRadius)value;
            }
        }
        public static readonly BindableProperty IBLImageCornerProperty = BindableProperty.Create(nameof(IBLImageCorner), typeof(double), typeof(ImageBottomLabel), null, propertyChanged: IBLImageCornerChanged);

        private static void IBLImageCornerChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLImageCorner = (double)newValue;


        /// <summary>
        /// The image source is forwarded unchanged to imgMain.SISource.
        /// </summary>
        public ImageSource IBLSource
        {
            get => (ImageSource)GetValue(IBLSourceProperty);
            set
            {
                SetValue(IBLSourceProperty, value);
                imgMain.SISource = value;
            }
        }
        public static readonly BindableProperty IBLSourceProperty = BindableProperty.Create(nameof(IBLSource), typeof(ImageSource), typeof(ImageBottomLabel), null, propertyChanged: IBLSourceChanged);

        /// <summary>
        /// The 'as' cast turns a value that is not an ImageSource into null, so imgMain gets null
        /// instead of the cast throwing.
        /// </summary>
        private static void IBLSourceChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLSource = newValue as ImageSource;


        /// <summary>
        /// Unlike the properties above, the command is not copied to any child. The tap handler in
        /// the constructor reads it at the moment of each tap, so swapping the command later takes
        /// effect on the next tap.
        /// </summary>
        public ICommand IBLCommand
        {
            get => (ICommand)GetValue(IBLCommandProperty);
            set => SetValue(IBLCommandProperty, value);
        }
        public static readonly BindableProperty IBLCommandProperty = BindableProperty.Create(nameof(IBLCommand), typeof(ICommand), typeof(ImageBottomLabel), null, propertyChanged: IBLCommandChanged);

        private static void IBLCommandChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLCommand = (ICommand)newValue;


        /// <summary>
        /// Stored only. It is read at each tap and passed to both CanExecute and Execute.
        /// </summary>
        public object IBLCommandParameter
        {
            get => GetValue(IBLCommandParameterProperty);
            set => SetValue(IBLCommandParameterProperty, value);
        }
        public static readonly BindableProperty IBLCommandParameterProperty = BindableProperty.Create(nameof(IBLCommandParameter), typeof(object), typeof(ImageBottomLabel), null, propertyChanged: IBLCommandParameterChanged);

        private static void IBLCommandParameterChanged(BindableObject bindable, object oldValue, object newValue) => ((ImageBottomLabel)bindable).IBLCommandParameter = newValue;


        /// <summary>
        /// The tap recognizer sits on this PancakeView itself, so a tap anywhere on the control,
        /// image or caption, goes to the same handler.
        /// </summary>
        public ImageBottomLabel()
        {
            // This must run before any property setter can reach lblTitle or imgMain, because
            // those fields are created here from the XAML.
            InitializeComponent();

            // A tap does nothing when no command is attached or CanExecute returns false.
            // CanExecute and Execute both receive IBLCommandParameter.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { if (IBLCommand?.CanExecute(IBLCommandParameter) ?? false) IBLCommand.Execute(IBLCommandParameter); }) });
        }
    }
}
