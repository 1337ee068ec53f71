/*
 * Story is a PancakeView card that shows a profile image, a large image inside its own container,
 * a view-count row, a like-count row and an explanation text, and it can be tapped. Each display
 * property follows the same pattern. The CLR setter stores the value with SetValue and then copies
 * it onto a named child from the XAML. The static propertyChanged callback calls that same setter,
 * so values from bindings, styles and other SetValue callers also reach the children. A property
 * that is never changed keeps its BindableProperty default and fires no callback, so the child
 * keeps whatever the XAML gave it. The constructor builds the children first, then attaches a tap
 * recognizer that runs SCommand with SCommandParameter when the command allows it.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Story : PancakeView
    {
        /// <summary>
        /// Profile image source, handed to imgProfile.SISource. The setter stores the value first
        /// and then pushes it to the child. Bindings call SetValue directly and skip this setter,
        /// which is why SProfileImageSourceChanged calls back into it.
        /// </summary>
        public ImageSource SProfileImageSource
        {
            get => (ImageSource)GetValue(SProfileImageSourceProperty);
            set
            {
                SetValue(SProfileImageSourceProperty, value);
                imgProfile.SISource = value;
            }
        }

        /// <summary>
        /// Runs after the stored value has changed and calls the CLR setter with the new value.
        /// Inside the setter, SetValue receives a value equal to the one already stored, so no
        /// further change is raised and the round trip ends after one pass. The only new effect is
        /// the copy onto imgProfile.
        /// </summary>
        static void SProfileImageSourceChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SProfileImageSource = (ImageSource)newValue;
        /// <summary>
        /// OneWay, with a null default. Because the callback fires only on a change, a Story that
        /// never gets a source leaves imgProfile.SISource untouched.
        /// </summary>
        public static readonly BindableProperty SProfileImageSourceProperty = BindableProperty.Create(nameof(SProfileImageSource), typeof(ImageSource), typeof(Story), default(ImageSource), BindingMode.OneWay, propertyChanged: SProfileImageSourceChanged);

        /// <summary>
        /// Width for imgProfile.SIImageWidth. Through a binding, a value of 0 on a fresh control
        /// equals the default, so no change is raised and nothing is forwarded. Assigning 0 through
        /// this setter still writes 0 to the child.
        /// </summary>
        public double SProfileImageWidth
        {
            get => (double)GetValue(SProfileImageWidthProperty);
            set
            {
                SetValue(SProfileImageWidthProperty, value);
                imgProfile.SIImageWidth = value;
            }
        }

        static void SProfileImageWidthChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SProfileImageWidth = (double)newValue;
        public static readonly BindableProperty SProfileImageWidthProperty = BindableProperty.Create(nameof(SProfileImageWidth), typeof(double), typeof(Story), default(double), BindingMode.OneWay, propertyChanged: SProfileImageWidthChanged);

        /// <summary>
        /// Same forwarding as the width, feeding imgProfile.SIImageHeight.
        /// </summary>
        public double SProfileImageHeight
        {
            get => (double)GetValue(SProfileImageHeightProperty);
            set
            {
                SetValue(SProfileImageHeightProperty, value);
                imgProfile.SIImageHeight = value;
            }
        }

        static void SProfileImageHeightChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SProfileImageHeight = (double)newValue;
        public static readonly BindableProperty SProfileImageHeightProperty = BindableProperty.Create(nameof(SProfileImageHeight), typeof(double), typeof(Story), default(double), BindingMode.OneWay, propertyChanged: SProfileImageHeightChanged);

        /// <summary>
        /// A full CornerRadius, so each of the four profile image corners can differ; it is passed
        /// unchanged to imgProfile.SIImageCorner.
        /// </summary>
        public CornerRadius SProfileImageCorner
        {
            get => (CornerRadius)GetValue(SProfileImageCornerProperty);
            set
            {
                SetValue(SProfileImageCornerProperty, value);
                imgProfile.SIImageCorner = value;
            }
        }

        static void SProfileImageCornerChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SProfileImageCorner = (CornerRadius)newValue;
        public static readonly BindableProperty SProfileImageCornerProperty = BindableProperty.Create(nameof(SProfileImageCorner), typeof(CornerRadius), typeof(Story), default(CornerRadius), BindingMode.OneWay, propertyChanged: SProfileImageCornerChanged);

        /// <summary>
        /// Source of the large image, forwarded to imgBig.SISource. The profile image and the large
        /// image are separate children and share no values.
        /// </summary>
        public ImageSource SImageSource
        {
            get => (ImageSource)GetValue(SImageSourceProperty);
            set
            {
                SetValue(SImageSourceProperty, value);
                imgBig.SISource = value;
            }
        }

        static void SImageSourceChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SImageSource = (ImageSource)newValue;
        public static readonly BindableProperty SImageSourceProperty = BindableProperty.Create(nameof(SImageSource), typeof(ImageSource), typeof(Story), default(ImageSource), BindingMode.OneWay, propertyChanged: SImageSourceChanged);

        /// <summary>
        /// Unlike SProfileImageCorner, this is a single double that is converted to a uniform
        /// CornerRadius before it reaches imgBig. For example, 12 becomes 12 on all four corners.
        /// </summary>
        public double SImageCorner
        {
            get => (double)GetValue(SImageCornerProperty);
            set
            {
                SetValue(SImageCornerProperty, value);
                imgBig.SIImageCorner = (CornerRadius)value;
            }
        }

        /// <summary>
        /// Casts newValue to double, which matches the type registered below. If the registered
        /// type were changed, this cast would have to change with it or it would throw
        /// InvalidCastException.
        /// </summary>
        static void SImageCornerChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SImageCorner = (double)newValue;
        public static readonly BindableProperty SImageCornerProperty = BindableProperty.Create(nameof(SImageCorner), typeof(double), typeof(Story), default(double), BindingMode.OneWay, propertyChanged: SImageCornerChanged);

        /// <summary>
        /// Width for imgBig.SIImageWidth, forwarded the same way as the profile image width.
        /// </summary>
        public double SImageWidth
        {
            get => (double)GetValue(SImageWidthProperty);
            set
            {
                SetValue(SImageWidthProperty, value);
                imgBig.SIImageWidth = value;
            }
        }

        static void SImageWidthChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SImageWidth = (double)newValue;
        public static readonly BindableProperty SImageWidthProperty = BindableProperty.Create(nameof(SImageWidth), typeof(double), typeof(Story), default(double), BindingMode.OneWay, propertyChanged: SImageWidthChanged);

        public double SImageHeight
        {
            get => (double)GetValue(SImageHeightProperty);
            set
            {
                SetValue(SImageHeightProperty, value);
                imgBig.SIImageHeight = value;
            }
        }

        static void SImageHeightChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SImageHeight = (double)newValue;
        public static readonly BindableProperty SImageHeightProperty = BindableProperty.Create(nameof(SImageHeight), typeof(double), typeof(Story), default(double), BindingMode.OneWay, propertyChanged: SImageHeightChanged);

        /// <summary>
        /// Rounds imgBigContainer itself rather than imgBig by setting its CornerRadius directly.
        /// Together with SImageCorner, this lets the frame and the image inside it be rounded
        /// separately.
        /// </summary>
        public CornerRadius SImageContainerCorner
        {
            get => (CornerRadius)GetValue(SImageContainerCornerProperty);
            set
            {
                SetValue(SImageContainerCornerProperty, value);
                imgBigContainer.CornerRadius = value;
            }
        }

        static void SImageContainerCornerChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SImageContainerCorner = (CornerRadius)newValue;
        public static readonly BindableProperty SImageContainerCornerProperty = BindableProperty.Create(nameof(SImageContainerCorner), typeof(CornerRadius), typeof(Story), default(CornerRadius), BindingMode.OneWay, propertyChanged: SImageContainerCornerChanged);

        /// <summary>
        /// View-count text for lblView. The null default is never pushed, so lblView keeps its XAML
        /// text until a binding supplies a string.
        /// </summary>
        public string SView
        {
            get => (string)GetValue(SViewProperty);
            set
            {
                SetValue(SViewProperty, value);
                lblView.Text = value;
            }
        }

        static void SViewChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SView = (string)newValue;
        public static readonly BindableProperty SViewProperty = BindableProperty.Create(nameof(SView), typeof(string), typeof(Story), default(string), BindingMode.OneWay, propertyChanged: SViewChanged);

        /// <summary>
        /// One colour drives both the text of lblView and iconEye, so the label and its icon always
        /// match. Neither child has its own colour property on Story.
        /// </summary>
        public Color SViewColor
        {
            get => (Color)GetValue(SViewColorProperty);
            set
            {
                SetValue(SViewColorProperty, value);
                lblView.TextColor = value;
                iconEye.Color = value;
            }
        }

        static void SViewColorChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SViewColor = (Color)newValue;
        /// <summary>
        /// The default is Color.Transparent rather than default(Color). This only affects what the
        /// getter returns before any set, because the default never reaches the children.
        /// </summary>
        public static readonly BindableProperty SViewColorProperty = BindableProperty.Create(nameof(SViewColor), typeof(Color), typeof(Story), Color.Transparent, BindingMode.OneWay, propertyChanged: SViewColorChanged);

        public string SViewFontFamily
        {
            get => (string)GetValue(SViewFontFamilyProperty);
            set
            {
                SetValue(SViewFontFamilyProperty, value);
                lblView.FontFamily = value;
            }
        }

        static void SViewFontFamilyChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SViewFontFamily = (string)newValue;
        public static readonly BindableProperty SViewFontFamilyProperty = BindableProperty.Create(nameof(SViewFontFamily), typeof(string), typeof(Story), default(string), BindingMode.OneWay, propertyChanged: SViewFontFamilyChanged);

        /// <summary>
        /// FontSizeConverter lets XAML give a named size such as "Small" as well as a number. The
        /// converted double is what reaches lblView.FontSize.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double SViewFontSize
        {
            get => (double)GetValue(SViewFontSizeProperty);
            set
            {
                SetValue(SViewFontSizeProperty, value);
                lblView.FontSize = value;
            }
        }

        static void SViewFontSizeChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SViewFontSize = (double)newValue;
        public static readonly BindableProperty SViewFontSizeProperty = BindableProperty.Create(nameof(SViewFontSize), typeof(double), typeof(Story), default(double), BindingMode.OneWay, propertyChanged: SViewFontSizeChanged);

        /// <summary>
        /// TextDecorationConverter turns a XAML string such as "Underline" into the TextDecorations
        /// value that is copied to lblView.
        /// </summary>
        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations SViewTextDecorations
        {
            get => (TextDecorations)GetValue(SViewTextDecorationsProperty);
            set
            {
                SetValue(SViewTextDecorationsProperty, value);
                lblView.TextDecorations = value;
            }
        }

        static void SViewTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SViewTextDecorations = (TextDecorations)newValue;
        public static readonly BindableProperty SViewTextDecorationsProperty = BindableProperty.Create(nameof(SViewTextDecorations), typeof(TextDecorations), typeof(Story), default(TextDecorations), BindingMode.OneWay, propertyChanged: SViewTextDecorationsChanged);

        /// <summary>
        /// Like-count text for lblLike. This group mirrors the SView group property for property,
        /// with its own label and icon.
        /// </summary>
        public string SLike
        {
            get => (string)GetValue(SLikeProperty);
            set
            {
                SetValue(SLikeProperty, value);
                lblLike.Text = value;
            }
        }

        static void SLikeChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SLike = (string)newValue;
        public static readonly BindableProperty SLikeProperty = BindableProperty.Create(nameof(SLike), typeof(string), typeof(Story), default(string), BindingMode.OneWay, propertyChanged: SLikeChanged);

        /// <summary>
        /// Colours lblLike and iconHeart together, as SViewColor does for the view row.
        /// </summary>
        public Color SLikeColor
        {
            get => (Color)GetValue(SLikeColorProperty);
            set
            {
                SetValue(SLikeColorProperty, value);
                lblLike.TextColor = value;
                iconHeart.Color = value;
            }
        }

        static void SLikeColorChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SLikeColor = (Color)newValue;
        public static readonly BindableProperty SLikeColorProperty = BindableProperty.Create(nameof(SLikeColor), typeof(Color), typeof(Story), Color.Transparent, BindingMode.OneWay, propertyChanged: SLikeColorChanged);

        public string SLikeFontFamily
        {
            get => (string)GetValue(SLikeFontFamilyProperty);
            set
            {
                SetValue(SLikeFontFamilyProperty, value);
                lblLike.FontFamily = value;
            }
        }

        static void SLikeFontFamilyChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SLikeFontFamily = (string)newValue;
        public static readonly BindableProperty SLikeFontFamilyProperty = BindableProperty.Create(nameof(SLikeFontFamily), typeof(string), typeof(Story), default(string), BindingMode.OneWay, propertyChanged: SLikeFontFamilyChanged);

        [TypeConverter(typeof(FontSizeConverter))]
        public double SLikeFontSize
        {
            get => (double)GetValue(SLikeFontSizeProperty);
            set
            {
                SetValue(SLikeFontSizeProperty, value);
                lblLike.FontSize = value;
            }
        }

        static void SLikeFontSizeChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SLikeFontSize = (double)newValue;
        public static readonly BindableProperty SLikeFontSizeProperty = BindableProperty.Create(nameof(SLikeFontSize), typeof(double), typeof(Story), default(double), BindingMode.OneWay, propertyChanged: SLikeFontSizeChanged);

        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations SLikeTextDecorations
        {
            get => (TextDecorations)GetValue(SLikeTextDecorationsProperty);
            set
            {
                SetValue(SLikeTextDecorationsProperty, value);
                lblLike.TextDecorations = value;
            }
        }

        static void SLikeTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SLikeTextDecorations = (TextDecorations)newValue;
        public static readonly BindableProperty SLikeTextDecorationsProperty = BindableProperty.Create(nameof(SLikeTextDecorations), typeof(TextDecorations), typeof(Story), default(TextDecorations), BindingMode.OneWay, propertyChanged: SLikeTextDecorationsChanged);

        /// <summary>
        /// Explanation text for lblExplanation. Unlike the view and like rows, this group has no
        /// icon, so its colour property below changes the label only.
        /// </summary>
        public string SExplanation
        {
            get => (string)GetValue(SExplanationProperty);
            set
            {
                SetValue(SExplanationProperty, value);
                lblExplanation.Text = value;
            }
        }

        static void SExplanationChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SExplanation = (string)newValue;
        public static readonly BindableProperty SExplanationProperty = BindableProperty.Create(nameof(SExplanation), typeof(string), typeof(Story), default(string), BindingMode.OneWay, propertyChanged: SExplanationChanged);

        public Color SExplanationColor
        {
            get => (Color)GetValue(SExplanationColorProperty);
            set
            {
                SetValue(SExplanationColorProperty, value);
                lblExplanation.TextColor = value;
            }
        }

        static void SExplanationColorChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SExplanationColor = (Color)newValue;
        public static readonly BindableProperty SExplanationColorProperty = BindableProperty.Create(nameof(SExplanationColor), typeof(Color), typeof(Story), Color.Transparent, BindingMode.OneWay, propertyChanged: SExplanationColorChanged);

        public string SExplanationFontFamily
        {
            get => (string)GetValue(SExplanationFontFamilyProperty);
            set
            {
                SetValue(SExplanationFontFamilyProperty, value);
                lblExplanation.FontFamily = value;
            }
        }

        static void SExplanationFontFamilyChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SExplanationFontFamily = (string)newValue;
        public static readonly BindableProperty SExplanationFontFamilyProperty = BindableProperty.Create(nameof(SExplanationFontFamily), typeof(string), typeof(Story), default(string), BindingMode.OneWay, propertyChanged: SExplanationFontFamilyChanged);

        [TypeConverter(typeof(FontSizeConverter))]
        public double SExplanationFontSize
        {
            get => (double)GetValue(SExplanationFontSizeProperty);
            set
            {
                SetValue(SExplanationFontSizeProperty, value);
                lblExplanation.FontSize = value;
            }
        }

        static void SExplanationFontSizeChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SExplanationFontSize = (double)newValue;
        public static readonly BindableProperty SExplanationFontSizeProperty = BindableProperty.Create(nameof(SExplanationFontSize), typeof(double), typeof(Story), default(double), BindingMode.OneWay, propertyChanged: SExplanationFontSizeChanged);

        [TypeConverter(typeof(TextDecorationConverter))]
        public TextDecorations SExplanationTextDecorations
        {
            get => (TextDecorations)GetValue(SExplanationTextDecorationsProperty);
            set
            {
                SetValue(SExplanationTextDecorationsProperty, value);
                lblExplanation.TextDecorations = value;
            }
        }

        static void SExplanationTextDecorationsChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SExplanationTextDecorations = (TextDecorations)newValue;
        public static readonly BindableProperty SExplanationTextDecorationsProperty = BindableProperty.Create(nameof(SExplanationTextDecorations), typeof(TextDecorations), typeof(Story), default(TextDecorations), BindingMode.OneWay, propertyChanged: SExplanationTextDecorationsChanged);

        /// <summary>
        /// The command run on tap. Its setter only stores the value, since no child is bound to it.
        /// The tap handler in the constructor reads it again on every tap, so replacing it later
        /// takes effect on the next tap.
        /// </summary>
        public ICommand SCommand
        {
            get => (ICommand)GetValue(SCommandProperty);
            set
            {
                SetValue(SCommandProperty, value);
            }
        }

        public static readonly BindableProperty SCommandProperty = BindableProperty.Create(nameof(SCommand), typeof(ICommand), typeof(Story), default(ICommand), BindingMode.OneWay, propertyChanged: SCommandChanged);

        /// <summary>
        /// Calls back into the setter. For this property that only stores the value, because no
        /// child receives it.
        /// </summary>
        static void SCommandChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SCommand = (ICommand)newValue;

        /// <summary>
        /// Argument passed to both CanExecute and Execute on a tap. It is typed object, so any
        /// value, including null, is accepted without a cast.
        /// </summary>
        public object SCommandParameter
        {
            get => GetValue(SCommandParameterProperty);
            set => SetValue(SCommandParameterProperty, value);
        }

        public static readonly BindableProperty SCommandParameterProperty =
            BindableProperty.Create(nameof(SCommandParameter), typeof(object), typeof(Story), default(object), BindingMode.OneWay, propertyChanged: SCommandParameterChanged);

        static void SCommandParameterChanged(BindableObject bindable, object oldValue, object newValue) => ((Story)bindable).SCommandParameter = newValue;

        /// <summary>
        /// InitializeComponent must run first, because it creates imgProfile, lblView and the other
        /// named children that the setters write to.
        /// </summary>
        public Story()
        {
            InitializeComponent();

            var gesturerecognizer = new TapGestureRecognizer();

            // The handler checks CanExecute before Execute. With no SCommand, the null-conditional
            // yields null and ?? false turns that into false, so a tap does nothing. If CanExecute
            // returns false for the current parameter, Execute is skipped as well.
            gesturerecognizer.Command = new Command(() =>
            {
                if (SCommand?.CanExecute(SCommandParameter) ?? false)
                    SCommand.Execute(SCommandParameter);
            });

            // The recognizer is added to the Story itself rather than to one of its children.
            this.GestureRecognizers.Add(gesturerecognizer);
        }
    }
}
